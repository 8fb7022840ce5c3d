/*
 * Orders tree list nodes: null before non-null, and nodes without a Parent before nodes with one.
 * Nodes that both have a Parent are ordered by PropertyName with invariant-culture comparison.
 */
using MiroLin.Web.Models;
using System.Collections.Generic;

namespace MiroLin.Web.Extenders
{
    public class TreeListNodeComparer : IComparer<TreeListNode>
    {
        public bool Ascending { get; set; }

        public TreeListNodeComparer(bool asc)
        {
            Ascending = asc;
        }

        public int Compare(TreeListNode x, TreeListNode y)
        {
            if (x == y) return 0;
            if (x == null) return -1;
            if (y == null) return 1;

            // Two parentless nodes compare equal whatever their names. A parentless node against a
            // child gives -1.
            var compare = (x.Parent == null && y.Parent == null
                ? 0
                : x.Parent == null ? -1 : y.Parent == null ? 1 : string.Compare(x.PropertyName, y.PropertyName, System.StringComparison.InvariantCulture));

            // Null checks return before this point, so nulls stay first even in descending order.
            if (!Ascending)
                return compare * -1;

            return compare;
        }
    }
}
