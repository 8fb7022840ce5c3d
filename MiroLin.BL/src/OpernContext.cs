/*
 * Keeps a stack of operation context codes so callers can ask whether a code, a typed value or a
 * type is in effect. AddContext pushes a helper and can mark the previous top suppressed. Removing
 * a helper pops it and unsuppresses the new top, and helpers must be removed in reverse order of
 * adding. Every query skips suppressed entries. ActiveContexts caches an array of the unsuppressed
 * codes, and each push and pop clears that cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL.Extensions;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
#nullable enable

namespace MiroLin.BL
{
  public class OpernContext : IOprnContext
  {
    private IReadOnlyCollection<object>? _activeContexts;

    /// <summary>
    /// Pushes each code in input order, passing its dictionary value as data when one is present,
    /// then reverses the list so it runs newest first, matching the pop order RemoveContext
    /// requires; codes A, B, C give the list C, B, A.
    /// </summary>
    public IDisposableCollection<IOprnContextHelper> AddContexts(IEnumerable<object> ctxCodes, IDictionary<object, object?>? data = null)
      => ctxCodes.Select(c => AddContext(c, false, data?.TryGetValue(c, out var d) == true ? d : null)).Reverse().ToList().AsDisposable();


    public IOprnContextHelper AddContext(object ctxCode, bool suppressLast = false, object? data = null) 
      => AddContext<object>(ctxCode, suppressLast, data);

    public IOprnContextHelper<T> AddContext<T>(T ctxCode, bool suppressLast = false, object? data = null)
    {
      // The suppression lasts only while the new entry is on top, because RemoveContext clears the
      // flag on whatever becomes the top.
      if (suppressLast && _contexts.Count > 0)
      { 
        _contexts.Peek().Suppressed = true;
      }
      
      var nctx = new OpContextHelper<T>(ctxCode, this, data);
      _contexts.Push(nctx);
      _activeContexts = null;

      return nctx;
    }

    public void RemoveContext(IOprnContextHelper ctx)
    {
      // Peek throws on an empty stack, so removing from an empty context fails there rather than
      // with BLException.
      if (!_contexts.Peek().Equals(ctx))
      { throw new BLException("OperationContexts must be exited in 'stack' order"); }
      
      _contexts.Pop();
      
      // Clears the flag no matter what set it, including a value set directly on the helper.
      if (_contexts.Count > 0)
      { _contexts.Peek().Suppressed = false; }
      
      _activeContexts = null;
    }


    public bool IsContextActive(object ctxCode)
    {
      // The stack enumerates from top to bottom, and the stored code's Equals does the comparison,
      // so a null stored code never matches.
      foreach (var c in _contexts)
      {
        if (!c.Suppressed)
        {
          if (c.ContextCode?.Equals(ctxCode) == true)
          { return true; }
        }
      }

      return false;
    }

    public bool IsContextActive<T>(T ctxCode)
    {
      return IsContextActiveData(ctxCode).Item1;
    }

    public (bool, object?) IsContextActiveData<T>(T ctxCode)
    {
      foreach (var c in _contexts)
      {
        // Only entries whose runtime code type is exactly T are checked, so a derived-type code
        // never matches a base T; the topmost unsuppressed match supplies its Data.
        if (c.ContextCode.GetType() == typeof(T))
        {
          if (!c.Suppressed)
          {
            if (c.ContextCode is T code && EqualityComparer<T>.Default.Equals(code, ctxCode))
            { return (true, c.Data); }
          }
        }
      }
      return (false, null);
    }
    
    
    public bool IsContextActiveByType(Type typeOfContext)
    {
      foreach (var c in _contexts)
      {
        // Matches the exact runtime type only, not derived types or interfaces.
        if (c.ContextCode?.GetType().Equals(typeOfContext) == true)
        {
          if (!c.Suppressed)
          {
            return true;
          }
        }
      }
      return false;
    }
    
    /// <summary>
    /// Does not check Suppressed; it returns the top code as it is.
    /// </summary>
    public object? TopContext => _contexts.Count <= 0 ? null : _contexts.Peek().ContextCode;

    public IReadOnlyCollection<object> ActiveContexts
    {
      get
      {
        if (_contexts.Count == 0)
        { return Array.Empty<object>(); }
        
        // The cached array is reused until the next push or pop, and setting Suppressed directly
        // on a helper does not refresh it.
        if (_activeContexts != null)
        { return _activeContexts; }
        
        //WARNING: this list changes as contexts are removed
        var cnt = _contexts.Count(x => !x.Suppressed);

        var arr = new object[cnt];
        cnt = 0;
        
        foreach (var idx in _contexts)
        {
          if (!idx.Suppressed)
          { arr[cnt++] = idx.ContextCode; }
        }
        _activeContexts = arr;
        
        return _activeContexts;
      }
    }


    /// <summary>
    /// The top of this stack is the most recent AddContext.
    /// </summary>
    private readonly Stack<IOprnContextHelper> _contexts = new Stack<IOprnContextHelper>();
  }
}
