/*
 * Wraps any sequence of disposable items so that disposing the wrapper disposes each item.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MiroLin.BL.Extensions
{
    public static class CollectionExtensions
    {
        public static IDisposableCollection<TD> AsDisposable<TD>(this IEnumerable<TD> self)
                where TD : IDisposable
        {
            // The sequence itself is stored, not copied, and enumerated on demand.
            return new DisposableCollectionWrapper<TD>(self);
        }

    }
}
