/*
 * Wraps a generic ICollection<T> behind the untyped ICollectionHelper interface, so callers can
 * filter, remove and add elements without knowing T. Each incoming object is cast to TElement, so
 * an element of the wrong type fails with InvalidCastException at the call.
 */
namespace MiroLin.BL.NhibTune
{
    using JetBrains.Annotations;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    internal class CollTHelper<TElement> : ICollectionHelper
    {
        private readonly ICollection<TElement> _col;

        public CollTHelper(object col)
        {
            _col = (ICollection<TElement>) col;
        }

        /// <summary>
        /// Matches are copied into a new list, so the result can be passed to DeleteElements
        /// without _col changing while it is being enumerated.
        /// </summary>
        public IEnumerable SelectElements(Func<object, bool> matcher)
        {
            var result = new List<TElement>();
            foreach (var element in _col)
            {
                if (matcher(element))
                    result.Add(element);
            }
            return result;
        }

        public void DeleteElements(IEnumerable elements)
        {
            foreach (var element in elements)
                _col.Remove((TElement) element);
        }

        public void AddElement(object element)
        {
            _col.Add((TElement) element);
        }

        public void AddElementWithAdjustment([NotNull]object element, [CanBeNull]object adjustElement)
        {
            _col.Add((TElement) element);
        }

        public object ExtractValueFromElement(object element)
        {
            return element;
        }
    }
}
