/*
 * Static data-loading helpers: parsing a date string, falling back to the current UTC time when it
 * is blank; fetching entity map metadata; and joining Ids with commas for SQL.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System;
using System.Linq;

#nullable enable

namespace BRADEREX.Cash.BL.Helpers
{
    public static class CashDataLoaderHelper
    {
        public static DateTime GetDateTime(string dateTime)
        {
            if (!string.IsNullOrWhiteSpace(dateTime))
                return (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(dateTime)!;
            return DateTimeHelper.UtcNow;
        }

        public static EntityMapMetaData GetTableMetaData(Type type)
            => EntityMetaDataManager.EntityMetaData(type);

        public static string? JoinIdsForSql<TId>(System.Collections.Generic.IReadOnlyCollection<TId> ids)
        {
            // The result is null for a null or empty collection; the Ids 1, 2 and 3 give "1,2,3".
            if (!ids.IsNullOrEmpty())
                return string.Join(",", ids.Select(expr => expr));
            return null;
        }
    }
}
