/*
 * Supplies the current user's date, time and number formats and builds Kendo client template
 * strings for grid cells. GetValueClientTemplateStr chooses a format from the column's .NET type
 * when the server knows it is a date or a number, and otherwise hands off to GetUniversalFormat.
 * That fallback emits a template that checks the value's JavaScript type in the browser.
 */
using System;
using MiroLin;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    /// <summary>The current user's date and number formats, as grid templates write them.</summary>
    public class BaseGridModelHelper
    {
        public string ShortDateFormat() => UserCultureLocalizationHelper.ShortDateFormat;

        public string ShortTimeFormat() => UserCultureLocalizationHelper.ShortTimeFormat;

        public string CultureName() => UserCultureLocalizationHelper.GetDateNumberCulture().Name;

        public int NumberDecimalDigits() => UserCultureLocalizationHelper.GetDateNumberCulture().NumberFormat.NumberDecimalDigits;

        /// <summary>
        /// Client template of a value of the given type: dates in the user's date (and time) format, numbers in the
        /// user's culture (reversed sign and shortened through utils.shortenDecimal as the modifier says), anything else
        /// in the universal format. dateFormat: the list's own date format, if any.
        /// </summary>
        public string GetValueClientTemplateStr(string name, Type type, Type entity, string propertyName, ViewColumnModifier modifier, GridShowMode showMode, string dateFormat = null)
        {
            // Nullable types are unwrapped, so int? and DateTime? get the same template as int and
            // DateTime; a null type falls through to the universal format.
            type = type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
            string format;
            // The list's own dateFormat wins; otherwise the user's short date is used, with the
            // short time appended only when the entity marks this property as a date with time.
            if (type == typeof(DateTime))
                format = dateFormat ?? ShortDateFormat() + (entity != null && propertyName != null && entity.IsDateWithTime(propertyName) ? " " + ShortTimeFormat() : "");
            else if (type != null && MappingConventionChecks.IsNumber(type))
                format = "n" + (MappingConventionChecks.IsIntegral(type) ? 0 : NumberDecimalDigits()).ToStringInvariant();
            else
                return GetUniversalFormat(name);

            // With IsDecimalReversed the sign is flipped in the browser: a name of Amount gives
            // "-parseFloat(Amount)".
            var value = type == typeof(DateTime) ? "kendo.parseDate(" + name + ")"
                : modifier.HasFlag(ViewColumnModifier.IsDecimalReversed) ? "-parseFloat(" + name + ")" : "parseFloat(" + name + ")";
            var toString = modifier.HasFlag(ViewColumnModifier.ShortenDecimal) ? "utils.shortenDecimal" : "kendo.toString";
            // For an integral Amount this yields "#= (Amount != null) ?
            // kendo.toString(parseFloat(Amount), 'n0', culture) : ' ' #", so a null value renders
            // a single space.
            return "#= (" + name + " != null) ? " + toString + "(" + value + ", '" + format + "', '" + CultureName() + "') : ' ' #";
        }

        /// <summary>
        /// The checks run in order in the browser: the data item's tooltipValue, then numbers
        /// formatted in the user's culture, then booleans unchanged, and then an attempt as a date.
        /// </summary>
        public string GetUniversalFormat(string content)
        {
            // The date format is wrapped in quotes so the template emits it as a JavaScript string
            // literal.
            string shortDateFormat = '\'' + ShortDateFormat() + '\'';
            string cultureName = CultureName();
            var sb = PooledStringBuilder.Get(capacity: 512);
            sb.AppendLine("#   var result = ''; #");
            sb.AppendLine("#   if (typeof dataItem !== 'undefined' && dataItem.tooltipValue != null){ result = dataItem.tooltipValue  #");
            sb.Append("#  } else if(").Append(content).Append(" != null &&  typeof ").Append(content).AppendLine(" === 'number') { #");

            sb.Append("#       result = (").Append(content).Append(" != null) ? kendo.toString(parseFloat(").Append(content).Append("), 'n', '").Append(cultureName);
            sb.AppendLine(@"') : ' '; #");

            sb.Append("#   } else if (").Append(content).Append(" != null && typeof ").Append(content).AppendLine(" === 'boolean') { #");
            sb.Append("#       result = ").Append(content).AppendLine("; #");
            sb.AppendLine("#   } else { #");
            sb.Append("#       result = kendo.toString(kendo.parseDate(").Append(content).Append("), ").Append(shortDateFormat).AppendLine("); #");
            // If formatting the value as a date gives null, the raw value is shown instead, or a
            // space when the value is null.
            sb.AppendLine("#     if (result == null) { #");
            sb.Append("#       result =  (").Append(content).Append(" == null) ? ' ' : ").Append(content).AppendLine("; #");
            sb.AppendLine("#     }#");
            sb.AppendLine("#   } #");
            sb.AppendLine("#= result #");
            return PooledStringBuilder.GetStringAndRelease(sb);
        }
    }
}
