/*
 * Presents a sequence of disposable elements as an indexable, countable collection whose Dispose
 * disposes each element. The indexer, Count and enumeration each walk the stored sequence again,
 * so a lazy source is re-evaluated on every call, and a null source reads as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL.Extensions
{
    public sealed class DisposableCollectionWrapper<TColElement> : IDisposableCollection<TColElement>
        where TColElement : IDisposable
    {
        private readonly IEnumerable<TColElement> _disposables;

        public DisposableCollectionWrapper(IEnumerable<TColElement> disposables)
        {
            _disposables = disposables;
        }

        public TColElement this[int index] => _disposables.ElementAt(index);

        public int Count => _disposables?.Count() ?? 0;

        public IEnumerator<TColElement> GetEnumerator() => (_disposables ?? Enumerable.Empty<TColElement>()).GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
            if (_disposables is null) { return; }

            // Disposal also re-enumerates, and a throwing Dispose ends the loop before later
            // elements.
            foreach (var d in _disposables)
                d.Dispose();
        }
    }
}
