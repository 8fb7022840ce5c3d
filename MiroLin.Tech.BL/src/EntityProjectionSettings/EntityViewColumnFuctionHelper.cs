/*
 * Resolves column functions into SQL templates with a .NET result type and optional converters
 * between stored values and localized display text. Predefined functions come from a fixed static
 * list, while ColumnFunction.Expression takes its template from the DTO and its type from the
 * return-type table. EntityViewParameterBase.AddColumnFormatFunction calls GetFunctionDefinition
 * and GenerateColumnFunctionExpressionName, then passes the template, type and parser on to a
 * FieldExpression. ColumnFunctionDefinition is the immutable record the lookups return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public static class EntityViewColumnFuctionHelper
    {
        /// <summary>
        /// Holds one entry per predefined function, looked up by its ColumnFunction value. In each
        /// template {0} is the column: AddColumnFormatFunction adds the property path as the first
        /// expression argument and the DTO arguments after it, so {1} and {2} take those arguments
        /// in order. Month, Quarter and Date are typed String and carry parsers because their
        /// values are shown as localized text.
        /// </summary>
        static readonly IList<ColumnFunctionDefinition> _definedColumnFunctionList = new List<ColumnFunctionDefinition>
            {
                new ColumnFunctionDefinition(ColumnFunction.Year, "YEAR({0})", typeof(int)),
                new ColumnFunctionDefinition(ColumnFunction.Month, "MONTH({0})", typeof(String), new ColumnFunctionValueParser
                { 
                                                                                    LocalizedStringToValue = (monthName)=> DateTime.ParseExact(monthName, "MMMM", Localization.UserCultureLocalizationHelper.GetCurrentCulture(true)).Month.ToStringInvariant(),
                                                                                    ValueToLocalizedString= (val) => Localization.UserCultureLocalizationHelper.GetCurrentCulture(true).DateTimeFormat.GetMonthName((int)val)
                                                                                }),
                new ColumnFunctionDefinition(ColumnFunction.Quarter, "EXTRACT(QUARTER, '', {0})", typeof(String), new ColumnFunctionValueParser
                                                                                { 
                                                                                    LocalizedStringToValue = (str)=> str.Substring(str.Length -1),
                                                                                    ValueToLocalizedString= (val) => $"{SR.Quarter} {val}"
                                                                                }),
                new ColumnFunctionDefinition(ColumnFunction.MonthAndYear, "dbo.getmonthandyear({0})", typeof(String)),
                new ColumnFunctionDefinition(ColumnFunction.Substring, "SUBSTRING({0},{1},{2})", typeof(String)),
                new ColumnFunctionDefinition(ColumnFunction.Replace, "REPLACE({0},'{1}','{2}')", typeof(String)),
                new ColumnFunctionDefinition(ColumnFunction.Date, "dbo.getdate({0})", typeof(String), new ColumnFunctionValueParser { 
                                                                                                                LocalizedStringToValue = (val) => {
                                                                                                                                                        // Converts a date typed in the user's short date
                                                                                                                                                        // pattern to the short date pattern of Cult.Inv().
                                                                                                                                                        // ParseExact throws FormatException on input that
                                                                                                                                                        // does not match the pattern exactly.
                                                                                                                                                        var culture = MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo;
                                                                                                                                                        var datePattern = culture.DateTimeFormat.ShortDatePattern;
                                                                                                                                                        var dt = DateTime.ParseExact(val, $"{datePattern}", culture);
                                                                                                                                                        return dt.ToString(Cult.Inv().DateTimeFormat.ShortDatePattern, Cult.Inv());
                                                                                                                                                  },
                                                                                                                ValueToLocalizedString = (val) => { var dt = DateTime.Parse(val.ToString(), Cult.Inv()); 
                                                                                                                    var culture = MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo;
                                                                                                                    var datePattern = culture.DateTimeFormat.ShortDatePattern;
                                                                                                                    return dt.ToString($"{datePattern}", culture); }
                                                                                                            })
                                                                     
                                                                     
            };
        
        /// <summary>
        /// Lists the return types a custom Expression function may declare.
        /// GetColumnFunctionReturnType also reads this table in reverse.
        /// </summary>
        static readonly IReadOnlyDictionary<ColumnFunctionReturnType, Type> _returnTypeDict = new Dictionary<ColumnFunctionReturnType, Type>
                    {
                        { ColumnFunctionReturnType.String, typeof(String) },
                        { ColumnFunctionReturnType.Integer, typeof(Int32) },
                        { ColumnFunctionReturnType.Decimal, typeof(Decimal) },
                        { ColumnFunctionReturnType.Bool, typeof(Boolean) },
                        { ColumnFunctionReturnType.Date, typeof(DateTime) },
                        { ColumnFunctionReturnType.Long, typeof(Int64) }
                    };

        public static ColumnFunctionDefinition GetFunctionDefinition(ColumnFunctionDTO columnFunctionDTO)
        {
            if(columnFunctionDTO == null)
                throw new ArgumentNullException(nameof(columnFunctionDTO));

            // First throws InvalidOperationException when no entry matches, which includes
            // ColumnFunction.None and any other value missing from the list.
            if (columnFunctionDTO.ColumnFunction != ColumnFunction.Expression)
                return _definedColumnFunctionList.First(f => EqualityComparer<ColumnFunction>.Default.Equals(f.ColumnFunction, columnFunctionDTO.ColumnFunction));
            // A custom expression gets a fresh definition on each call, with no value parser. A
            // ReturnType missing from _returnTypeDict makes the indexer throw
            // KeyNotFoundException.
            return new ColumnFunctionDefinition(columnFunctionDTO.ColumnFunction, 
                                                columnFunctionDTO.Expression, 
                                                _returnTypeDict[columnFunctionDTO.ReturnType]);
        }

        /// <summary>
        /// Reverse lookup from a .NET type to the enum. Each type appears once in _returnTypeDict,
        /// so at most one key can match.
        /// </summary>
        public static ColumnFunctionReturnType GetColumnFunctionReturnType(Type type)
        {
            return _returnTypeDict.GetFirstKeyByValue(type);
        }

        public static string GenerateColumnFunctionExpressionName(PropertyPathInfo ppi, ColumnFunction columnFunction)
        {
            if (ppi is null)
                throw new ArgumentNullException(nameof(ppi));

            // Joins the path's field-name form and the function's ToStringEnum text with an
            // underscore, so each function applied to a given path gets its own expression name.
            return ppi.PropertyPath_AsFieldName + "_" + columnFunction.ToStringEnum();
        }

    }
    
    
    /// <summary>
    /// Immutable description of one column function: the enum value, the SQL template, the result
    /// type and an optional parser. The properties have only getters, so their values are fixed at
    /// construction.
    /// </summary>
    public class ColumnFunctionDefinition
    {
        public ColumnFunction ColumnFunction { get; }
        public String FunctionTemplate { get; }
        public Type ReturnType { get; }

        public ColumnFunctionValueParser ValueParser { get; }

        /// <summary>
        /// Leaves every property null or default.
        /// </summary>
        public ColumnFunctionDefinition() { }

        public ColumnFunctionDefinition(ColumnFunction colFunc, String functionTemplate, Type returnType, ColumnFunctionValueParser parser = null)
        {
            ColumnFunction = colFunc;
            FunctionTemplate = functionTemplate;
            ReturnType = returnType;
            ValueParser = parser;
        }
    }
}
