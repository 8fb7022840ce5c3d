using System;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public partial class EntityViewParameters
    {
        /// <summary>Groups by the path; its column is kept in the view, hidden when <paramref name="hideGroupingColumn"/> (the group header shows it).</summary>
        public virtual EntityViewColumnForXGroupParameter AddGrouping<TEntity, TId>(Expression<Func<TEntity, object>> path, bool hideGroupingColumn)
        {
            var grouping = AddGrouping(PropertyPathInfo.New(path));
            var column = Columns.FirstOrDefault(c => c.PropertyPath == grouping.PropertyPath) ?? AddColumn(PropertyPathInfo.New(path));
            column.Modifier = hideGroupingColumn ? ViewColumnModifier.IsHidden : ViewColumnModifier.None;
            return grouping;
        }
    }
}
