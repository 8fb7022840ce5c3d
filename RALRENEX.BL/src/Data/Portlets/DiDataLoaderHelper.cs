/*
 * Builds SQL WHERE fragments in a caller's StringBuilder and reads values from data readers for
 * portlet data loading. Every filter method appends text that starts with AND or OR, so the
 * builder must already hold a condition for the fragment to follow. CheckValuesAndFilter turns an
 * entity collection into an IN list through JoinIdsForSql. The date filter converts filter strings
 * through ParseDateFromFilter and SlidingDateCalculator and embeds the results as literals. The
 * reader and enum helpers stand alone and share no state with the filter methods.
 */
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using MiroLin.BL.Localization;
using Convert = System.Convert;

namespace RALRENEX.BL.Data.Portlets
{
    public static class DiDataLoaderHelper
    {
        /// <summary>
        /// Appends a range condition only when both bounds are non-blank. If either bound is
        /// missing nothing is added, so a one-sided range filters nothing. Example: columnAlias
        /// "t.D" yields " AND  &lt;from&gt; &lt;=t.D AND t.D &lt;= &lt;to&gt; ".
        /// </summary>
        public static void CheckValuesAndFilterForPlainDates(StringBuilder stringBuilder, string dateFrom, string dateTo, string columnAlias)
        {
            if (stringBuilder == null)
            {
                throw new ArgumentNullException(nameof(stringBuilder));
            }

            if (!string.IsNullOrWhiteSpace(dateFrom) && !string.IsNullOrWhiteSpace(dateTo))
            {
                // Both bounds are inclusive, and each one goes through
                // ParsePlainDateFromFilterToSql, so the column is compared with SQL date literals
                // rather than with the raw filter text.
                stringBuilder
                    .Append(@" AND  ").Append(ParsePlainDateFromFilterToSql(dateFrom))
                    .Append(@" <=").Append(columnAlias).Append(@" AND ")
                    .Append(columnAlias).Append(@" <= ").Append(ParsePlainDateFromFilterToSql(dateTo))
                    .AppendLine(@" ");
            }
        }

        /// <summary>
        /// Restricts columnName to the ids of the given entities. An empty collection appends
        /// nothing, which leaves the column unfiltered rather than matching no rows. Example: ids 4
        /// and 9 with column "p.ID" append " AND p.ID IN (4,9) ".
        /// </summary>
        public static void CheckValuesAndFilter<TEnt, TId>(StringBuilder stringBuilder,
            IReadOnlyCollection<TEnt> entitites, string columnName)
            where TEnt : Entity<TId> where TId : IEquatable<TId>
        {
            if (stringBuilder == null)
            {
                throw new ArgumentNullException(nameof(stringBuilder));
            }

            if (entitites == null)
            {
                throw new ArgumentNullException(nameof(entitites));
            }

            // The Count check also means JoinIdsForSql receives a non-empty array, so it does not
            // return null here.
            if (entitites.Count != 0)
            {
                stringBuilder.Append(" AND ")
                    .Append(columnName)
                    .Append(" IN (")
                    .Append(DiDataLoaderHelper.JoinIdsForSql(entitites.Select(x => x.Id).ToArray()))
                    .AppendLine(") ");
            }
        }

        /// <summary>
        /// Adds an IS NOT NULL condition on the column, joined by AND or OR as isAndOperator
        /// selects, then appends the IN filter through CheckValuesAndFilter. Only stringBuilder is
        /// checked here; a null entitites collection throws inside the delegated call, after the IS
        /// NOT NULL text has already been appended.
        /// </summary>
        public static void CheckValuesAndFilterWithNullCheck<TEnt, TId>(StringBuilder stringBuilder,
            IReadOnlyCollection<TEnt> entitites, string collumnName, bool isAndOperator = true)
            where TEnt : Entity<TId> where TId : IEquatable<TId>
        {
            if (stringBuilder == null)
            {
                throw new ArgumentNullException(nameof(stringBuilder));
            }

            var ops = isAndOperator ? "AND (" : "OR";
            stringBuilder.Append(@" ").Append(ops).Append(@" ")
                .Append(collumnName).AppendLine(@" IS NOT NULL");
            CheckValuesAndFilter<TEnt, TId>(stringBuilder, entitites, collumnName);
            if (!isAndOperator)
            {
                stringBuilder.Append(')');
            }
        }

