/*
 * Dictionary counterpart of the collection helper: elements are boxed KeyValuePair<TKey, TElement>
 * values and removal goes by key. ExtractValueFromElement and AddElementWithAdjustment let callers
 * work with bare values instead of pairs.
 */
namespace MiroLin.BL.NhibTune
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using JetBrains.Annotations;

    internal class DictTHelper<TKey, TElement> : ICollectionHelper
    {
        private readonly IDictionary<TKey, TElement> _col;

        public DictTHelper(object col)
        {
            _col = (IDictionary<TKey, TElement>) col;
        }

        /// <summary>
        /// matcher receives each pair boxed; matches go into a separate list, so DeleteElements can
        /// later remove them without _col changing during this enumeration.
        /// </summary>
        public IEnumerable SelectElements(Func<object, bool> matcher)
        {
            var result = new List<KeyValuePair<TKey, TElement>>();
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
                _col.Remove(((KeyValuePair<TKey, TElement>) element).Key);
        }

        public void AddElement(object element)
        {
            _col.Add((KeyValuePair<TKey, TElement>) element);
        }

        /// <summary>
        /// A bare value is stored under the key of the adjustElement pair, so element y with
        /// adjustElement ("a", x) adds ("a", y). A null element is not a pair and also takes that
        /// branch, which needs adjustElement to be a boxed KeyValuePair&lt;TKey, TElement&gt; or
        /// the cast throws. A pair element is added as given.
        /// </summary>
        public void AddElementWithAdjustment([CanBeNull] object element, [NotNull] object adjustElement)
        {
            if (element is KeyValuePair<TKey, TElement>)
            {
                var addPair = (KeyValuePair<TKey, TElement>) element;
                if (element == adjustElement)
                {
                    var adjPair = new KeyValuePair<TKey, TElement>(((KeyValuePair<TKey, TElement>) adjustElement).Key,
                        ((KeyValuePair<TKey, TElement>) adjustElement).Value);
                    _col.Add(adjPair);
                }
                else
                    _col.Add(addPair);
            }
            else
            {
                var pair = new KeyValuePair<TKey, TElement>(((KeyValuePair<TKey, TElement>) adjustElement).Key,
                    (TElement) element);
                _col.Add(pair);
            }
        }

        public object ExtractValueFromElement(object element)
        {
            return ((KeyValuePair<TKey, TElement>) element).Value;
        }
    }
}
