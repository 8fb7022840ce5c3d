/*
 * Builds the SQL fragments and lookup data that outstanding-position portlet loaders share.
 * GetWhereStatementForTrn turns a filter into a condition over transaction columns whose names
 * come from _dbNames, so _dbNames must be assigned before it runs, and _dimensionManagment before
 * GetUsedPtrBIdsWithCode runs. ParseDimensionForTrnTypes maps the selected categories and
 * subcategories to pairs of transaction and schedule types. GetDistributionForFinancingByTrnType
 * maps a transaction type back to its category and subcategory bytes. CreateRateTempTable fills a
 * fixed-name rate temp table for the filter's currencies, or for currencies that GetUsedCurrency
 * reads from a transaction temp table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;

// ReSharper disable once CheckNamespace
namespace RALRENEX.BL.Data.Portlets.Outstanding {
   /// <summary>
   /// Derived loaders supply the filter, DTO, structure, value-object and rights types; the
   /// constraints bind the filter and rights types to each other.
   /// </summary>
   public abstract class DiOutstandingLoaderBase<TFilter, TDto, TStructure, TValObj, TRights>: BasePortletDataLoader<TFilter, TDto,TStructure>
      where TFilter : DiOutstandingFilterBase<TRights, TFilter>
      where TRights : MiroLin.Tech.BL.Security.Rights.BasePortletRights<TFilter> {
      /// <summary>
      /// Supplies the party-base dimensions whose temp-table columns GetUsedPtrBIdsWithCode joins
      /// to the party table.
      /// </summary>
      protected DiTrnFieldManagmentBase<TFilter, TDto, TValObj, TRights> _dimensionManagment;
      /// <summary>
      /// Holds the database column names that every SQL fragment in this class is built from.
      /// </summary>
      protected DiOutstandingDbFieldsManagment _dbNames;

      protected DiOutstandingLoaderBase(ISessionHelper ses)
         : base(ses) {
      }

      /// <summary>
      /// Returns a condition that starts with a space and has no WHERE keyword, and each later
      /// filter appends its own AND clause. Without a renegotiation date, a row matches when
      /// StartDate &lt;= ATDate &lt;= EndDate. With one, it matches when ATDate is before the
      /// renegotiation date and on or after StartDate. Rows whose idName is not positive are always
      /// excluded.
      /// </summary>
      protected string GetWhereStatementForTrn(TFilter filter, string idName, bool isCreditBond, bool isbalanceSheetNotes) {
         if (filter == null)
            throw new ArgumentNullException("filter");
         StringBuilder sb = PooledStringBuilder.Get(512);
         string atDate = DiDataLoaderHelper.ParsePlainDateFromFilterToSql(filter.ATDate);
         // For balance sheet notes the start-date test becomes 1=1, so rows that have not started
         // yet also match as long as the end or renegotiation test holds.
         string usedStartDate = isbalanceSheetNotes ? "1=1" : atDate + " >= [" + _dbNames.STARTDATE + "]";
         string where = " (([" + _dbNames.RENOG_DATE + "] IS NULL " +
               " AND (" + usedStartDate + ") AND " + atDate + " <= [" + _dbNames.ENDDATE + "]) " +
               "OR ((" + atDate + " < [" + _dbNames.RENOG_DATE + "]) AND (" + usedStartDate + "))) " +
               "AND " + idName + " > 0 ";
         sb.Append(where);
         DiDataLoaderHelper.CheckValuesAndFilter<Company2DI, int>(sb, filter.Companies.AsReadOnlyCollection(), "[" + _dbNames.COMPANY + "]");
         DiDataLoaderHelper.CheckValuesAndFilter<PartyBase2DI, int>(sb, filter.ConterParties.AsReadOnlyCollection(), "[" + _dbNames.CONTERPARTY + "]");
         DiDataLoaderHelper.CheckValuesAndFilter<PartyBase2DI, int>(sb, filter.Intermediaries.AsReadOnlyCollection(), "[" + _dbNames.INTERMIDIARY + "]");
         DiDataLoaderHelper.CheckValuesAndFilter<Folder, string>(sb, filter.Folders.AsReadOnlyCollection(), "[" + _dbNames.FOLDER + "]");
         DiDataLoaderHelper.CheckValuesAndFilter<Portfolio, string>(sb, filter.Portfolios.AsReadOnlyCollection(), "[" + _dbNames.PORTFOLIO + "]");
         DiDataLoaderHelper.CheckValuesAndFilter<Currency, string>(sb, filter.TrnCurrencies.AsReadOnlyCollection(), "[" + _dbNames.TRNCURRECY + "]");
         // With intercompany accounts only, selected initial accounts are checked against both the
         // company and the counterparty intercompany columns, and the last argument differs
         // between the two calls. With none selected, either intercompany account being set is
         // enough.
         if (filter.UseIntercoAccsOnly) {
            if (filter.InitialAccs.Count > 0) {
               DiDataLoaderHelper.CheckValuesAndFilterWithNullCheck<Account2DI, long>(sb, filter.InitialAccs.AsReadOnlyCollection(), "[" + _dbNames.INTRCCMPINITACC + "]", true);
               DiDataLoaderHelper.CheckValuesAndFilterWithNullCheck<Account2DI, long>(sb, filter.InitialAccs.AsReadOnlyCollection(), "[" + _dbNames.INTRCCNTRPINITACC + "]", false);
            } else {
               sb
                  .Append(" AND ([").Append(_dbNames.INTRCCMPINITACC).Append("]")
                  .Append(" IS NOT NULL ")
                  .Append(" OR [").Append(_dbNames.INTRCCNTRPINITACC).Append("]")
                  .AppendLine(" IS NOT NULL)");
            }
         } else {
            // Otherwise selected accounts filter the bank initial account. With none selected,
            // non-credit-bond queries require that account to be present, while credit bond
            // queries add no account condition.
            if (filter.InitialAccs.Count > 0) {
               DiDataLoaderHelper.CheckValuesAndFilter<Account2DI, long>(sb, filter.InitialAccs.AsReadOnlyCollection(), "["+ _dbNames.BNKINITACC + "]");
            } else if (!isCreditBond) {
               sb.Append(" AND [")
                  .Append(_dbNames.BNKINITACC)
                  .AppendLine("] IS NOT NULL ");
            }
         }
         // Start and end date ranges are taken from the filter's from and to values for each
         // column.
         DiDataLoaderHelper.CheckValuesAndFilterForPlainDates(sb, filter.TrnStartDateFromDate, filter.TrnStartDateToDate, "[" +_dbNames.STARTDATE + "]");
         DiDataLoaderHelper.CheckValuesAndFilterForPlainDates(sb, filter.TrnEndDateFromDate, filter.TrnEndDateToDate, "[" + _dbNames.ENDDATE + "]");
         // A condition is only added when the distinct selected rate types differ in count from
         // all defined values; selecting all of them adds nothing to the SQL. An empty selection
         // also adds nothing.
         if (filter.RateTypes.Any() && filter.RateTypes.Distinct().Count() != FastEnumUtility.FastEnum.GetValues<RateType>().Count) {
            // Enum values are cast to byte and joined into the IN list, so the column is compared
            // with the numeric enum values; for example, two distinct selected types give an IN
            // list of those two numbers.
            sb.Append(" AND [")
              .Append(_dbNames.RATETYPE)
              .Append("] IN ")
              .Append('(')
              .Append(
                 DiDataLoaderHelper.JoinIdsForSql(filter.RateTypes
                    .Select(x => (byte) x)
                    .ToArray()))
              .AppendLine(")");
         }
         // Statuses follow the same rule as rate types: selecting none, or all distinct values,
         // adds no condition.
         if (filter.Statuses.Any() && filter.Statuses.Distinct().Count() != FastEnumUtility.FastEnum.GetValues<DITransactionStatus>().Count) {
            sb.Append(" AND [")
              .Append(_dbNames.GENERALSTATUS)
              .Append("] IN ")
              .Append('(')
              .Append(
                 DiDataLoaderHelper.JoinIdsForSql(filter.Statuses
                    .Select(x => (byte) x)
                    .ToArray()))
              .AppendLine(")");
         }
         return sb.GetStringAndRelease();
      }

      /// <summary>
      /// StraightLoan, TermBorrowing, Discount and BondCredit map to Financing, and TermDeposit and
      /// TermLoan map to Investment, each with its own subcategory; any other type throws.
      /// </summary>
      protected static (byte direction, byte trnType) GetDistributionForFinancingByTrnType(Type trnType) {
         if (trnType == typeof(StraightLoan))
            return ((byte) DITransactionCategory.Financing, (byte) DITransactionSubCategory.StraightLoan);
         if (trnType == typeof(TermBorrowing))
            return ((byte) DITransactionCategory.Financing, (byte)DITransactionSubCategory.TermBorrowing);
         if (trnType == typeof(TermDeposit))
            return ((byte) DITransactionCategory.Investment, (byte)DITransactionSubCategory.TermDeposit);
         if (trnType == typeof(TermLoan))
            return ((byte) DITransactionCategory.Investment, (byte)DITransactionSubCategory.TermLoan);
         if (trnType == typeof(Discount))
            return ((byte) DITransactionCategory.Financing, (byte)DITransactionSubCategory.Discount);
         if (trnType == typeof(BondCredit))
            return ((byte) DITransactionCategory.Financing, (byte)DITransactionSubCategory.BondCredit);

         // The exception message is the assembly-qualified name of the category enum type, not the
         // type that failed to match.
         throw new NotImplementedException(typeof(DITransactionCategory).AssemblyQualifiedName);
      }

      /// <summary>
      /// Takes the quotation place and reference currency from the filter, falling back to defaults
      /// from the IoC container. It builds a rate provider for the report currency at the current
      /// UTC time and returns the fixed name "#rtstmptbl", so every call in a session uses the same
      /// table name.
      /// </summary>
      protected string CreateRateTempTable(TFilter filter, string trnTempTableName) {
         if (filter == null)
            throw new ArgumentNullException("filter");
         var qp = filter.QuotationPlace ?? IocContainer.Get<DefaultQPSetting>().Value;
         var refCcy = filter.ReferenceCcy ?? IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
         CashCurrencyRateProvider rateProvider = new CashCurrencyRateProvider(qp, refCcy,
            filter.ReportCcy, DateTimeHelper.UtcNow);

         // Selected currencies take precedence; with none selected, the distinct currencies found
         // in the transaction temp table are used, so that table must already exist and have a
         // CUR_ID column.
         RatesTT.CrateRatesTempTable(
            filter.TrnCurrencies.Count != 0 ? filter.TrnCurrencies.AsReadOnlyCollection() : GetUsedCurrency(trnTempTableName),
            x => rateProvider.GetRate(x), "#rtstmptbl");
         return "#rtstmptbl";
      }

      /// <summary>
      /// Reads the distinct CUR_ID values from the given table or alias and wraps each one in a new
      /// Currency that has only its Id set.
      /// </summary>
      protected IReadOnlyCollection<Currency> GetUsedCurrency(string aliasFrom) {
         string sql = "SELECT DISTINCT CUR_ID FROM " + aliasFrom;
         var strList = new List<string>();
         using (var reader = _ses.CreateCommand(sql).ExecuteReader()) {
            while (reader.Read()) {
               strList.Add(reader.GetString(0));
            }
         }

         return
            strList
               .Select(x => {
                  var ccy = new Currency();
                  ccy.Id = x;
                  return ccy;
               })
               .ToArray();
      }

      /// <summary>
      /// Returns the type pairs that are both in a selected subcategory and belong to a selected
      /// category; for example, subcategories {TermLoan, Discount} with category {Investment} yield
      /// only (TermLoan, TermLoanSchedule). If either collection is empty, the result is empty.
      /// </summary>
      protected IReadOnlyCollection<(Type trnType, Type trnScheduleType)> ParseDimensionForTrnTypes(
         IReadOnlyCollection<DITransactionSubCategory> subCategory,
         IReadOnlyCollection<DITransactionCategory> trnCategory) {
         var categorisedClasses = new List<(Type trnType, Type trnScheduleType)>();
         if (subCategory.Contains(DITransactionSubCategory.StraightLoan))
            categorisedClasses.Add((typeof(StraightLoan), typeof(StraightLoanSchedule)));
         if (subCategory.Contains(DITransactionSubCategory.TermBorrowing))
            categorisedClasses.Add((typeof(TermBorrowing), typeof(TermBorrowingSchedule)));
         if (subCategory.Contains(DITransactionSubCategory.TermDeposit))
            categorisedClasses.Add((typeof(TermDeposit), typeof(TermDepositSchedule)));
         if (subCategory.Contains(DITransactionSubCategory.TermLoan))
            categorisedClasses.Add((typeof(TermLoan), typeof(TermLoanSchedule)));
         if (subCategory.Contains(DITransactionSubCategory.BondCredit))
            categorisedClasses.Add((typeof(BondCredit), typeof(BondCreditSchedule)));
         if (subCategory.Contains(DITransactionSubCategory.Discount))
            categorisedClasses.Add((typeof(Discount), typeof(DiscountSchedule)));

         List<(Type trnType, Type trnScheduleType)> transactionTypes = new List<(Type trnType, Type trnScheduleType)>();
         if (trnCategory.Contains(DITransactionCategory.Financing)) {
            transactionTypes.Add((typeof(StraightLoan), typeof(StraightLoanSchedule)));
            transactionTypes.Add((typeof(TermBorrowing), typeof(TermBorrowingSchedule)));
            transactionTypes.Add((typeof(Discount), typeof(DiscountSchedule)));
            transactionTypes.Add((typeof(BondCredit), typeof(BondCreditSchedule)));
         }

         if (trnCategory.Contains(DITransactionCategory.Investment)) {
            transactionTypes.Add((typeof(TermDeposit), typeof(TermDepositSchedule)));
            transactionTypes.Add((typeof(TermLoan), typeof(TermLoanSchedule)));
         }

         // Intersect compares the value tuples by both types, keeps the subcategory order, and
         // removes duplicates.
         return categorisedClasses.Intersect(transactionTypes).ToList();
      }

      /// <summary>
      /// Builds one SELECT per party-base dimension that joins that dimension's temp-table column
      /// to the party table's primary key and reads the party code. The statements are then
      /// combined with UNION.
      /// </summary>
      protected Dictionary<int, string> GetUsedPtrBIdsWithCode(string ttName) {
         Dictionary<int, string> idPairs = new Dictionary<int, string>();
         List<string> statements = new List<string>();
         var ptrBMap = DiDataLoaderHelper.GetTableMetaData(typeof(PartyBase));
         string tempTableAlias= "prtb";
         foreach (var tb in _dimensionManagment.GetPartyBaseDimensions()) {
            statements.Add(@"SELECT DISTINCT trnT." + tb.Value.TempTableColumnName + @" AS [ID]
         , [" + tempTableAlias +  "].[" + _dbNames.CODE + "] AS [" + _dbNames.CODE + @"]
FROM " + ttName + @" AS trnT
JOIN " + ptrBMap.TableName + " AS " + tempTableAlias + @"
    ON [trnT]." + tb.Value.TempTableColumnName + " = [" + tempTableAlias +  "].[" + ptrBMap.PKName + "]");
         }
         // With no party dimensions no query is sent, and an empty dictionary is returned.
         if (statements.Count == 0) return idPairs;
         string sql = string.Join("\n\nUNION\n\n", statements);
         using (var reader = _ses.CreateCommand(sql).ExecuteReader()) {
            while (reader.Read()) {
               // UNION removes identical rows, so an id reached through several dimensions yields
               // one pair; Add would throw if the same id came back with two different codes.
               idPairs.Add(reader.GetInt32(0), reader.GetString(1));
            }
         }

         return idPairs;
      }
   }
}
