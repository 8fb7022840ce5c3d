/*
 * Converts a FilterParameter's string value into what a query needs and classifies its operator.
 * Like and Contains always count as string-typed, In takes a list split from the value, and Null,
 * NotNull and Exists take no value; other values go through FilterParameterConverter.
 * IsFromDetailParameter decides whether a parameter belongs to a detail or extending entity rather
 * than to the master. BaseEntityCheck holds the type comparison behind it and a rule for skipping
 * a join back to the master.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;

namespace MiroLin.BL.Filtering
{
	public static class FilterParameterExtensions
	{
		public const string ORDER_COLUMN_PREFIX = "order_col_";

		public static object GetParamValue(this FilterParameter parameter)
		{
			if (parameter == null)
			{
				throw new ArgumentNullException("parameter");
			}

			if (parameter.PropertyValue != null)
			{
				// Non-string values are parsed with the invariant culture unless the operator is
				// Like or Contains; e.g. Contains "12" on an int property stays the string "12".
				return (GetParamType(parameter) != typeof(string) && !HasLikeOperator(parameter))
					? new FilterParameterConverter(GetParamType(parameter))
						.ConvertValue(parameter.PropertyValue, System.Globalization.CultureInfo.InvariantCulture)
					: parameter.PropertyValue;
			}
			// Without a value, like operators and string properties get an empty string; all other
			// cases get null.
			return HasLikeOperator(parameter) || (parameter.PropertyType == typeof(string)) 
				? string.Empty 
				: null;
		}       

        public static object GetParamValueForGeneralSearch(this FilterParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            if (parameter.PropertyValue != null)
            {
                // Only bool values are converted, with no culture; every other value stays the raw
                // string.
                return (GetParamType(parameter) != typeof(bool))
                    ? parameter.PropertyValue
                    : new FilterParameterConverter(typeof(bool)).ConvertValue(parameter.PropertyValue, null);
            }

            return HasLikeOperator(parameter) ? string.Empty : null;
        }

		public static Type GetParamType(this FilterParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

			return HasLikeOperator(parameter) ? typeof(string) : parameter.PropertyType;
		}


		public static IList GetParamList(this FilterParameter parameter)
		{
			if (parameter == null)
			{
				throw new ArgumentNullException("parameter");
			}

			// A missing value gives a one-element list holding null rather than an empty list.
			if (parameter.PropertyValue == null)
				return new List<string> {null};

			// Для decimal и double Запятая является разделителем разрядов. Так как в отчетах BCM, BRADEREX, FSF уже заюзана в запросах связка TO (decimal),TO(decimal),
			// то добавляем возможность работы с массивом ';'	            
			char[] splitChars = GetParamType(parameter) == typeof(decimal) ? new [] { ';' } : new [] { ',', ';' };

			// Empty pieces are dropped before trimming, so "1, ,2" keeps a piece that trims to an
			// empty string. Decimal splits only on ';', so "1,5;2,5" gives "1,5" and "2,5".
			var values = parameter.PropertyValue.Split(splitChars, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();

			// A value made only of separators, such as ";;", also gives the single null.
			if (values.Count == 0)
				return new List<string> {null};

			// Each piece is converted separately with no culture; string pieces are returned
			// trimmed.
			return GetParamType(parameter) != typeof(string) 
				? values.ConvertAll(x => new FilterParameterConverter(GetParamType(parameter)).ConvertValue(x, null)) 
				: values;
		}

		public static bool IsMultiArguments(this FilterParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            return parameter.Operator == FilterOperator.In;
		}


		public static bool IsWithoutArguments(this FilterParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            return (parameter.Operator == FilterOperator.Null) || (parameter.Operator == FilterOperator.NotNull) || (parameter.Operator == FilterOperator.Exists);
		}


		public static bool HasLikeOperator(this FilterParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            return parameter.Operator == FilterOperator.Like || parameter.Operator == FilterOperator.Contains;
        }

		public static bool IsFromDetailParameter(this ParameterBase item, Type masterType)
		{
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // Any entity type that differs from the master counts as an extender.
            return IsFromDetailParameter(item, BaseEntityCheck.IsExtender(masterType, item.EnityType), masterType);
		}

		public static bool IsFromDetailParameter(this ParameterBase item, bool isExtender, Type masterType)
		{
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // детальное поле считается на стороне сервера. Условия добавлены с целью избавления от перекрестных ссылок и прочих напоминаний, что перенос на сервер
            // не до конца обдуман
            // isIndirectPersistenceRef нужен, так как иначе join идет к подчиненному справочнику(валюта), а не к исходному
            if ((!MappingConvention.IsUDF(item.EnityType) && isExtender && !string.IsNullOrWhiteSpace(item.AdditionalValue)) || 
                (masterType != item.EnityType && MappingConvention.IsIndirectReference(item.EnityType, true)))
                return true;

            // Without either shortcut, the answer comes from the mapping convention for the
            // property path and additional value.
            return MappingConvention.IsDetailProperty(item.EnityType, item.PropertyPath, item.AdditionalValue);
		}

		/// <summary>
		/// Default predicate for ignoring a join statement, set to MappingConvention.IsUDF.
		/// </summary>
		public static Func<Type, bool> DefIgnoreJoinStatement { get; } = MappingConvention.IsUDF;
	}

	internal static class BaseEntityCheck
	{
		public static bool IsExtender(Type masterType, Type entityType)
		{
			return masterType != entityType;
		}

		/// <summary>
		/// True only when the node has a type and a back relation name, that relation is not a
		/// collection property, and the master's full name equals joinEntityType; a back relation
		/// name with no matching property does not block the skip.
		/// </summary>
		public static bool CanSkipJoinToMainEntity(Type master, string joinEntityType, FilterHqlDataLoader.JoinNodeMd nodeMd)
		{
			if (master == null)
			{
				throw new ArgumentNullException("master");
			}

			if (nodeMd.NodeType == null || string.IsNullOrEmpty(nodeMd.BackRelToSelf))
			{
				return false;
			}

			var backRelProperty = nodeMd.NodeType.GetProperty(nodeMd.BackRelToSelf);
			if (backRelProperty != null && MappingConvention.IsCollection(backRelProperty.PropertyType))
			{
				return false;
			}

			return string.Equals(master.FullName, joinEntityType, StringComparison.InvariantCulture);
		}
	}
}
