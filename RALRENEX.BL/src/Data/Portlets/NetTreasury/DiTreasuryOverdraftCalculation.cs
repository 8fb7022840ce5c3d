/*
 * Computes overdraft authorization limits from bank contract terms for a set of cash accounts,
 * with each limit converted by an average exchange rate. Totals per company or bank run as raw SQL
 * inside a transaction: the currencies of the matching terms are read first, a rates temp table is
 * filled from them, and only then does the summing query run, either per entity or per day. Totals
 * per account load the terms through a repository query into AccDataStructure rows and work in
 * memory, either per account or per day. A company, bank and branch fallback chain can pick a
 * wider term for accounts that have no term of their own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using static RALRENEX.BL.Data.Portlets.DiDataLoaderHelper;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    internal class DiTreasuryOverdraftCalculation
    {
        /// <summary>
        /// Supplies the rate for a currency. Its Avg value fills the SQL temp table and also
        /// converts amounts in memory, so both paths use the same rates.
        /// </summary>
        private readonly DiTreasuryBalanceCalculation _rates;
        /// <summary>
        /// Resolved from the IoC container when the object is created. It opens the transaction and
        /// creates every SQL command in this class.
        /// </summary>
        private readonly ISessionHelper _ses = IocContainer.Get<ISessionHelper>();

        public DiTreasuryOverdraftCalculation(DiTreasuryBalanceCalculation rates)
        {
            _rates = rates;
        }

        /// <summary>
        /// Entry point for totals per company or bank. It only reorders the arguments for
        /// GetOverdraftByEntity.
        /// </summary>
        public IReadOnlyCollection<AuthorizationResult> GetOverdraftBySelectedEntity(IReadOnlyCollection<Account2Cash> cashAccs, DateRange range, TotalizationBy totalization, bool isForInterco, TreasuryReportViewType viewType)
        {
            return GetOverdraftByEntity(cashAccs, totalization, range, isForInterco, viewType);
        }

        /// <summary>
        /// Both branches pass true for includeOnlyAccLevel, so only terms tied directly to an
        /// account are counted and the company, bank and branch fallbacks are never reached from
        /// here.
        /// </summary>
        public IReadOnlyCollection<AuthorizationResult> GetOverdraftByAccsByEntity(IReadOnlyCollection<Account2Cash> cashAccs, DateRange range, bool isForInterco, TreasuryReportViewType viewType)
        {
            var accDataStructs = InitializeCollectionForAccs(cashAccs, isForInterco, range);

            return viewType == TreasuryReportViewType.Date
                ? GetOverdraftByAccsForDate(accDataStructs, cashAccs, isForInterco, true, viewType, range)
                : GetOverdraftByAccsForEntity(accDataStructs, cashAccs, true, isForInterco, viewType);
        }

        #region private methods 

        /// <summary>
        /// Sums the limits of entity-level terms per company or bank, or per day, in SQL. It
        /// returns an empty collection when none of the matching terms has a currency.
        /// </summary>
        private IReadOnlyCollection<AuthorizationResult> GetOverdraftByEntity(
            IReadOnlyCollection<Account2Cash> accs,
            TotalizationBy totalization,
            DateRange range,
            bool isInterco,
            TreasuryReportViewType type
            )
        {
            var contactTermMD = DiDataLoaderHelper.GetTableMetaData(typeof(BankContractTerm));
            const string termAlias = "term";

            // The WHERE clause built next keeps only terms of the selected companies or banks that
            // have no account. The doubled braces leave {0} and {1} as literal placeholders, which
            // each caller fills with dates through string.Format. In interco mode it also requires
            // a term with no bank and with a company.
            var coreData = GetCoreColumnNameAndFunc(totalization, contactTermMD);
            var coreColumnName = coreData.Item1;

            //nastavime podmienky
            var whereStmnt =
                $"WHERE {termAlias}.{coreColumnName} " +
                $"IN ({JoinIdsForSql(accs.Select(coreData.Item2).Distinct().ToList())})\r\n" +
                $"    AND {termAlias}.{contactTermMD.Relations["Account"].DBColName} IS NULL\r\n" +
                $"    AND ({termAlias}.StartDate <= {{0}} OR {termAlias}.StartDate IS NULL) \r\n" +
                $"    AND ({termAlias}.DateEnd >= {{1}} OR {termAlias}.DateEnd IS NULL)\r\n" +
                $"    {(isInterco ? $"AND ({contactTermMD.Relations["Bank"].DBColName} IS NULL) AND ({contactTermMD.Relations["Company"].DBColName} IS NOT NULL )" : "")}";

            // Stays empty when the rates temp table is not created, because the query is then
            // skipped.
            IReadOnlyCollection<AuthorizationResult> result = new List<AuthorizationResult>();
            using (var trans = _ses.BeginTransaction())
            {
                try
                {
                    var tupleTableNameAndExec = GetCcyTempTableName(whereStmnt, range, contactTermMD, termAlias);

                    var ccyTableName = tupleTableNameAndExec.Item1;
                    // The summing queries inner join the temp table, so they run only when it was
                    // filled in this transaction.
                    if (tupleTableNameAndExec.Item2)
                    {
                        result = type == TreasuryReportViewType.Date
                        ? CreateQueryByDateForSelectedEntity(whereStmnt, termAlias, range, contactTermMD, ccyTableName)
                        : CreateQueryByEntityForSelectedEntity(whereStmnt, coreColumnName, termAlias, range.Start, contactTermMD, ccyTableName);
                    }
                    trans.Commit();

                    return result;
                }
                catch
                {
                    // Any failure in the temp table creation or the queries rolls back the
                    // transaction before the exception is rethrown.
                    trans?.Rollback();
                    throw;
                }
            }

        }

        /// <summary>
        /// Returns the fixed temp table name together with a flag that is true only when at least
        /// one currency was found and the table was created.
        /// </summary>
        private (string, bool) GetCcyTempTableName(string whereStmnt, DateRange range, EntityMapMetaData contactTermMd, string termAlias)
        {
            bool executeSQLStat = false;
            var currencesToGet = GetCurrencyForFromSqlRates(whereStmnt, range, contactTermMd, termAlias);

            if (currencesToGet.Count > 0)
            {
                executeSQLStat = true;
                // Fills the temp table with one rate row per distinct currency, taking each rate
                // from _rates.
                RatesTT.CrateRatesTempTable(currencesToGet, x => _rates.GetRate(x), "#ccyRatesForDITreasuries");
            }

            return ("#ccyRatesForDITreasuries", executeSQLStat);
        }

        /// <summary>
        /// Currencies that are null are skipped. Terms without a currency would drop out of the
        /// later inner join on the rates table anyway.
        /// </summary>
        private IReadOnlyCollection<Currency> GetCurrencyForFromSqlRates(string whereStmnt, DateRange range, EntityMapMetaData contactTermMd, string termAlias)
        {
            // Placeholder {0} takes the range end and {1} the range start, which gives terms that
            // overlap the range.
            var sql = "SELECT DISTINCT " + contactTermMd.Relations["AuthCurr"].DBColName + "\r\n" +
                        $@"FROM {contactTermMd.TableName} AS {termAlias}
{string.Format(Cult.Inv(), whereStmnt, SlidingDateCalculator.ConvertDateToSQLDateStr(range.End), SlidingDateCalculator.ConvertDateToSQLDateStr(range.Start))}";

            List<Currency> result = new List<Currency>();
            using (var reader = _ses.CreateCommand(sql).ExecuteReader())
            {
                while (reader.Read())
                {
                    if (reader.IsDBNull(0))
                        continue;
                    result.Add(new Currency
                    {
                        Id = reader.GetString(0),
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Passes the same date for both placeholders, so only terms active on that exact date are
        /// counted. Its caller passes range.Start, so the rest of the range is ignored. The rows
        /// are grouped by the code of the party joined on the core column, giving one row per
        /// company or bank.
        /// </summary>
        private IReadOnlyCollection<AuthorizationResult> CreateQueryByEntityForSelectedEntity(
            string whereStmnt,
            string coreColumnName,
            string contactTermAlias,
            DateTime date,
            EntityMapMetaData contactTermMd,
            string ccyTeTaName
        )
        {
            var dateString = SlidingDateCalculator.ConvertDateToSQLDateStr(date);
            var ptrTableMetaData = DiDataLoaderHelper.GetTableMetaData(typeof(PartyBase));
            const string ptrBAlias = "ptrB";

            // ISNULL turns an empty sum into 0. Each amount is the term's AuthorizationLimit
            // multiplied by the currency's average rate from the temp table.
            var sql = $@" SELECT ISNULL(SUM(AuthorizationLimit * [ccyT].[AVG]), 0), {ptrBAlias}.Code
FROM {contactTermMd.TableName} AS {contactTermAlias}
JOIN {ptrTableMetaData.TableName} AS {ptrBAlias} ON {ptrBAlias}.{ptrTableMetaData.PKName} = {contactTermAlias}.{coreColumnName}
JOIN {ccyTeTaName} AS [ccyT] ON {contactTermAlias}.{contactTermMd.Relations["AuthCurr"].DBColName}
    = [ccyT].{DiDataLoaderHelper.GetTableMetaData(typeof(Currency)).PKName}
{string.Format(Cult.Inv(), whereStmnt, dateString, dateString)}
GROUP BY {ptrBAlias}.Code";

            return ExecuteSqlForEntity(sql);
        }

        /// <summary>
        /// Builds an inline VALUES table with one row per day and sums the limits of the terms
        /// active on each day.
        /// </summary>
        private IReadOnlyCollection<AuthorizationResult> CreateQueryByDateForSelectedEntity(string whereStmnt, string contactTermAlias, DateRange range, EntityMapMetaData contactTermMd, string ccyTeTaName)
        {
            var bnr = PooledStringBuilder.Get(512).Append("VALUES ");
            // For a range from the 1st to the 3rd, this adds three rows, each ending with a comma
            // and a line break.
            for (DateTime date = range.Start; date <= range.End; date = date.AddDays(1))
            {
                bnr.Append('(').Append(SlidingDateCalculator.ConvertDateToSQLDateStr(date)).AppendLine("),");
            }
            // Drops the comma and line break after the last row. It assumes the three characters
            // that AppendLine writes with a \r\n line break.
            bnr.Remove(bnr.Length - 3, 3);

            // A correlated subquery fills both placeholders with the day column. Each day is
            // filtered on its own and gets a row, with 0 when no term applies. The account-based
            // date path instead skips such days.
            var sql =
$@"SELECT (SELECT ISNULL(SUM(AuthorizationLimit * [ccyT].[AVG]), 0)
           FROM {contactTermMd.TableName} AS {contactTermAlias}
JOIN {ccyTeTaName} AS [ccyT] ON {contactTermAlias}.{contactTermMd.Relations["AuthCurr"].DBColName}
    = [ccyT].{DiDataLoaderHelper.GetTableMetaData(typeof(Currency)).PKName}  
{string.Format(Cult.Inv(), whereStmnt, "_date._current", "_date._current")})
            AS AuthorizationLimit,
            _date._current
FROM ({PooledStringBuilder.GetStringAndRelease(bnr)}) AS _date (_current)";

            return ExecuteSqlForEntity(sql);
        }

        /// <summary>
        /// Reads rows of an amount and a label. The label is a date for the per-day query and a
        /// party code for the per-entity query.
        /// </summary>
        private IReadOnlyCollection<AuthorizationResult> ExecuteSqlForEntity(string sql)
        {
            var result = new List<AuthorizationResult>();
            using (IDataReader reader = _ses.CreateCommand(sql).ExecuteReader())
            {
                while (reader.Read())
                {
                    // A DateTime label becomes a short date string in the current culture, so it
                    // matches the labels produced in the account path. Any other label is read as
                    // a string.
                    result.Add(new AuthorizationResult
                    {
                        Authorization = reader.GetDecimal(0), // AuthLimit must be calculated on SQL level since it is subtotal
                        Code = reader.GetFieldType(1) == typeof(DateTime) ?
                            reader.GetDateTime(1).ToShortDateString() : reader.GetString(1)
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Maps the totalization to the term's relation column name and to a selector for that
        /// entity's id on an account. Company uses the account owner, and Bank uses the bank of the
        /// account's branch.
        /// </summary>
        private static (string, Func<Account2Cash, int>) GetCoreColumnNameAndFunc(TotalizationBy totalization, EntityMapMetaData contactTermMD)
        {
            string coreColumnName;
            Func<Account2Cash, int> func;
            switch (totalization)
            {
                case TotalizationBy.Company:
                    coreColumnName = "Company";
                    func = x => x.Master.AccOwner.Id;
                    break;
                case TotalizationBy.Bank:
                    coreColumnName = "Bank";
                    func = x => x.GetAccount().Branch.Bank.Id;
                    break;
                default:
                    // Any totalization other than Company or Bank throws.
                    throw new NoSessionException(nameof(TotalizationBy));
            }

            return (contactTermMD.Relations[coreColumnName].DBColName, func);
        }

        /// <summary>
        /// Loads every term that touches the accounts and overlaps the range, projected into plain
        /// AccDataStructure rows for in-memory matching.
        /// </summary>
        private static List<AccDataStructure> InitializeCollectionForAccs(IReadOnlyCollection<Account2Cash> cashAccs, bool isForInterco, DateRange range)
        {
            var cashAccsIds = cashAccs.Select(x => x.Id).ToList().AsReadOnly();
            // In interco mode no bank or branch ids are collected, because only account-level
            // terms and company terms without a bank apply there.
            var bnkIds = isForInterco ? Enumerable.Empty<int>() : cashAccs.Select(x => x.GetAccount().Branch.Bank.Id).Distinct().ToList().AsReadOnly();
            var brnchIds = isForInterco ? Enumerable.Empty<int>() : cashAccs.Select(x => x.GetAccount().Branch.Id).Distinct().ToList().AsReadOnly();
            var cmpIds = cashAccs.Select(x => x.Master.AccOwner.Id).Distinct().ToList().AsReadOnly();

            var queryable = IocContainer.Get<IRepository<BankContractTerm, long>>().Queryable;
            // Outside interco mode, a term is loaded when it points at any of the accounts,
            // owners, branches or banks.
            queryable = !isForInterco ? queryable.Where(x => cashAccsIds.Contains(x.Account.Id) || cmpIds.Contains(x.Company.Id) || brnchIds.Contains(x.BankBranch.Id) || bnkIds.Contains(x.Bank.Id))
                : queryable.Where(x => cashAccsIds.Contains(x.Account.Id) || (cmpIds.Contains(x.Company.Id) && x.Bank == null));

            // Keeps terms that overlap the range. A missing start or end date counts as open.
            queryable = queryable.Where(x => (x.StartDate <= range.End || x.StartDate == null) && (x.DateEnd >= range.Start || x.DateEnd == null));

            // Missing dates become DateTime.MinValue or DateTime.MaxValue, so open-ended terms
            // pass every per-day check later.
            return queryable.Select(x => new AccDataStructure
            {
                AccId = x.Account.Id,
                CmpId = x.Company.Id,
                BankId = x.Bank.Id,
                BrnchId = x.BankBranch.Id,
                StartDate = x.StartDate ?? DateTime.MinValue,
                EndDate = x.DateEnd ?? DateTime.MaxValue,
                Authorization = x.AuthorizationLimit,
                Currency = x.AuthCurr //could be null
            }).ToList();
        }

        /// <summary>
        /// Walks each day of the range. It narrows the terms to those active that day, computes
        /// per-account amounts and sums them into one row labelled with the short date.
        /// </summary>
        private IReadOnlyCollection<AuthorizationResult> GetOverdraftByAccsForDate(
            List<AccDataStructure> accsDataStructure,
            IReadOnlyCollection<Account2Cash> cashAccs,
            bool isForInterco,
            bool includeOnlyAccLevel,
            TreasuryReportViewType viewType,
            DateRange range)
        {
            var result = new List<AuthorizationResult>();

            var addedDate = range.Start;

            while (addedDate <= range.End)
            {
                ReadOnlyCollection<AccDataStructure> availableDates = accsDataStructure.Where(x => x.StartDate <= addedDate && x.EndDate >= addedDate).ToList().AsReadOnly();
                // Days with no active term produce no row at all.
                if (availableDates.Count != 0)
                {
                    var tempResult = GetOverdraftByAccsForEntity(availableDates, cashAccs, includeOnlyAccLevel, isForInterco, viewType);
                    result.Add(new AuthorizationResult
                    {
                        Code = addedDate.ToShortDateString(),
                        Authorization = tempResult.Sum(x => x.Authorization)
                    });
                }

                addedDate = addedDate.AddDays(1);
            }

            return result;
        }

        /// <summary>
        /// Splits the terms into those tied to an account and those that are not. The account-level
        /// terms are mapped first, and the others serve only as the fallback pool.
        /// </summary>
        private IReadOnlyCollection<AuthorizationResult> GetOverdraftByAccsForEntity(
            IList<AccDataStructure> accsDataStr,
            IReadOnlyCollection<Account2Cash> accs2Cash,
            bool includeOnlyAccLevel,
            bool isForInterco,
            TreasuryReportViewType viewType
        )
        {
            var accsDataStructure = accsDataStr.Where(x => x.AccId != null).ToList();

            var informativeDataStructuresAccIds = accsDataStructure.ConvertAll(x => x.AccId);
            var informativeAccs2Cash = accs2Cash.Where(x => informativeDataStructuresAccIds.Contains(x.Id)).ToList();
            // Despite its name, informativeDataStructures holds the terms without an account.
            // These are used only for fallback.
            var informativeDataStructures = accsDataStr.Except(accsDataStructure).ToList();

            var uninformativeAccs2Cash = accs2Cash.Where(x => !informativeDataStructuresAccIds.Contains(x.Id));

            var result = new List<AuthorizationResult>(accs2Cash.Count);
            // The Join yields one result per account and term pair. An account with two
            // account-level terms therefore gives two results.
            if (informativeAccs2Cash.Count != 0)
            {
                // Acc level
                var accountLevelResults =
                        informativeAccs2Cash.Join(accsDataStructure,
                            matched => matched.Id,
                            structure => structure.AccId,
                            (acc, structure) => MapFromAccDataStructure2AuthRes(structure, acc));

                result.AddRange(accountLevelResults);
            }

            // With this flag set, accounts that have no account-level term get no result.
            if (includeOnlyAccLevel)
                return result;

            if (!isForInterco)
            {
                #region Bank level

                // Bank level itteration - Acc to Bank fallback
                foreach (var account in uninformativeAccs2Cash)
                {
                    // Picks a term for the account through the company, then bank, then branch
                    // chain. It returns null when no level matched.
                    var structure = FilterRecursively(informativeDataStructures, account);
                    if (structure != null)
                    {
                        // In the Date view a matched term is removed from the pool, so it is not
                        // assigned to a second account on the same day.
                        if (viewType == TreasuryReportViewType.Date)
                            informativeDataStructures.Remove(structure);

                        result.Add(MapFromAccDataStructure2AuthRes(structure, account));
                    }
                }

                #endregion // Bank level
            }
            else
            {
                #region Cmp level
                // Cmp level itteration - Acc to Cmp fallback
                foreach (var account in uninformativeAccs2Cash)
                {
                    // The interco fallback takes the first company term that matches the account
                    // owner and has no bank.
                    var structure = informativeDataStructures.Find(
                        x => x.CmpId == account.Master.AccOwner.Id && x.BankId == null);

                    if (structure != null)
                    {
                        if (viewType == TreasuryReportViewType.Date)
                            informativeDataStructures.Remove(structure);

                        result.Add(MapFromAccDataStructure2AuthRes(structure, account));
                    }

                }
                #endregion // Cmp level
            }

            return result;
        }

        /// <summary>
        /// Labels the result with the account's master code and converts the limit by the average
        /// rate. A term with no currency keeps its amount, as with a rate of 1, so 1000 at Avg 1.2
        /// gives 1200.
        /// </summary>
        private AuthorizationResult MapFromAccDataStructure2AuthRes(AccDataStructure structure, Account2Cash account)
        {
            return new AuthorizationResult
            {
                Code = account.Master.Code,
                Authorization = structure.Authorization * (structure.Currency != null ? _rates.GetRate(structure.Currency).Avg : 1M)
            };
        }

        // filters by Cmp, then Bank, then Branch
        private static AccDataStructure FilterRecursively(IReadOnlyCollection<AccDataStructure> structures, Account2Cash account)
        {
            // The flag is true only after some level found a match. Narrowing happens only on a
            // match, so the set is then never empty and First() always has an element.
            var res = ExpressionLinkedList.Filter(structures, account, false);

            return res.Item2 ? res.Item1.First() : null;
        }

        /// <summary>
        /// The nullable ids let terms without an account, company, branch or bank take part in the
        /// predicates. A null never equals an entity id.
        /// </summary>
        class AccDataStructure
        {
            public long? AccId;
            public int? CmpId;
            public int? BrnchId;
            public int? BankId;
            public DateTime StartDate;
            public DateTime EndDate;
            public decimal Authorization;
            public Currency Currency;
        }

        /// <summary>
        /// One node of the fallback chain. It holds how to read an entity id from an account and
        /// how to compare that id with a term.
        /// </summary>
        class ExpressionListAccsStructure
        {
            public ExpressionListAccsStructure Next;
            public Func<Account2Cash, int> SelectEntity;
            public Func<AccDataStructure, int, bool> EqualsPredicate;
            public Func<AccDataStructure, int, bool> NotEqualsPredicate;

            /// <summary>
            /// If some terms match the account's id at this level, the set narrows to them and the
            /// flag is set. Otherwise it keeps the terms whose id differs, which, with lifted
            /// nullable comparison, is every term, so the set is unchanged. Then it hands over to
            /// the next node.
            /// </summary>
            public (IEnumerable<AccDataStructure>, bool) Filter(IReadOnlyCollection<AccDataStructure> structures, Account2Cash account, bool anyDataAvailable)
            {
                var entityId = SelectEntity(account);

                if (structures.Any(x => EqualsPredicate(x, entityId)))
                {
                    structures = structures.Where(x => EqualsPredicate(x, entityId)).ToList();
                    anyDataAvailable = true;
                }
                else
                    structures = structures.Where(x => NotEqualsPredicate(x, entityId)).ToList();

                // The last node has no Next, so it returns the state as it stands. Example: for
                // terms {company 5, no bank} and {no company, bank 7, branch 9}, an account with
                // owner 5, bank 7 and branch 9 narrows to the first term, and the later levels
                // find no match and keep it.
                return Next?.Filter(structures, account, anyDataAvailable) ?? (structures, anyDataAvailable);
            }
        }

        /// <summary>
        /// Built once and shared by all instances. The nodes hold only lambdas and no per-call
        /// state.
        /// </summary>
        private static readonly ExpressionListAccsStructure ExpressionLinkedList = BuildLinkedList();
        
        /// <summary>
        /// Links the nodes in the order company, then bank, then branch, and returns the company
        /// node as the head.
        /// </summary>
        private static ExpressionListAccsStructure BuildLinkedList()
        {
            var forth = new ExpressionListAccsStructure
            {
                SelectEntity = x => x.GetAccount().Branch.Id,
                EqualsPredicate = (x, y) => x.BrnchId == y,
                NotEqualsPredicate = (x, y) => x.BrnchId != y
            };
            var third = new ExpressionListAccsStructure
            {
                SelectEntity = x => x.GetAccount().Branch.Bank.Id,
                EqualsPredicate = (x, y) => x.BankId == y,
                NotEqualsPredicate = (x, y) => x.BankId != y,
                Next = forth
            };
            return new ExpressionListAccsStructure
            {
                SelectEntity = x => x.Master.AccOwner.Id,
                EqualsPredicate = (x, y) => x.CmpId == y,
                NotEqualsPredicate = (x, y) => x.CmpId != y,
                Next = third
            };
        }

        /// <summary>
        /// One output row. Code is a party code, an account code or a short date, depending on the
        /// path, and Authorization is the limit after rate conversion.
        /// </summary>
        internal class AuthorizationResult
        {
            public string Code;
            public decimal Authorization;
        }

        #endregion
    }
}
