/*
 * Cell data for a single chart in one of two modes, set by the constructor. Mode 0 keeps
 * long-valued total and field selectors, and mode 1 keeps server value functions and client
 * template strings. Only the fields of the chosen mode are set; the others stay null.
 */
using System;
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class SingleChartCellData<TModel> : BaseCellData<TModel>
        where TModel : class
    {
        /// <summary>
        /// 0 or 1; SingleChartCellTemplate branches on it.
        /// </summary>
        public readonly int _mode;
        public readonly Expression<Func<TModel, long>> _total;
        public readonly Expression<Func<TModel, long>> _field;
        public readonly Func<TModel, string> _totalServerValue;
        public readonly string _totalClientTemplate;
        public readonly Func<TModel, string> _fieldServerValue;
        public readonly string _fieldClientTemplate;

        public SingleChartCellData(Expression<Func<TModel, long>> total, Expression<Func<TModel, long>> field)
        {
            _total = total;
            _field = field;
            _mode = 0;
        }

        public SingleChartCellData(Func<TModel, string> totalServerValue, string totalClientTemplate,
            Func<TModel, string> fieldServerValue, string fieldClientTemplate)
        {
            _mode = 1;
            _totalServerValue = totalServerValue;
            _totalClientTemplate = totalClientTemplate;
            _fieldServerValue = fieldServerValue;
            _fieldClientTemplate = fieldClientTemplate;
        }
    }
}
