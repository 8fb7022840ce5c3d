/*
 * A grouping column of an entity view with a collapsed flag. Its column name and type are derived
 * from its property path with no aggregate, together with ColumnExpression when a column function
 * is attached.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    [DisplayResource(typeof(SR))]
    [ClassId("D90B3814-E673-4850-9C8B-AD0034F17418")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.NonPersistent, false, 100)]
    public class EntityViewColumnForXGroupParameter : EntityViewParameterBase
    {
        public virtual bool IsCollapsed { get; set; }

        public override string GetColumnName()
        {
            return EntityExtenderHelperEx.GenerateColumnAlias(GetPropertyPathInfo(), AggregateFunction.None, false, ColumnExpression);
        }

        /// <summary>
        /// Must stay in step with GetColumnName, since both pass the same path, the None aggregate
        /// and the same expression to EntityExtenderHelperEx.
        /// </summary>
        public override Type GetColumnType()
        {
            return EntityExtenderHelperEx.GetColumnType(GetPropertyPathInfo(), AggregateFunction.None, ColumnExpression);
        }
    }
}
