/*
 * Stores per-request values under string keys, such as the user's culture and localization
 * setting. It uses the current HTTP context's Items when there is one. Otherwise it uses a
 * thread-static dictionary when the thread lifestyle configurer is active, and the logical call
 * context in all other cases. GetValueCached computes a value once and reuses it. A null result
 * counts as not cached and is computed again on each call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MiroLin.Tools;
using System.Runtime.Remoting.Messaging;
using Microsoft.AspNetCore.Http;
using MiroLin.BL.Localization;
#nullable enable
namespace MiroLin.BL
{
  /// <summary>
  /// per operation per user cache
  /// </summary>
  public class PerUsageOperationCache
  {
    /// <summary>
    /// Created lazily by GetDict; PerUserInteractionGuard.Dispose resets it to null.
    /// </summary>
    [ThreadStatic] protected internal static IDictionary<object, object?>? _perThreadCache;


    /// <summary>
    /// Returns null when there is no HTTP context and the lifestyle is not the thread one, which
    /// sends callers to CallContext.
    /// </summary>
    private static IDictionary<object, object?>? GetDict()
    {
      //prefer httpcontext....
      var ctx = IocContainer.Get<IHttpContextAccessor>().HttpContext;
      if (ctx != null) { return ctx.Items; }
      
      //... or guard's
      if (LifeStyleConfigurer.Instance.GetType() != typeof(ThreadLifeStyleConfigurer)) 
      { return null; }
      
      if (_perThreadCache == null)
      {
        _perThreadCache = new Dictionary<object, object?>();
        // Resolves the guard when the dictionary is created; the guard's Dispose drops this
        // thread's dictionary.
        IocContainer.Get<PerUserInteractionGuard>();
      }
      return _perThreadCache;
    }


    public static object? GetValue(string key, object? defValue)
    {
      var perUserPerThreadCache = GetDict();
      if (perUserPerThreadCache != null)
      {
        if (perUserPerThreadCache.TryGetValue(key, out var value))
        { return value; }
        if (perUserPerThreadCache.ContainsKey(key))
        { return perUserPerThreadCache[key]; }
      }
      else
      {
        // A stored null cannot be told apart from a missing key here, so defValue is returned.
        var ctxRes = CallContext.LogicalGetData(key);
        if (ctxRes != null)
        {
          return ctxRes;
        }
      }
      return defValue;
    }

    public static void SetValue(string key, object? value)
    {
      var perUserPerThreadCache = GetDict();
      if (perUserPerThreadCache != null)
      {
        if (perUserPerThreadCache.ContainsKey(key))
        { perUserPerThreadCache[key] = value; }
        else
        { perUserPerThreadCache.Add(key, value); }
      }
      else
      {
        CallContext.LogicalSetData(key, value);
      }
    }

    public static TRes GetValueCached<TRes>(string key, System.Func<TRes> f)
    {
      if (f == null) { throw new System.ArgumentNullException(nameof(f)); }

      var val = GetValue(key, null);
      // A stored null counts as absent, so f runs again each time it returns null; the cast throws
      // if a value of another type is stored under the key.
      if (val != null)
      { return (TRes) val; }

      var r = f();
      SetValue(key, r);

      return r;
    }

    /// <summary>
    /// Before the model is initialized this returns 0 and does not touch the cache.
    /// </summary>
    public static int DisplayLocalizationConst => Model.IsInitialized ? GetValueCached(
      "DisplayLocalizationConst", 
      () => System.Convert.ToInt32(IocContainer.GetUserLocalization().UseLocalizationConst)) : 0;

    /// <summary>
    /// Before initialization a new en-US culture is created on every call and is not cached.
    /// </summary>
    public static CultureInfo CurrentUserCultureInfo => Model.IsInitialized
      ? GetValueCached(
        "CurrentUserCultureInfo", 
        () => IocContainer.Get<IUserLocalization>().CultureInfo)
      : CultureInfo.CreateSpecificCulture("en-US");

    public static void ClearCurrentUserCultureInfoCache()
    {
      var perUserPerThreadCache = GetDict();
      if (perUserPerThreadCache != null)
      {
        // Sets the entry to null rather than removing it; GetValueCached treats null as missing
        // and loads the culture again on the next read.
        if (perUserPerThreadCache.ContainsKey("CurrentUserCultureInfo"))
        { perUserPerThreadCache["CurrentUserCultureInfo"] = null; }
      }
      else
      {
        CallContext.LogicalSetData("CurrentUserCultureInfo", null);
      }
    }

    /// <summary>
    /// Keyed by the type's full name, so one resolved implementation is reused within the request
    /// or thread.
    /// </summary>
    public static T GetImpl<T>()
      => GetValueCached(typeof(T).FullName, IocContainer.GetImpl<T>);
  }
}
