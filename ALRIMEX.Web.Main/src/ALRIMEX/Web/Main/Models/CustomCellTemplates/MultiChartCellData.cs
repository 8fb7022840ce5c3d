/*
 * Cell data for the multi-chart template: the charts to draw, each in its own mode.
 */
using System.Collections.Generic;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class MultiChartCellData<T> : BaseCellData<T>
        where T : class
    {
        public MultiChartCellData(IEnumerable<ExpressionChartData<T>> charts)
        {
           Charts = charts;
        }

        public IEnumerable<ExpressionChartData<T>> Charts { get; }
    }
}
