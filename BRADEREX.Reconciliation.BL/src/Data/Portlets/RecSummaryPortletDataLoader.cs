/*
 * Builds the rows of a reconciliation summary portlet from reconciliation accounts chosen by
 * company and account filters, as of a report date. ReadData must run first, because it stores the
 * filter, report date, repositories, rate cache and culture in fields that every other method
 * reads. Bank and GL current and theoretical balances are fetched once in bulk. They are then laid
 * out either as company → currency → account → bank/GL rows or as company → bank/GL side →
 * currency → account rows. Depending on the options, the rows are then filled with individual
 * statement entries and their comments, or with debit and credit totals. Amounts pass through
 * ConvertAmount, which applies a cached per-currency rate only when Qp, Ccy and RefCcy are all
 * set. The company-level rows are then handed to a tree builder that applies the hide-entries,
 * subtotal and sort options.
 */
using AutoMapper;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.CurrencyRateBL;
using BRADEREX.Reconciliation.BL.Setup;
using Castle.Core.Internal;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    /// <summary>
    /// Stateful per call: fields are overwritten at the start of each ReadData, so one instance
    /// should not serve overlapping loads.
    /// </summary>
    public class RecSummaryPortletDataLoader : BasePortletDataLoader<RecSummaryPortletFilter, RecSummaryPortletDto, RecSummaryPortletStructure>
    {
        /// <summary>
        /// Assigned in ReadData rather than at construction, so this and _glRepo are null until
        /// ReadData has run.
        /// </summary>
        private IStatementRepository<BnkStatement, long> _bankRepo;
        private IStatementRepository<GlStatement, long> _glRepo;
        /// <summary>
        /// Source of synthetic row ids. It is seeded once per loader instance.
        /// </summary>
        private readonly Random _random = new Random();

        /// <summary>
        /// Both balance repositories are resolved from the container when the loader is
        /// constructed, unlike the statement repositories.
        /// </summary>
        private readonly IAccountBalanceRepository _recAccRepository = IocContainer.Get<IAccountBalanceRepository>();
        private readonly IAccountBalanceGlRepository _glAccRepository = IocContainer.Get<IAccountBalanceGlRepository>();
        /// <summary>
        /// Copied from the filter. When true, each statement shows only its most recently edited
        /// comment instead of all of them.
        /// </summary>
        private bool _onlyLastComment;

        //filter
        private RecSummaryPortletFilter _filter;
        /// <summary>
        /// Cut-off for every query: statements with a later transaction date are excluded, and
        /// reconciliation dates are compared against it.
        /// </summary>
        private DateTime _reportDate;
        /// <summary>
        /// True only when Qp, Ccy and RefCcy are all present on the filter. Otherwise ConvertAmount
        /// leaves amounts at rate 1.
        /// </summary>
        private bool _convertBalance;
        private ICurrencyRateBL _ccyrateProvider;
        /// <summary>
        /// Rate cache keyed by currency id. It stores whatever the provider returned, so each
        /// currency is requested at most once per ReadData call.
        /// </summary>
        private Dictionary<string, CurrencyRate> _rates;
        /// <summary>
        /// Date/number culture of the current user, used only to format comment dates.
        /// </summary>
        private CultureInfo _userCultureInfo;

        public RecSummaryPortletDataLoader(ISessionHelper ses)
            : base(ses)
        {

        }

        /// <summary>
        /// Entry point. It initialises all per-load state, selects accounts, builds the flat row
        /// set and turns it into the portlet tree. The returned count is the number of rows the
        /// tree builder produced.
        /// </summary>
        protected override IReadOnlyCollection<RecSummaryPortletDto> ReadData(RecSummaryPortletFilter filter,
            RecSummaryPortletStructure structure, IReadOnlyCollection<Expression<Func<RecSummaryPortletDto, object>>> requiredFields,
            int page, int pageSize, out long count)
        {
            _filter = filter;
            // Turns the raw ReportDate filter value into a DateTime that later queries compare
            // transaction and reconciliation dates against.
            _reportDate = (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(_filter.ReportDate, null);
            // Example: with Qp and Ccy set but RefCcy null, this is false, and all amounts are
            // shown in their own currencies.
            _convertBalance = _filter.Qp != null && _filter.Ccy != null && _filter.RefCcy != null;
            _ccyrateProvider = IocContainer.Get<ICurrencyRateBL>();
            // A fresh cache per call keeps rates from one report date or target currency from
            // leaking into another load.
            _rates = new Dictionary<string, CurrencyRate>();
            _bankRepo = IocContainer.Get<IStatementRepository<BnkStatement, long>>();
            _glRepo = IocContainer.Get<IStatementRepository<GlStatement, long>>();
            _userCultureInfo = UserCultureLocalizationHelper.GetDateNumberCulture();
            _onlyLastComment = _filter.OnlyLastComment;

            // An empty selection returns at once with count 0. No balance or statement query runs
            // on an empty id set.
            var accs = FilterAccs();
            if (accs.Count == 0){
                count = 0;
                return Enumerable.Empty<RecSummaryPortletDto>().ToArray();
            }
            var result = GetDataForRecAndGLAccs(accs);

            // Receives only the company rows. The deeper rows were created with these as ancestors
            // through the parent argument of their constructors.
            var resultVo = new RecSummaryPortletValueObjectTreeBuilde().BuildTree(
                result, _filter.Ccy, _convertBalance, _filter.HideEntries, _filter.SubtotalBy, _filter.SortBy.ToList());

            count = resultVo.Count;
            return resultVo;
        }

        /// <summary>
        /// NextDouble is in [0, 1), so the id lies in 0 to int.MaxValue − 1. These ids only
        /// identify display rows; database ids travel in RealId.
        /// </summary>
        private long GetRandomId()
        {
            return (long)(_random.NextDouble() * (int.MaxValue));
        }

        /// <summary>группируем по компании и для каждой компании вытаскиваем
        /// все ручкеи и все балансы по выбранному статусу</summary>
        private List<RecSummaryPortletValueObject> GetDataForRecAndGLAccs(List<Account2Rec> accs){
            // Groups by owner company id, so each group becomes one top-level company row.
            var accsGroupedByCmp = accs.GroupBy(x => x.Master.AccOwner.Id).ToList();
            // Both balance sets are loaded once for all accounts. The layout methods then look up
            // each account in them with First.
            var theoreticalBalanceResults = GetTheoreticalBalanceResults(accs, _filter.Status);
            var balanceResults = GetBalanceResults(accs);
            List<RecSummaryPortletValueObject> recAccs;//like accs(rec)
            List<RecSummaryPortletValueObject> glAccs;//like glAccs
            List<RecSummaryPortletValueObject> data;//like company

            // Both layout methods return the same three lists: bank-side rows carrying
            // reconciliation account ids, GL account rows carrying GL account ids, and company
            // rows.
            if (_filter.ReportBy == RecSummaryPortletReportBy.Account)
            {
                (recAccs, glAccs, data) = GroupedByAccount(accsGroupedByCmp, theoreticalBalanceResults, balanceResults);
            }
            else
            {
                (recAccs, glAccs, data) = GroupedByCompany(accsGroupedByCmp, theoreticalBalanceResults, balanceResults);
            }

            // With entries shown, statement rows are attached under the account rows. With entries
            // hidden and conversion on, debit/credit totals go on the account rows instead. With
            // entries hidden and no conversion, neither is added.
            if (!_filter.HideEntries){
                FillAccountsWithBnkEntities(recAccs);
                FillGLAccountsWithGLEntities(glAccs);
            }else if (_convertBalance){
                FillDebitCreditBalanceForAccs(recAccs, glAccs);
            }

            return data;
        }

        /// <summary>
        /// Puts converted debit and credit totals for the selected status directly on the bank-side
        /// and GL account rows, using one grouped query per side.
        /// </summary>
        private void FillDebitCreditBalanceForAccs(List<RecSummaryPortletValueObject> recAccs, List<RecSummaryPortletValueObject> glAccs){

            // RealId.Value is non-null here because every row in both lists was created with a
            // database account id.
            var creditDebitBalancesForRecAccs = GetDebitAndCreditBalances4Bnk(recAccs.Select(x => x.RealId.Value), _filter.Status);
            var creditDebitBalancesForGlAccs = GetDebitAndCreditBalances4Gl(glAccs.Select(x => x.RealId.Value), _filter.Status);
            foreach (var recAcc in recAccs){
                // FirstOrDefault on a value-tuple list yields (0, 0, 0) when an account had no
                // qualifying statements. The following check recognises that case and leaves the
                // row's amounts unset.
                var creditDebitBalance = creditDebitBalancesForRecAccs.FirstOrDefault(x => x.AccId == recAcc.RealId);
                if (creditDebitBalance.AccId == 0 && creditDebitBalance.Debit == 0 && creditDebitBalance.Credit == 0)
                    continue;
                recAcc.CreditAmount = creditDebitBalance.Credit;
                recAcc.DebitAmount = creditDebitBalance.Debit;
            }
            foreach (var glAcc in glAccs){
                var creditDebitBalance = creditDebitBalancesForGlAccs.FirstOrDefault(x => x.AccId == glAcc.RealId);
                if (creditDebitBalance.AccId == 0 && creditDebitBalance.Debit == 0 && creditDebitBalance.Credit == 0)
                    continue;
                glAcc.CreditAmount = creditDebitBalance.Credit;
                glAcc.DebitAmount = creditDebitBalance.Debit;
            }
        }

        /// <summary>
        /// Account layout: company → currency → account → a bank-data row with the reconciliation
        /// account id, plus a GL-data row holding one child per linked GL account.
        /// </summary>
        private (List<RecSummaryPortletValueObject> recAccs, List<RecSummaryPortletValueObject> glAccs, List<RecSummaryPortletValueObject> data)
            GroupedByAccount(List<IGrouping<int, Account2Rec>> accsGroupedByCmp, IReadOnlyCollection<TheoreticalBalanceResult> thBalanceResults
                , IDictionary<BalanceResultType, IReadOnlyCollection<BalanceResult>> balanceResults){
            if(accsGroupedByCmp == null)
                throw new ArgumentNullException(nameof(accsGroupedByCmp));
            var accsList = new List<RecSummaryPortletValueObject>();
            var glList = new List<RecSummaryPortletValueObject>();
            var dataList = new List<RecSummaryPortletValueObject>();
            // The indexer would throw KeyNotFoundException for a missing key. GetBalanceResults
            // adds both keys on every call.
            var balanceResult = balanceResults[BalanceResultType.GlAccountBalances];
            var balanceResultBnk = balanceResults[BalanceResultType.AccountBalances];

            foreach (var item in accsGroupedByCmp){
                // A GroupBy group is never empty, so First is safe. The caption is the owner code
                // of the group's first account.
                var company = new RecSummaryPortletValueObject(
                    GetRandomId(), item.First().Master.AccOwner.Code, null, null, RecSummaryPortetRowType.Aggregation);
                dataList.Add(company);
                // Accounts of one company are split by their Currency object. The currency row is
                // captioned with the currency id.
                foreach (var currency in item.GroupBy(x => x.Master.Currency)){
                    var currencyRow = new RecSummaryPortletValueObject(
                        GetRandomId(), currency.Key.Id, company, null, RecSummaryPortetRowType.Aggregation);
                    foreach (var acc in currency){
                        var accRow = new RecSummaryPortletValueObject(
                            GetRandomId(), acc.Master.Code, currencyRow, null, RecSummaryPortetRowType.Aggregation){
                            Currency = acc.Master.Currency
                        };
                        // First throws InvalidOperationException if the theoretical balance
                        // results have no entry for this account.
                        var accbalance = thBalanceResults.First(x => x.AccId == acc.Id);
                        var bnkRow = new RecSummaryPortletValueObject(
                            GetRandomId(), SR.BankData, accRow, acc.Id, RecSummaryPortetRowType.Default){
                            TheoreticalBalance = ConvertAmount(accbalance.BankBalance * -1, accRow.Currency),
                            Currency = acc.Master.Currency,
                        };
                        // Only this bank-data row enters the bank list, so bank statements and
                        // bank debit/credit totals attach under it.
                        accsList.Add(bnkRow);
                        var bnkBalance = balanceResultBnk.First(x => x.AccId == acc.Id);
                        bnkRow.BalanceAmount = ConvertAmount(bnkBalance.CurrentBalance * -1, bnkRow.Currency);
                        // The GL-data row has no RealId and is not listed. Its theoretical GL
                        // balance is converted with the reconciliation account's currency.
                        var glRow = new RecSummaryPortletValueObject(
                            GetRandomId(), SR.GLData, accRow, null, RecSummaryPortetRowType.Default){
                            TheoreticalBalance = ConvertAmount(accbalance.GLBalance * -1, accRow.Currency)
                        };
                        // Each linked GL account gets its own row. A GL account linked to two
                        // reconciliation accounts therefore appears twice in glList.
                        foreach (var glAcc in acc.GlAccounts){
                            var glAccRow = new RecSummaryPortletValueObject(
                                GetRandomId(), glAcc.Master.Code, glRow, glAcc.Id, RecSummaryPortetRowType.Default){
                                Currency = glAcc.Master.Currency,
                            };
                            glList.Add(glAccRow);
                            // Throws if the GL balance result lacks this GL account.
                            // GetBalanceResults requests balances for every distinct linked GL
                            // account.
                            var glBalance = balanceResult.First(x => x.AccId == glAcc.Id);
                            glAccRow.BalanceAmount = ConvertAmount(glBalance.CurrentBalance * -1, glAccRow.Currency);
                        }
                    }
                }
            }
            return (accsList, glList, dataList);
        }
        /// <summary>
        /// Company layout: company → bank-data and GL-data rows → one currency row on each side →
        /// account rows. The GL side holds, per account, a row with the GL theoretical balance
        /// whose children are the linked GL accounts.
        /// </summary>
        private (List<RecSummaryPortletValueObject> recAccs, List<RecSummaryPortletValueObject> glAccs, List<RecSummaryPortletValueObject> data)
            GroupedByCompany(List<IGrouping<int, Account2Rec>> accsGroupedByCmp, IReadOnlyCollection<TheoreticalBalanceResult> thbalanceResults
                            ,IDictionary<BalanceResultType, IReadOnlyCollection<BalanceResult>> balanceResults){
            if (accsGroupedByCmp == null)
                throw new ArgumentNullException(nameof(accsGroupedByCmp));
            var accsList = new List<RecSummaryPortletValueObject>();
            var glList = new List<RecSummaryPortletValueObject>();
            var dataList = new List<RecSummaryPortletValueObject>();
            var balanceResult = balanceResults[BalanceResultType.GlAccountBalances];
            var balanceResultBnk = balanceResults[BalanceResultType.AccountBalances];

            foreach (var item in accsGroupedByCmp){
                var company = new RecSummaryPortletValueObject(GetRandomId(), item.First().Master.AccOwner.Code, null, null, RecSummaryPortetRowType.Aggregation);
                dataList.Add(company);
                var bnkRow = new RecSummaryPortletValueObject(
                    GetRandomId(), SR.BankData, company, item.Key, RecSummaryPortetRowType.Default);
                var glRow = new RecSummaryPortletValueObject(
                    GetRandomId(), SR.GLData, company, null, RecSummaryPortetRowType.Default);

                foreach (var currency in item.GroupBy(x => x.Master.Currency)){
                    // Each currency gets a pair of rows, one under the bank side and one under the
                    // GL side. Accounts of that currency hang under both.
                    var currencyRowbnk = new RecSummaryPortletValueObject(GetRandomId(), currency.Key.Id, bnkRow, null, RecSummaryPortetRowType.Default);
                    var currencyRowgl = new RecSummaryPortletValueObject(GetRandomId(), currency.Key.Id, glRow, null,
                        RecSummaryPortetRowType.Default);
                    foreach (var acc in currency){
                        // The bank-side account row carries the reconciliation account id and is
                        // the row that statements and totals attach to.
                        var accRow = new RecSummaryPortletValueObject(
                            GetRandomId(), acc.Master.Code, currencyRowbnk, acc.Id, RecSummaryPortetRowType.Default){
                            Currency = acc.Master.Currency
                        };
                        // Same negation as in the account layout: the theoretical bank balance and
                        // current bank balance are both multiplied by −1 before conversion.
                        var accbalance = thbalanceResults.First(x => x.AccId == acc.Id);
                        accRow.TheoreticalBalance = ConvertAmount(accbalance.BankBalance * -1, accRow.Currency);
                        accsList.Add(accRow);
                        var accbalanceOfBank = balanceResultBnk.First(x => x.AccId == acc.Id);
                        accRow.BalanceAmount = ConvertAmount(accbalanceOfBank.CurrentBalance * -1, accRow.Currency);
                        // The GL-side counterpart is captioned with the reconciliation account
                        // code and has no RealId. It only groups the GL account rows below it.
                        var glAccRow = new RecSummaryPortletValueObject(
                            GetRandomId(), acc.Master.Code, currencyRowgl, null, RecSummaryPortetRowType.Default){
                            TheoreticalBalance = ConvertAmount(accbalance.GLBalance * -1, accRow.Currency),
                        };
                        foreach (var glAcc in acc.GlAccounts)
                        {
                            var accRowGl = new RecSummaryPortletValueObject(
                                GetRandomId(), glAcc.Master.Code, glAccRow, glAcc.Id, RecSummaryPortetRowType.Default){
                                    Currency = glAcc.Master.Currency,
                                };
                            glList.Add(accRowGl);
                            // First throws InvalidOperationException if the GL balance results
                            // lack this GL account.
                            var accbalanceOfGl = balanceResult.First(x => x.AccId == glAcc.Id);
                            accRowGl.BalanceAmount = ConvertAmount(accbalanceOfGl.CurrentBalance * -1, accRowGl.Currency);
                        }
                    }
                }
            }

            return (accsList, glList, dataList);
        }

        /// <summary>
        /// Resolves the selected accounts. With no companies chosen, the chosen accounts are used
        /// as they are. With no accounts chosen, every account owned by the chosen companies is
        /// used. With both, the chosen accounts are narrowed to those companies. With neither, the
        /// list is empty.
        /// </summary>
        private List<Account2Rec> FilterAccs(){

            // Computed before the branches, so the account-only case builds this array without
            // using it.
            var cmpIds = _filter.Companies.Select(x => x.Id).Distinct().ToArray();
            if (_filter.Companies.Count == 0)
                return _filter.Accounts.Distinct().ToList();
            if (_filter.Accounts.Count == 0)
                return IocContainer.Get<IRepository<Account2Rec, long>>().Queryable
                    .Where(x => cmpIds.Contains(x.Master.AccOwner.Id)).Distinct().ToList();
            return _filter.Accounts.Where(x => cmpIds.Contains(x.Master.AccOwner.Id)).Distinct().ToList();
        }

        /// <summary>
        /// Заполняем рек акки статементами выписок
        /// </summary>
        private void FillAccountsWithBnkEntities(IList<RecSummaryPortletValueObject> bnkAccs)
        {
            // Every bank-side row carries a reconciliation account id, so Value does not throw.
            var accIds = bnkAccs.Select(x => x.RealId.Value).ToArray();

            // Distinct ids avoid repeating the same account in the query's id list.
            var statementsGroupedByAcc = GetBnkStatementList(accIds.Distinct(), _filter.Status);

            // Comments for all loaded statements are fetched in one call, keyed by the statement
            // id as an invariant string.
            var commentsOfEntities = CommentsHelper.GetCommentsForEntities(typeof(BnkStatement),
                statementsGroupedByAcc.SelectMany(x => x.Value).Select(x => x.Id.ToStringInvariant()));

            foreach (var beGroupedByAcc in statementsGroupedByAcc){
                // Group keys come from the ids taken from these rows, so a matching row is found
                // for each group.
                var rowAcc = bnkAccs.First(x => x.RealId == beGroupedByAcc.Key);
                foreach (var statement in beGroupedByAcc.Value){
                    // Canceled statements are marked the same way as reconciled ones.
                    var isReconciliatedInDate = statement.RecState == ReconciledEntityState.Reconciled ||
                                                statement.RecState == ReconciledEntityState.Canceled;
                    // When a statement has no comments, comments stays null and GetCommentsStrBase
                    // returns an empty string.
                    commentsOfEntities.TryGetValue(statement.Id.ToStringInvariant(), out var comments);

                    // Each statement becomes an entry row under its account row and inherits the
                    // account row's currency for conversion.
                    var statementvo = new RecSummaryPortletValueObject(GetRandomId(), statement.StatementTp.Code, rowAcc, null
                        , RecSummaryPortetRowType.EntryRow){
                        Currency = rowAcc.Currency,
                        TrxDate = ParseDateToString(statement.TrnDate),
                        IsReconcilied = isReconciliatedInDate ? SR.IsReconcilied : null,
                        Cheque = statement.ChequeNB,
                        ValDate = ParseDateToString(statement.ValueDate),
                        TypeCode = statement.StatementTp.Code,
                        Description = statement.Description,
                        Comments = GetCommentsStrBase(comments != null ? comments.ToList<CommentBase>() : null)
                    };
                    if (isReconciliatedInDate){
                        // Takes the reconciliation date of the first linked result. The Results
                        // collection was eagerly fetched by the statement query.
                        statementvo.ReconciliationDate = statement.Results.First().Result.ReconciliationDate;
                    }
                    // Both branches end as Amount × rate. The credit path negates twice: 50 at
                    // rate 2 gives −1 × (−50 × 2) = 100. Only the target field differs.
                    if (statement.IsDebit){
                        statementvo.DebitAmount = ConvertAmount(statement.Amount, statementvo.Currency, true);
                    }else{
                        statementvo.CreditAmount = ConvertAmount(statement.Amount, statementvo.Currency, false);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the comment text for one statement from a pooled builder. A null or empty list
        /// gives an empty string.
        /// </summary>
        private string GetCommentsStrBase(IList<CommentBase> comments){
            if (comments == null || comments.Count == 0)
                return string.Empty;
            Lazy<StringBuilder> sb = PooledStringBuilder.GetLazy(512);
            // Only the comment with the latest LastEditDateTime is written. FirstOrDefault on a
            // non-empty list always returns one.
            if (_onlyLastComment)
                ConcatCommentStr(comments.OrderByDescending(x => x.LastEditDateTime).FirstOrDefault(), true, sb);
            else
            {
                // All comments are written in list order.
                for (var i = 0; i < comments.Count; i++)
                    ConcatCommentStr(comments[i], comments.Count - 1 == i, sb);
            }

            return PooledStringBuilder.GetStringAndRelease(sb);
        }

        /// <summary>
        /// Appends one comment as "code date: content; ". Example: creator code AB, content
        /// "checked" gives "AB &lt;short date&gt;: checked; ". The trailing separator is written
        /// for the last comment as well.
        /// </summary>
        private void ConcatCommentStr(CommentBase comment, bool isLast, Lazy<StringBuilder> sb){
            // Comments without content are skipped before sb.Value is read, so the lazy builder is
            // only created once a real comment is written.
            if (comment == null || string.IsNullOrEmpty(comment.Content))
                return;
            var s = sb.Value;
            s.Append(comment.CreatedBy.Code);
            s.Append(' ');
            // The edit date is formatted with the user's short date pattern and culture, not the
            // fixed format used for transaction dates.
            s.Append(comment.LastEditDateTime.ToString(
                _userCultureInfo.DateTimeFormat.ShortDatePattern, _userCultureInfo));
            s.Append(": ");
            s.Append(comment.Content);
            s.Append("; ");
        }

        /// <summary>
        /// Заполняем номера счетов ГЛ счетами - статментами ГЛ
        /// </summary>
        private void FillGLAccountsWithGLEntities(List<RecSummaryPortletValueObject> glAccs){
            // GL rows always carry a GL account id. Unlike the bank path, these ids are not
            // de-duplicated before the query.
            var accIds = glAccs.Select(x => x.RealId.Value).ToArray();

            var statementsGroupedByAcc = GetGlStatementList(accIds, _filter.Status);

            var commentsOfEntities = CommentsHelper.GetCommentsForEntities(typeof(GlStatement),
                statementsGroupedByAcc.SelectMany(x => x.Value).Select(x => x.Id.ToStringInvariant()));

            foreach (var glGroupedByAcc in statementsGroupedByAcc){
                // When the same GL account appears in several rows, First picks the earliest one,
                // so its statements appear only under that row.
                var rowAcc = glAccs.First(x => x.RealId == glGroupedByAcc.Key);
                foreach (var statement in glGroupedByAcc.Value){
                    var isReconciliatedInDate = statement.RecState == ReconciledEntityState.Reconciled ||
                                                statement.RecState == ReconciledEntityState.Canceled;
                    commentsOfEntities.TryGetValue(statement.Id.ToStringInvariant(), out var comments);

                    var statementvo = new RecSummaryPortletValueObject(GetRandomId(), statement.GlTp.Code, rowAcc, null
                        , RecSummaryPortetRowType.EntryRow){
                        Currency = rowAcc.Currency,
                        TrxDate = ParseDateToString(statement.TrnDate),
                        IsReconcilied = isReconciliatedInDate ? SR.IsReconcilied : null,
                        Cheque = statement.ChequeNB,
                        ValDate = ParseDateToString(statement.ValueDate),
                        TypeCode = statement.GlTp.Code,
                        Description = statement.Description,
                        Comments = GetCommentsStrBase(comments != null ? comments.ToList<CommentBase>() : null)
                    };
                    if (isReconciliatedInDate){
                        statementvo.ReconciliationDate = statement.Results.First().Result.ReconciliationDate;
                    }
                    // Same sign handling as the bank path: both branches yield Amount × rate,
                    // written to either the credit or the debit field.
                    if (!statement.IsDebit){
                        statementvo.CreditAmount = ConvertAmount(statement.Amount, statementvo.Currency, false);
                    }
                    else{
                        statementvo.DebitAmount = ConvertAmount(statement.Amount, statementvo.Currency, true);
                    }
                }
            }
        }

        /// <summary>
        /// Converts a UTC timestamp to the user's time and formats it with the application date
        /// format under the invariant culture.
        /// </summary>
        private static string ParseDateToString(DateTime date){
            return date.FromUTCToUserDateTime().ToString(BaseLocalizationHelper.CSharpDateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Возвращает списки выписок банка, сгруппированных по счету сверки
        /// </summary>
        /// <param name="acc2recIds">Id счетов сверки</param>
        /// <param name="subtotalBy">Статус по которому фильтровать</param>
        public IDictionary<long, List<BnkStatement>> GetBnkStatementList(IEnumerable<long> acc2recIds, RecSummaryPortletStatus subtotalBy){
            // Reconciled mode keeps statements dated on or before the report date whose results
            // are all reconciliations dated on or before it. The Count > 0 test is needed because
            // All is true on an empty collection.
            if (subtotalBy == RecSummaryPortletStatus.Reconciled){
                // AsEnumerable ends the database part. Grouping by account and building the
                // dictionary happen in memory on the date-ordered list.
                return _bankRepo.Queryable
                    .Where(
                        st => acc2recIds.Contains(st.Account.Id)
                              && st.TrnDate.CompareTo(_reportDate) <= 0
                              && st.Results.Count > 0
                              && st.Results.All(res =>
                                  (res.Result.ResTp == RcnType.Reconciliation || res.Result.ResTp == RcnType.Reconciliation)
                                  && res.Result.ReconciliationDate.CompareTo(_reportDate) <= 0))
                    .FetchMany(
                        stm => stm.Results)
                    .Fetch(stmt => stmt.StatementTp)
                    .OrderBy(stmt => stmt.TrnDate)
                    .AsEnumerable()
                    .GroupBy(st => st.Account.Id)
                    .ToDictionary(gr => gr.Key, gr => gr.ToList());
            }

            // Any other status keeps statements on or before the report date whose results are all
            // proposals, or reconciliations dated after the report date. Since && binds tighter
            // than ||, the date test applies only to the reconciliation case. Statements with no
            // results pass.
            return _bankRepo.Queryable
                .Where(
                    st => acc2recIds.Contains(st.Account.Id)
                          && st.TrnDate.CompareTo(_reportDate) <= 0
                          && st.Results.All(res =>
                              res.Result.ResTp == RcnType.ReconProposition
                              || res.Result.ResTp == RcnType.ReconProposition
                              || (res.Result.ResTp == RcnType.Reconciliation || res.Result.ResTp == RcnType.Reconciliation)
                              && res.Result.ReconciliationDate.CompareTo(_reportDate) > 0))
                .FetchMany(stm => stm.Results)
                .Fetch(stmt => stmt.StatementTp)
                .OrderBy(stmt => stmt.TrnDate)
                .AsEnumerable()
                .GroupBy(st => st.Account.Id)
                .ToDictionary(gr => gr.Key, gr => gr.ToList());
        }

        /// <summary>
        /// Возвращает суммы по дебету и кредиту выписок банка, сгруппированные по счету сверки
        /// </summary>
        /// <param name="acc2recIds">Id счетов сверки</param>
        /// <param name="subtotalBy">Статус по которому фильтровать</param>
        public IList<(long AccId, decimal Debit, decimal Credit)> GetDebitAndCreditBalances4Bnk(IEnumerable<long> acc2recIds, RecSummaryPortletStatus subtotalBy)
        {
            // Same filter as the reconciled statement list. Debit and credit sums are computed in
            // memory after AsEnumerable, because ConvertAmount is a local method.
            if (subtotalBy == RecSummaryPortletStatus.Reconciled)
            {
                return _bankRepo.Queryable
                    .Where(
                        st =>
                            acc2recIds.Contains(st.Account.Id)
                            && st.TrnDate.CompareTo(_reportDate) <= 0
                            && st.Results.Count > 0
                            && st.Results.All(res =>
                            (res.Result.ResTp == RcnType.Reconciliation || res.Result.ResTp == RcnType.Reconciliation)
                            && res.Result.ReconciliationDate.CompareTo(_reportDate) <= 0)).AsEnumerable()
                    .GroupBy(st => st.Account.Id)
                    .Select(x => (x.Key,
                    x.Where(y => y.IsDebit == true).Sum(y => ConvertAmount(y.Amount, y.TrnCurrency)),
                    x.Where(y => y.IsDebit == false).Sum(y => ConvertAmount(y.Amount, y.TrnCurrency)))).ToList();
            }

            // Same unreconciled filter as GetBnkStatementList, including statements that have no
            // results at all.
            return _bankRepo.Queryable
                .Where(
                    st => acc2recIds.Contains(st.Account.Id)
                          && st.TrnDate.CompareTo(_reportDate) <= 0
                          && st.Results.All(res =>
                          res.Result.ResTp == RcnType.ReconProposition
                          || res.Result.ResTp == RcnType.ReconProposition
                          || (res.Result.ResTp == RcnType.Reconciliation || res.Result.ResTp == RcnType.Reconciliation)
                          && res.Result.ReconciliationDate.CompareTo(_reportDate) > 0)).AsEnumerable()
                .GroupBy(st => st.Account.Id)
                .Select(x => (x.Key,
                x.Where(y => y.IsDebit == true).Sum(y => ConvertAmount(y.Amount, y.TrnCurrency)),
                x.Where(y => y.IsDebit == false).Sum(y => ConvertAmount(y.Amount, y.TrnCurrency)))).ToList();
        }

        /// <summary>
        /// Возвращает суммы по дебету и кредиту выписок ГЛ, сгруппированные по счету ГЛ
        /// </summary>
        /// <param name="glAccIds">Id счетов ГЛ</param>
        /// <param name="subtotalBy">Статус по которому фильтровать</param>
        public IList<(long AccId, decimal Debit, decimal Credit)> GetDebitAndCreditBalances4Gl(IEnumerable<long> glAccIds, RecSummaryPortletStatus subtotalBy)
        {
            // GL counterpart of the bank totals. It uses the same reconciled filter against the GL
            // statement repository, keyed by GL account id.
            if (subtotalBy == RecSummaryPortletStatus.Reconciled)
            {
                return _glRepo.Queryable
                    .Where(
                        st =>
                            glAccIds.Contains(st.Account.Id)
                            && st.TrnDate.CompareTo(_reportDate) <= 0
                            && st.Results.Count > 0
                            && st.Results.All(res =>
                            (res.Result.ResTp == RcnType.Reconciliation || res.Result.ResTp == RcnType.Reconciliation)
                            && res.Result.ReconciliationDate.CompareTo(_reportDate) <= 0)).AsEnumerable()
                    .GroupBy(st => st.Account.Id)
                    .Select(x => (x.Key,
                    x.Where(y => y.IsDebit == true).Sum(y => ConvertAmount(y.Amount, y.TrnCurrency)),
                    x.Where(y => y.IsDebit == false).Sum(y => ConvertAmount(y.Amount, y.TrnCurrency)))).ToList();
            }

            // Unreconciled GL totals. Proposals, or reconciliations after the report date,
            // qualify, and so do statements with no results.
            return _glRepo.Queryable
                .Where(
                    st => glAccIds.Contains(st.Account.Id)
                          && st.TrnDate.CompareTo(_reportDate) <= 0
                          && st.Results.All(res =>
                          res.Result.ResTp == RcnType.ReconProposition
                          || res.Result.ResTp == RcnType.ReconProposition
                          || (res.Result.ResTp == RcnType.Reconciliation || res.Result.ResTp == RcnType.Reconciliation)
                          && res.Result.ReconciliationDate.CompareTo(_reportDate) > 0)).AsEnumerable()
                .GroupBy(st => st.Account.Id)
                .Select(x => (x.Key,
                x.Where(y => y.IsDebit == true).Sum(y => ConvertAmount(y.Amount, y.TrnCurrency)),
                x.Where(y => y.IsDebit == false).Sum(y => ConvertAmount(y.Amount, y.TrnCurrency)))).ToList();
        }

        /// <summary>
        /// Возвращает списки выписок ГЛ, сгруппированных по счету сверки
        /// </summary>
        /// <param name="glAccIds">Id счетов ГЛ</param>
        /// <param name="subtotalBy">Статус по которому фильтровать</param>
        public IDictionary<long, List<GlStatement>> GetGlStatementList(IEnumerable<long> glAccIds, RecSummaryPortletStatus subtotalBy)
        {
            // GL statement list for reconciled mode. Results and the GL type are fetched eagerly
            // because the fill method reads both for every statement.
            if (subtotalBy == RecSummaryPortletStatus.Reconciled)
            {
                return _glRepo.Queryable
                    .Where(
                        st => glAccIds.Contains(st.Account.Id)
                              && st.TrnDate.CompareTo(_reportDate) <= 0
                              && st.Results.Count > 0
                              && st.Results.All(res =>
                                  (res.Result.ResTp == RcnType.Reconciliation || res.Result.ResTp == RcnType.Reconciliation)
                                  && res.Result.ReconciliationDate.CompareTo(_reportDate) <= 0))
                    .FetchMany(
                        stm => stm.Results)
                    .Fetch(stmt => stmt.GlTp)
                    .OrderBy(stmt => stmt.TrnDate)
                    .AsEnumerable()
                    .GroupBy(st => st.Account.Id)
                    .ToDictionary(gr => gr.Key, gr => gr.ToList());
            }

            // Unreconciled GL statement list. Its filter matches the bank version, and entries are
            // ordered by transaction date within each account.
            return _glRepo.Queryable
                .Where(
                    st => glAccIds.Contains(st.Account.Id)
                          && st.TrnDate.CompareTo(_reportDate) <= 0
                          && st.Results.All(res =>
                              res.Result.ResTp == RcnType.ReconProposition
                              || res.Result.ResTp == RcnType.ReconProposition
                              || (res.Result.ResTp == RcnType.Reconciliation || res.Result.ResTp == RcnType.Reconciliation)
                              && res.Result.ReconciliationDate.CompareTo(_reportDate) > 0))
                .FetchMany(stm => stm.Results)
                .Fetch(stmt => stmt.GlTp)
                .OrderBy(stmt => stmt.TrnDate)
                .AsEnumerable()
                .GroupBy(st => st.Account.Id)
                .ToDictionary(gr => gr.Key, gr => gr.ToList());
        }

        /// <summary>
        /// Always returns both keys. The account layouts index AccountBalances and
        /// GlAccountBalances directly.
        /// </summary>
        public IDictionary<BalanceResultType, IReadOnlyCollection<BalanceResult>> GetBalanceResults(
            IReadOnlyCollection<Account2Rec> account2Recs){
            Dictionary<BalanceResultType, IReadOnlyCollection<BalanceResult>> balanceResultList =
                new Dictionary<BalanceResultType, IReadOnlyCollection<BalanceResult>>();
            // Left as a lazy sequence and enumerated by the repository call that receives it.
            var accIds = account2Recs.Select(t => t.Id);
            // Distinct GL account ids across all selected accounts. When there are none, an empty
            // list is stored instead of querying the GL repository.
            var glAccIds = account2Recs.SelectMany(t => t.GlAccounts).Select(t => t.Id).Distinct().ToArray();
            balanceResultList.Add(BalanceResultType.AccountBalances,
                _recAccRepository.GetBalancesByDate(accIds, _reportDate, true, false));
            balanceResultList.Add(BalanceResultType.GlAccountBalances,
                glAccIds.IsNullOrEmpty()
                    ? new List<BalanceResult> ()
                    : _glAccRepository.GetBalancesByDate(glAccIds, _reportDate, true, false));
            return balanceResultList;
        }


        public IReadOnlyCollection<TheoreticalBalanceResult> GetTheoreticalBalanceResults(IReadOnlyCollection<Account2Rec> account2Recs, RecSummaryPortletStatus status){
            var accIds = account2Recs.Select(t => t.Id).ToArray();
            // The reconciled status is passed to the repository as a flag. Every other status
            // passes false.
            bool opStatus = status == RecSummaryPortletStatus.Reconciled;
            return _recAccRepository.GetTheoreticalBalancesForDate(accIds, _reportDate, opStatus, false);
        }

        /// <summary>
        /// The rate stays 1 unless conversion is on and a rate exists. Example: 200 with Ask 1.5
        /// gives 300. A currency equal to the filter currency is returned unchanged.
        /// </summary>
        private decimal ConvertAmount(decimal summ, Currency ccy){
            var rate = decimal.One;
            if (_convertBalance){
                var currencyRate = GetRate(ccy);
                if (currencyRate != null)
                    rate = currencyRate.Ask;
            }

            return summ * rate;
        }

        /// <summary>
        /// Credit amounts are negated before conversion and negated back afterwards, so the result
        /// equals the plain conversion of summ.
        /// </summary>
        private decimal ConvertAmount(decimal summ, Currency ccy, bool isDebit){
            if (!isDebit)
                return -1 * ConvertAmount(summ * -1, ccy);
            return ConvertAmount(summ, ccy);
        }

        /// <summary>
        /// Only reached while _convertBalance is true, so _filter.Ccy is non-null here. Returns
        /// null for the filter currency itself, so no rate is applied.
        /// </summary>
        private CurrencyRate GetRate(Currency ccy){
            if (_filter.Ccy.Id == ccy.Id)
                return null;
            if (_rates.ContainsKey(ccy.Id))
                return _rates[ccy.Id];
            // The provider is asked for a rate between the filter currency and ccy, via RefCcy and
            // Qp, as of the report date. The result is cached even when it is null.
            var currencyRate = _ccyrateProvider.GetRate(_filter.Qp, _filter.Ccy, ccy, _filter.RefCcy, _reportDate);
            _rates.Add(ccy.Id, currencyRate);
            return currencyRate;
        }
    }
}
