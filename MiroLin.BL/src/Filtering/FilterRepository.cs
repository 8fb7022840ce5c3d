/*
 * Holds the general search filter data and turns user text into enum values. TryParseEnumValue
 * compares the lowercased localized caption of each enum member with the lowercased text: exactly
 * for Equal, and by substring for any other operator. It then replaces the text with the matching
 * values joined by commas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Hql.Ast.ANTLR.Tree;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Extensions;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;

namespace MiroLin.BL.Filtering
{
    [ClassId(CLASSID)]
    public class GeneralSearchFilter
    {
        public const string CLASSID = "5799cfc9-49ae-4bdd-b2a6-db8c82d07f9a";
        public const string GENERAL_SEARCH_COLUMN_NAME = "&COLUMN_NAME=";

        public string FilterBy { get; set; }
    }

    public static class GeneralSearchCustomValueHelper
    {
        /// <summary>
        /// Returns false and leaves filterValue untouched when nothing matches. Example: captions
        /// "Open" and "Reopened" with the text "open" match only "Open" under Equal but both under
        /// Contains.
        /// </summary>
        public static bool TryParseEnumValue(Type enumType, FilterOperator filterOperator, ref string filterValue)
        {
            if (filterValue == null)
            {
                throw new ArgumentNullException("filterValue");
            }
            // получение локализованных значений enum
            var lowerFilterValue = filterValue.ToLowerInvariant();
            var correspondingEnumValues = new List<string>();
            var checkEnumValueCorrespondence = filterOperator == FilterOperator.Equal
                ? _enumEqualsCheck
                : _enumContainsCheck;
            foreach (var enumValue in Enum.GetValues(enumType))
            {
                var localizedEnumValue = LocalizationHelper.GetEnumElementCaption(enumValue).ToLowerInvariant();
                if (checkEnumValueCorrespondence(localizedEnumValue, lowerFilterValue))
                {
                    correspondingEnumValues.Add(EnumExtensions.ToStringEnumVal(enumValue, enumType));
                }
            }

            // нет подходящих значений для фильтра
            if (correspondingEnumValues.Count == 0)
            {
                return false;
            }

            // The comma list has the form that GetParamList in FilterParameterExtensions splits
            // for non-decimal types.
            filterValue = string.Join(",", correspondingEnumValues);
            return true;
        }

        // метод проверки соответствия локализованного значения enum с занчением фильтра
        private static readonly Func<string, string, bool> _enumEqualsCheck = (enumLocalizedValue, filterValue) =>
           enumLocalizedValue.Equals(filterValue, StringComparison.InvariantCulture);

        // метод проверки соответствия локализованного значения enum с занчением фильтра
        private static readonly Func<string, string, bool> _enumContainsCheck = (enumLocalizedValue, filterValue) =>
            enumLocalizedValue.Contains(filterValue);
    }
}
