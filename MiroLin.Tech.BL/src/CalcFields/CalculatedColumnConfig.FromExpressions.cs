using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;

namespace MiroLin.Tech.BL.CalcFields
{
    public partial class CalculatedColumnConfig<TEntity, TId, TData>
    {
        /// <summary>The column of another config (built without shared data) shown in the given way; its calculation gets this config's data.</summary>
        public CalculatedColumnConfig(CalculatedColumnConfig<TEntity, TId, object> column, CustomCalcColumnViewType viewType)
            : this(column.SubProperties.ToArray(), (values, data) => column.Calculate(values, data), column.Column, column.DataType)
        {
            FilterByColumn = column.FilterByColumn;
            IsSortable = column.IsSortable;
            CustomCalcColumnViewType = viewType;
        }

        /// <summary>A column calculated from the values of the given properties, in their order.</summary>
        internal static CalculatedColumnConfig<TEntity, TId, TData> FromExpressions(Expression<Func<TEntity, object>>[] paths, Func<object[], object, object> property,
            string id, string header, string delimiter, int[] filterableSubfields, string filterRowReplacementHash, Func<string, string>[] resultConverters,
            int width, bool isFrozen, AggregateFunction aggregateFunction, Type propertyType)
        {
            var pathInfo = PropertyPathInfo.CreateCalcPropertyPathInfo(typeof(TEntity), paths.Cast<LambdaExpression>().ToArray(), property, id,
                filterRowReplacementHash, resultConverters, delimiter, filterableSubfields);
            var column = new EntityProjectionSettings.EntityViewColumnParameter(pathInfo) { Caption = header, Width = width, IsFrozenColumn = isFrozen, Aggregate = aggregateFunction };
            return new CalculatedColumnConfig<TEntity, TId, TData>(paths.Select(p => new SubPropertyConfig<TEntity>(p)).ToArray(), (v, d) => property(v, d), column, propertyType ?? typeof(string));
        }
    }
}

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public partial class EntityViewParameters
    {
        /// <summary>
        /// A calculated column over the values of paths (in their order): property gives the value, id names the column,
        /// header is its caption. delimiter, filterableSubfields (indexes of paths filtered on), filterRowReplacementHash
        /// ("shown:stored;...") and resultConverters (one per path, turning typed filter text back to a stored value) say how it is filtered.
        /// isForReport is kept for the callers of the older API; the column itself decides nothing from it.
        /// </summary>
        public static CalculatedColumnConfig<TEntity, TId, object> GetNewCalcColumn<TEntity, TId>(Expression<Func<TEntity, object>>[] paths,
            Func<object[], object, object> property, string id, string header, string delimiter = null, int[] filterableSubfields = null,
            string filterRowReplacementHash = null, Func<string, string>[] resultConverters = null, int aggregate = 0, bool isForReport = false,
            bool isFrozen = false, int width = 0, Type propertyType = null) =>
            CalculatedColumnConfig<TEntity, TId, object>.FromExpressions(paths, property, id, header, delimiter, filterableSubfields,
                filterRowReplacementHash, resultConverters, width, isFrozen, (AggregateFunction)aggregate, propertyType);

        /// <summary>Text escaped to stand inside a JSON string (without the quotes).</summary>
        public static string GetJsonString(string value)
        {
            var quoted = Newtonsoft.Json.JsonConvert.ToString(value ?? string.Empty);
            return quoted.Substring(1, quoted.Length - 2);
        }

        /// <summary>Lines (already escaped) as a JSON array of strings, for a column of several rows.</summary>
        public static string GetJsonArrayValue(IEnumerable<string> values) =>
            "[" + string.Join(",", values.Select(v => "\"" + v + "\"")) + "]";

        /// <summary>A calculated cell as JSON: the text shown (already escaped) and the values it was made from.</summary>
        public static string GetJsonValue(string value, params object[] values) =>
            "{ \"value\":\"" + value + "\", \"values\":" + Newtonsoft.Json.JsonConvert.SerializeObject(values) + " }";
    }

    public static class EntityViewParametersExtensions
    {
        /// <summary>See <see cref="EntityViewParameters.GetNewCalcColumn{TEntity,TId}"/>.</summary>
        public static CalculatedColumnConfig<TEntity, TId, object> GetNewCalcColumn<TEntity, TId>(this Expression<Func<TEntity, object>>[] paths,
            Func<object[], object, object> property, string id, string header, string delimiter = null, int[] filterableSubfields = null,
            string filterRowReplacementHash = null, Func<string, string>[] resultConverters = null, int aggregate = 0, bool isForReport = false,
            bool isFrozen = false, int width = 0, Type propertyType = null) =>
            EntityViewParameters.GetNewCalcColumn<TEntity, TId>(paths, property, id, header, delimiter, filterableSubfields, filterRowReplacementHash,
                resultConverters, aggregate, isForReport, isFrozen, width, propertyType);
    }
}
