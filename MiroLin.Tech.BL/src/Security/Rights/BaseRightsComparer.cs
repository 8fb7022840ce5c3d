/*
 * Orders rights for display by a key path. A right's key is its own value, or, for a right placed
 * after an anchor, the anchor's key followed by its placement number.
 */
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.Tech.BL.Security.Rights
{
    /// <summary>Display order of a rights container's rights: by right value, except rights that ApplyCustomRule
    /// places right after another one (InsertAfter), in the order they were placed.</summary>
    public abstract class BaseRightsComparer<TRights> : IComparer<FunctionalRight> where TRights : FunctionalRightsContainer
    {
        private readonly Dictionary<short, (short Anchor, int N)> _after = new Dictionary<short, (short, int)>();
        private bool _ruled;

        /// <summary>
        /// N is the placement count, so rights placed after the same anchor keep the order of the
        /// InsertAfter calls.
        /// </summary>
        protected void InsertAfter(ISimpleRight right, ISimpleRight anchor) => _after[right.Value] = (anchor.Value, _after.Count + 1);

        protected virtual void ApplyCustomRule() { }

        /// <summary>
        /// Example: with 7 placed first after 2, Key(7) is [2,1], which sorts between [2] and [3].
        /// </summary>
        private List<int> Key(short value) =>
            _after.TryGetValue(value, out var a) ? Key(a.Anchor).Concat(new[] { a.N }).ToList() : new List<int> { value };

        public int Compare(FunctionalRight x, FunctionalRight y)
        {
            // The custom rule runs once per comparer, on its first comparison.
            if (!_ruled) { _ruled = true; ApplyCustomRule(); }
            // Rights without a simple right fall back to ordinal order of their codes.
            if (x?.SimpleRight == null || y?.SimpleRight == null) return string.CompareOrdinal(x?.Code, y?.Code);
            List<int> kx = Key(x.SimpleRight.Value), ky = Key(y.SimpleRight.Value);
            for (int i = 0; i < kx.Count && i < ky.Count; i++)
                if (kx[i] != ky[i]) return kx[i].CompareTo(ky[i]);
            // A key that is a prefix of the other sorts first, so an anchor precedes the rights
            // placed after it.
            return kx.Count.CompareTo(ky.Count);
        }
    }
}