        /// <summary>
        /// Renders ids as a comma-separated SQL list. String ids are quoted and their single quotes
        /// doubled, so A'B becomes 'A''B'. Other types are joined through their ToString, so 3 and
        /// 7 give "3,7". Returns null when IsNullOrEmpty reports the collection null or empty, so
        /// callers must avoid appending in that case.
        /// </summary>
        public static string JoinIdsForSql<TId>(IReadOnlyCollection<TId> ids)
        {
            if (!ids.IsNullOrEmpty())
            {
                // The test uses the type argument, not each element's runtime type, so strings
                // passed with TId as object are not quoted.
                if (typeof(TId) == typeof(string))
                {
                    return string.Join(",",
                        ids.Select(expr => "'" + expr.ToString().Replace("'", "''") + "'"));
                }
                else
                {
                    return string.Join(",",
                        ids.Select(expr => expr));
                }
            }

            return null;
        }

        /// <summary>
        /// RatesTT uses this to read the primary key column name of Currency.
        /// </summary>
        public static EntityMapMetaData GetTableMetaData(Type type)
        {
            return EntityMetaDataManager.EntityMetaData(type);
        }

        /// <summary>
        /// A blank input yields the current time through ParseDateFromFilter, and that time is then
        /// formatted as a SQL literal.
        /// </summary>
        public static string ParsePlainDateFromFilterToSql(string dateTime) =>
            SlidingDateCalculator.ConvertdateToSQLDateTimeStr(ParseDateFromFilter(dateTime));

        /// <summary>
        /// A non-blank string goes through FilterParameterConverter for DateTime and its object
        /// result is cast. A blank or whitespace string falls back to DateTimeHelper.UtcNow instead
        /// of failing.
        /// </summary>
        public static DateTime ParseDateFromFilter(string dateTime) =>
            !string.IsNullOrWhiteSpace(dateTime) ?
                (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(dateTime, null) :
                DateTimeHelper.UtcNow;
        
        /// <summary>
        /// Calls funk only when the column at index is not DBNull; otherwise it returns default(T).
        /// A NULL column therefore gives null for reference types and 0 or false for value types,
        /// so it cannot be told apart from a stored zero. Example: (r, i) =&gt; r.GetInt32(i) on a
        /// NULL column returns 0.
        /// </summary>
        public static T GetDbNullOrSpecificValue<T>(IDataReader reader, Func<IDataReader, int, T> funk, int index)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            if (funk == null)
            {
                throw new ArgumentNullException(nameof(funk));
            }

            return reader.IsDBNull(index) ?
                default(T) :
                funk.Invoke(reader, index);
        }

        /// <summary>
        /// Returns every value of TEnum as a short array, in the order FastEnum.GetValues yields
        /// them.
        /// </summary>
        public static IReadOnlyCollection<short> GetAllValuesFromEnumAsUnderlyingCollection<TEnum>()
            where TEnum : struct, Enum
        {
            // Each boxed value is first changed to the enum's underlying numeric type, so the
            // short conversion starts from a number.
            Type underlyingEnumType = FastEnumUtility.FastEnum.GetUnderlyingType<TEnum>();
            // Every value is converted to short. An enum whose values do not fit in short will
            // throw in ToInt16.
            return FastEnumUtility.FastEnum.GetValues<TEnum>()
                .Select(x => Convert.ToInt16(Convert.ChangeType(x, underlyingEnumType)))
                .ToArray();
        }
    }
}
