/*
 * Cell data for the info template: a selector for the model member whose value the cell shows.
 */
using System;
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class InfoCellData<T>: BaseCellData<T> 
        where T: class
    {
        public InfoCellData(Expression<Func<T, object>> field)
        {
            Field = field;
        }

        public Expression<Func<T, object>> Field { get; }
    }
}
