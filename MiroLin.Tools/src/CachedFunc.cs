/*
 * Holds a replaceable delegate F built by a factory given at construction, in versions for zero to
 * three arguments. Reset calls the factory and stores what it returns in F, so until Reset runs, F
 * stays null unless code in this assembly sets it. Whatever caching happens lives in the delegate
 * the factory builds, not in these classes. Constructors and the F setter are internal, so only
 * code in this assembly creates instances.
 */
using System;

namespace MiroLin.Tools
{
    public class CachedFunc<TReturn>
    {
        private readonly Func<Func<TReturn>> _fReSeter;

        public Func<TReturn> F { get; internal set; }

        public CachedFunc<TReturn> Reset()
        {
            // This replaces the previous delegate, and returning this allows chaining such as
            // Reset().F(); a null factory throws here.
            F = _fReSeter();
            return this;
        }

        internal CachedFunc(Func<Func<TReturn>> reSeter)
        {
            _fReSeter = reSeter;
        }
    }

    public class CachedFunc<TSource, TReturn>
    {
        private readonly Func<Func<TSource, TReturn>> _fReSeter;

        public Func<TSource, TReturn> F { get; internal set; }

        public CachedFunc<TSource, TReturn> Reset()
        {
            F = _fReSeter();
            return this;
        }

        internal CachedFunc(Func<Func<TSource, TReturn>> reSeter)
        {
            _fReSeter = reSeter;
        }
    }

    public class CachedFunc<TSource, TSource1, TReturn>
    {
        private readonly Func<Func<TSource, TSource1, TReturn>> _fReSeter;

        public Func<TSource, TSource1, TReturn> F { get; internal set; }

        public CachedFunc<TSource, TSource1, TReturn> Reset()
        {
            F = _fReSeter();
            return this;
        }

        internal CachedFunc(Func<Func<TSource, TSource1, TReturn>> reSeter)
        {
            _fReSeter = reSeter;
        }
    }

    public class CachedFunc<TSource, TSource1, TSource2, TReturn>
    {
        private readonly Func<Func<TSource, TSource1, TSource2, TReturn>> _fReSeter;

        public Func<TSource, TSource1, TSource2, TReturn> F { get; internal set; }

        public CachedFunc<TSource, TSource1, TSource2, TReturn> Reset()
        {
            F = _fReSeter();
            return this;
        }

        internal CachedFunc(Func<Func<TSource, TSource1, TSource2, TReturn>> reSeter)
        {
            _fReSeter = reSeter;
        }
    }
}
