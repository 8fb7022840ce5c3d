/*
 * Cell data for the multi-info template: member selectors in the order given, each shown as its
 * own value in the cell.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class MultiInfoCellData<T>: BaseCellData<T> 
        where T: class
    {
        public MultiInfoCellData(params Expression<Func<T, object>>[] fields)
        {
            Fields = fields;
        }

        public IReadOnlyCollection<Expression<Func<T, object>>> Fields { get; }
    }
}
