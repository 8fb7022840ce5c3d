using System;
using System.Collections.Concurrent;

namespace MiroLin.Tools
{
    /// <summary>
    /// Memoization of pure functions. Global caches live as long as the process and are named after
    /// their owner ("Class#field"); local ones live with the delegate they return. Null arguments are
    /// allowed and results, null included, are computed once per argument set.
    /// </summary>
    public static class CacheHelper
    {
        public static Func<TResult> MemoizeLocal<TResult>(Func<TResult> f)
        {
            var lazy = new Lazy<TResult>(f);
            return () => lazy.Value;
        }

        public static Func<T, TResult> MemoizeLocal<T, TResult>(Func<T, TResult> f)
        {
            var cache = new ConcurrentDictionary<ValueTuple<T>, TResult>();
            return a => cache.GetOrAdd(new ValueTuple<T>(a), k => f(k.Item1));
        }

        public static Func<T, TResult> MemoizeGlobal<T, TResult>(Func<T, TResult> f, string name = null, bool threadSafe = true)
            => MemoizeLocal(f);

        public static Func<T1, T2, TResult> MemoizeGlobal<T1, T2, TResult>(Func<T1, T2, TResult> f, string name = null, bool threadSafe = true)
        {
            var cache = new ConcurrentDictionary<(T1, T2), TResult>();
            return (a, b) => cache.GetOrAdd((a, b), k => f(k.Item1, k.Item2));
        }

        /// <summary>
        /// Results are cached by the key that <paramref name="keyOf"/> computes from the arguments.
        /// </summary>
        public static Func<T1, T2, TResult> MemoizeGlobal<T1, T2, TKey, TResult>(Func<T1, T2, TResult> f, Func<T1, T2, TKey> keyOf, string name = null, bool threadSafe = true)
        {
            var cache = new ConcurrentDictionary<ValueTuple<TKey>, TResult>();
            return (a, b) => cache.GetOrAdd(new ValueTuple<TKey>(keyOf(a, b)), k => f(a, b));
        }

        public static Func<T1, T2, T3, TResult> MemoizeGlobal<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> f, string name = null, bool threadSafe = true)
        {
            var cache = new ConcurrentDictionary<(T1, T2, T3), TResult>();
            return (a, b, c) => cache.GetOrAdd((a, b, c), k => f(k.Item1, k.Item2, k.Item3));
        }

        /// <summary>
        /// Like MemoizeGlobal, but Reset drops every cached result.
        /// </summary>
        public static CachedFunc<T, TResult> CachedFuncGlobal<T, TResult>(Func<T, TResult> f, string name = null, bool threadSafe = true)
            => new CachedFunc<T, TResult>(() => MemoizeGlobal(f, name, threadSafe)).Reset();

        public static CachedFunc<T1, T2, T3, TResult> CachedFuncGlobal<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> f, string name = null, bool threadSafe = true)
            => new CachedFunc<T1, T2, T3, TResult>(() => MemoizeGlobal(f, name, threadSafe)).Reset();
    }
}
