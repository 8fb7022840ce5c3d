/*
 * Builds one SQL batch that drops and recreates a temporary rates table and fills it with one row
 * per currency. The batch runs through a command from the ISessionHelper resolved from
 * IocContainer. The key column takes the name of Currency's mapped primary key, so later queries
 * can join the table to currency rows on that column. Rates come from the caller's function,
 * called once per currency in collection order.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using System.Collections.Generic;
using System.Text;

namespace RALRENEX.BL.Data.Portlets
{
    public static class RatesTT
    {
        /// <summary>
        /// ratesTempTableAlias is inserted verbatim, both inside OBJECT_ID('tempdb..') and as the
        /// table name, so it must already be a valid table identifier.
        /// </summary>
        public static void CrateRatesTempTable(IReadOnlyCollection<Currency> currencies, 
            Func<Currency, CurrencyRate> funcForRates, string ratesTempTableAlias)
        {
            if (currencies == null)
            {
                throw new ArgumentNullException(nameof(currencies));
            }

            if (funcForRates == null)
            {
                throw new ArgumentNullException(nameof(funcForRates));
            }

            var currMetaData = DiDataLoaderHelper.GetTableMetaData(typeof(Currency));
            // The existence check drops any table with the same name first, so a second call
            // replaces the rows instead of failing on CREATE. The key column holds at most three
            // characters, and the rates use DECIMAL(38,17).
            var stringBuilder = new StringBuilder(@"IF OBJECT_ID('tempdb.." + ratesTempTableAlias + @"') IS NOT NULL DROP TABLE " + ratesTempTableAlias + @";
CREATE TABLE " + ratesTempTableAlias + @" (
    [" + currMetaData.PKName + @"] [NVARCHAR](3) NOT NULL,
    [ASK] [DECIMAL](38, 17) NOT NULL,
    [AVG] [DECIMAL](38, 17) NOT NULL,
    [BID] [DECIMAL](38, 17) NOT NULL,
    PRIMARY KEY (" + currMetaData.PKName + @")
);

INSERT INTO " + ratesTempTableAlias + @" ([" + currMetaData.PKName + @"], [ASK], [AVG], [BID])
VALUES ");
            // Each currency adds a row such as ('EUR', ask, avg, bid) followed by a comma and a
            // newline. Two currencies with the same Id violate the primary key, and the INSERT
            // fails.
            foreach (var currency in currencies)
            {
                var rate = funcForRates.Invoke(currency);
                // Single quotes in the id are doubled so the string literal stays closed. The
                // rates are formatted through StringExtentions.ToStringInvariant.
                stringBuilder
                    .Append('(')
                    .Append('\'')
                    .Append(currency.Id?.Replace("'", "''"))
                    .Append('\'')
                    .Append(", ")
                    .Append(StringExtentions.ToStringInvariant(rate.Ask))
                    .Append(", ")
                    .Append(StringExtentions.ToStringInvariant(rate.Avg))
                    .Append(", ")
                    .Append(StringExtentions.ToStringInvariant(rate.Bid))
                    .AppendLine("),");
            }
            // Removes the trailing "," and newline after the last ")". With no currencies this cuts
            // into "VALUES " and leaves SQL that does not run.
            stringBuilder.Remove(stringBuilder.Length - 1 - Environment.NewLine.Length, 1 + Environment.NewLine.Length);
            var cmd = IocContainer.Get<ISessionHelper>().CreateCommand(stringBuilder.ToString());
            // The drop, create and insert statements all run as one non-query command.
            cmd.ExecuteNonQuery();
        }

    }
}
