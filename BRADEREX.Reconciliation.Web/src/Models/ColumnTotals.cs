using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Models
{
    /// <summary>The views' column totals in this version's form: one aggregate of the column, in the grid's footer.</summary>
    internal static class ColumnTotals
    {
        public static EntityViewColumnParameter WithTotal(this EntityViewColumnParameter column, AggregateFunction function = AggregateFunction.Sum)
        {
            column.Aggregates.Add(new EntityViewColumnAggregate { Owner = column, Aggregate = function, Type = ColumnAggregateType.Total, Display = ColumnAggregateDisplay.Footer });
            return column;
        }
    }
}
