/*
 * Builds two kinds of grid-filter output: a URL query fragment that describes one filter, and
 * Kendo numeric textbox editor templates for long and decimal properties. Templates come from
 * entity configuration, either from an IdIntegralFormatAttribute's format or from a configured
 * number of decimals. They are cached process-wide by the property's field name, so later calls
 * for the same key reuse the first one stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tools;

namespace MiroLin.Web.GridConfiguration
{
    public static class GridFilterHelper
    {
        /// <summary>
        /// The property type is unwrapped from Nullable before this check, so long? and decimal?
        /// also qualify.
        /// </summary>
        private static readonly Type[] _typeSupportsCustomFormatSetup = new Type[] { typeof(long), typeof(decimal) };
        private static readonly SimpleCache<string, string> _storedtemplates = new SimpleCache<string, string>($"{nameof(GridFilterHelper)}#{nameof(_storedtemplates)}",true);
        public static string GenerateFilterForUrl(int index, string propPath, FilterOperator @operator, string filterValue,
                                                  bool isNot = false, bool encode = true, bool hasAggregates = false, AggregateFunction aggregate = AggregateFunction.None)
        {
            // Invariant formatting keeps the index as plain digits; for example, index 2 gives
            // keys such as filterModel.Filters[2].PropertyPath.
            var indexStr = index.ToStringInvariant();

            // GetStringAndRelease hands the pooled builder back, so it must not be used after the
            // return.
            var sb = PooledStringBuilder.Get(512);
            sb.Append("filterModel.Filters[").Append(indexStr).Append("].PropertyPath=").Append(encode ? HttpUtility.UrlEncode(propPath) : propPath)
              .Append("&filterModel.Filters[").Append(indexStr).Append("].FilterList[0].Operator=").Append(encode ? HttpUtility.UrlEncode(@operator.ToStringEnum()) : @operator.ToStringEnum())
              .Append("&filterModel.Filters[").Append(indexStr).Append("].FilterList[0].FilterValue=").Append(encode ? HttpUtility.UrlEncode(filterValue) : filterValue)
              .Append("&filterModel.Filters[").Append(indexStr).Append("].FilterList[0].IsNot=").Append(isNot.ToStringInvariant().ToLowerInvariant());
            // IsNot is written as lowercase true or false. The aggregate pair is added only when
            // hasAggregates is set, and its enum name is never URL-encoded.
            if (hasAggregates)
            {
                sb.Append("&filterModel.Filters[").Append(indexStr).Append("].FilterList[0].HasAggregates=true");
                sb.Append("&filterModel.Filters[").Append(indexStr).Append("].FilterList[0].Aggregates=").Append(FastEnumUtility.FastEnum.GetName(aggregate));
            }
            return sb.GetStringAndRelease();
        }
        public static bool TryGetTemplateByEntityConfiguration(PropertyPathInfo ppi, Type propertyType, out string template)
        {
            if (ppi is null)
                throw new ArgumentNullException(nameof(ppi));

            if (_typeSupportsCustomFormatSetup.Contains(propertyType.GetUnderlyingTypeIfNullable()))
            {
                // Для long (которые идентификаторы, company, project, product) надо выставлять # формат
                var config = EntityConfigurationHelper.GetConfiguration(ppi.PropertyEntityType);
                if (config != null)
                {
                    // The cache key is the field name alone, so the first template stored for a
                    // field is returned on every later call, even if the configuration changes
                    // afterwards.
                    var key = ppi.PropertyPath_AsFieldName;
                    // An id format attribute takes precedence over any decimal configuration.
                    var idAttr = config.GetPropertyAttributes(ppi.PropertyName).FirstOrDefault(e => e is IdIntegralFormatAttribute);

                    if (idAttr != null)
                    {
                        if (!_storedtemplates.ContainsKey(key))
                            _storedtemplates.TryAdd(key, "function(e) { e.element.kendoNumericTextBox({ format: '" + ((IdIntegralFormatAttribute)idAttr).Format + "'})}");

                        template = _storedtemplates[key];
                        return true;
                    }

                    int decimals;
                    if (EntityConfigurationHelper.TryGetDecimalConfiguration(ppi, out decimals))
                    {
                        if (!_storedtemplates.ContainsKey(key))
                        {
                            var decimalsString = decimals.ToStringInvariant();
                            // The braces are doubled to escape the interpolation; for 2 decimals
                            // this yields decimals: 2, format: 'n2'.
                            _storedtemplates.TryAdd(key, $"function(e) {{ e.element.kendoNumericTextBox({{ decimals: {decimalsString}, format: 'n{decimalsString}'}})}}");
                        }
                        template = _storedtemplates[key];
                        return true;
                    }
                }
            }
            // Types other than long or decimal, a missing configuration, and a property with
            // neither setting all end here with an empty template.
            template = string.Empty;
            return false;
        }
    }
}
