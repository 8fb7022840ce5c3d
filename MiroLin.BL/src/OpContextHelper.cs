/*
 * One entry on an OpernContext stack, holding a typed context code, optional data and a suppressed
 * flag. Disposing it pops it from its owning context, which throws unless this entry is on top,
 * and then clears Data.
 */
using MiroLin.BL.Localization;

namespace MiroLin.BL
{
  public class OpContextHelper<T> : IOprnContextHelper<T>
  {
    private readonly OpernContext _context;

    private T _contextCode;
    /* not thread safe, but ops are usually performed in same thread */
    private object _contextCodeBoxed = null;
    internal OpContextHelper(T ctxCode, OpernContext ctx, object data)
    {
      ContextCode = ctxCode;
      Data = data;
      _context = ctx;
    }


    public T ContextCode
    {
      get => _contextCode;
      set
      {
        _contextCode = value;
        _contextCodeBoxed = null;
      }
    }

    /// <summary>
    /// Boxes the typed code once and reuses that box until the typed setter clears it.
    /// </summary>
    object IOprnContextHelper.ContextCode
    {
      get => _contextCodeBoxed ?? (_contextCodeBoxed = ContextCode);
      set
      {
        //reuse object:
        _contextCodeBoxed = value;
        _contextCode = (T)value;
      }
    }

    public bool Suppressed { get; set; }
    
    
    public object Data { get; set; }


    public void Dispose()
    {
      _context.RemoveContext(this);
      Data = null;
    }

  }
}
