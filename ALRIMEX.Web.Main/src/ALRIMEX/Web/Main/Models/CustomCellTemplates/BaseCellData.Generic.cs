/*
 * Fluent setters for cell data of one model type. Each setter stores a setting in the base
 * properties, and the templates read those properties when they build the client JSON.
 */
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public abstract class BaseCellData<TModel> : BaseCellData
        where TModel : class
    {
        public ICustomCellTemplate ConditionFail { get; private set; }

        public BaseCellData<TModel> ConditionFailData { get; private set; }


        /// <summary>
        /// Returns the fallback data rather than this, so chained calls after it configure the fail
        /// cell. If a client condition is set, GetCondition throws when this data is null.
        /// </summary>
        public BaseCellData<TModel> SetCondition(ScriptInfo clientCondition, ICustomCellTemplate conditionFail, BaseCellData<TModel> conditionFailData)
        {
            ClientCondition = clientCondition;
            ConditionFail = conditionFail;
            ConditionFailData = conditionFailData;

            return ConditionFailData;
        }


        /// <summary>
        /// Returns this, so the setters can be chained.
        /// </summary>
        public BaseCellData<TModel> SetDblClickLink(string url, bool usePost = false)
        {
            DblClick = new CellDblClickConfig(url, usePost);
            return this;
        }


        public BaseCellData<TModel> SetColorScheme(ICellColorScheme colorScheme)
        {
            ColorScheme = colorScheme;
            return this;
        }
    }
}
