/*
 * Typed collection with an owner and hooks around add and remove: the before-hooks get the current
 * elements and the candidate and return a bool, while the after-hooks get the same pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MiroLin.BL
{
    public interface IEventedCollection<TElement> : System.Collections.Generic.ICollection<TElement>, IEventedCollection where TElement : class
    {
        new ICollection<TElement> InternalCol { get; }

        object Owner { get; set; }

        Action<IEnumerable<TElement>, TElement> AfterAdd { get; set; }

        Action<IEnumerable<TElement>, TElement> AfterRemove { get; set; }

        Func<IEnumerable<TElement>, TElement, bool> BeforeAdd { get; set; }

        Func<IEnumerable<TElement>, TElement, bool> BeforeRemove { get; set; }
    }
}
