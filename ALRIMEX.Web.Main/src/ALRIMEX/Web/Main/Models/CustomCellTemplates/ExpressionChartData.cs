/*
 * Describes one chart of a multi-chart cell in one of two modes. Mode 0 holds long-valued
 * selectors whose member names become client expressions. Mode 1 holds server value functions and
 * raw client template strings. MultiChartCellTemplate reads Mode to pick which pair to emit.
 */
using System;
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class ExpressionChartData<T> where T : class
    {
        public ExpressionChartData(Expression<Func<T, long>> total, Expression<Func<T, long>> field)
        {
            Total = total;
            Field = field;
            Mode = 0;
        }


        public ExpressionChartData(Func<T, string> totalServerValue, string totalClientTemplate,
            Func<T, string> fieldServerValue, string fieldClientTemplate)
        {
            Mode = 1;
            TotalServerValue = totalServerValue;
            TotalClientTemplate = totalClientTemplate;
            FieldServerValue = fieldServerValue;
            FieldClientTemplate = fieldClientTemplate;
        }

        /// <summary>
        /// 0 or 1, fixed by the constructor used.
        /// </summary>
        protected internal int Mode { get; }
        public Expression<Func<T, long>> Total { get; set; }
        public Expression<Func<T, long>> Field { get; set; }

        public Func<T, string> TotalServerValue { get; set; }
        public string TotalClientTemplate { get; set; }

        public Func<T, string> FieldServerValue { get; set; }
        public string FieldClientTemplate { get; set; }
    }
}
