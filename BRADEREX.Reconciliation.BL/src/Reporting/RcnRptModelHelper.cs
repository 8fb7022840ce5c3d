/*
 * Builds the flat row model for a reconciliation-by-account report at one date. Each account in
 * MasterSource gets a row for each bank statement and each GL statement, with a placeholder row
 * where an account or GL account has none. The constructor stores the report settings and fills
 * Parameters with localized labels and the formatted report date; summary reports get only the
 * header labels. GetMasterCollectionBase loads balances, theoretical balances, statements and,
 * unless disabled, comments for all accounts in one pass. It then emits bank rows, then GL rows,
 * per account, and passes the list to RcnRptSortingHelper; GetCommentsStrBase and ConcatCommentStr
 * turn comments into HTML text according to CommentsMode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using AutoMapper;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting
{
    /// <summary>
    /// On every row only one side carries balances: RecordType 0 rows set GL balances to 0, and
    /// RecordType 1 rows set bank balances to 0.
    /// </summary>
    public class RcnRptModelHelper : ReportModelHelper<Account2Rec, long, RcnRptModelMaster, RcnBsdReport, RcnBsdReportFileStore>
    {
        public DateTime ReportDate { get; set; }
        public bool IsSummary { get; set; }
        /// <summary>
        /// May be null, which is the constructor default; it is handed unchanged to the sorting
        /// helper.
        /// </summary>
        public ISet<RcnSortingCriteria> SortCriterias { get; set; }
        /// <summary>
        /// Also copied into the SubtotalFieldCode parameter at construction, so changing this
        /// property later does not update that parameter.
        /// </summary>
        public RcnSubTotalFields SubtotalField { get; set; }
        /// <summary>
        /// Nocomments skips loading comments entirely; All and Last choose how comment text is
        /// built, and any other value yields empty comment text.
        /// </summary>
        public CommentsMode CommentsMode { get; set; }

        private readonly RcnRptSortingHelper _sortingHelper;
        /// <summary>
        /// Used for every date shown: the report date, statement transaction and value dates, and
        /// comment edit dates, always with its short date pattern.
        /// </summary>
        private readonly CultureInfo _userCultureInfo;

        public RcnRptModelHelper(IReadOnlyCollection<Account2Rec> source, DateTime repDate, bool isSummary, ISet<RcnSortingCriteria> criterias = null, RcnSubTotalFields subtotalField = RcnSubTotalFields.None, CommentsMode commentsMode = CommentsMode.All) : base(source)
        {
            SortCriterias = criterias;
            ReportDate = repDate;
            IsSummary = isSummary;
            SubtotalField = subtotalField;
            CommentsMode = commentsMode;
            _userCultureInfo = UserCultureLocalizationHelper.GetDateNumberCulture();
            _sortingHelper = new RcnRptSortingHelper(_userCultureInfo);

            // Formatted once so the title and the ReportDate parameter show the same text.
            var reportDateStr = repDate.ToString(_userCultureInfo.DateTimeFormat.ShortDatePattern, _userCultureInfo);
            // The title template depends on isSummary; the formatted date fills its first format
            // placeholder.
            Parameters.Add(new ReportParameter {Name = "Title", Value = string.Format(Cult.Inv(), isSummary ? SR.RecByAccountEntriesReportTitle : SR.RecByAccountReportTitle, reportDateStr)});
            Parameters.Add(new ReportParameter {Name = "Copyright", Value = SR.Report_Copyright});
            Parameters.Add(new ReportParameter {Name = "Account", Value = SR.Report_Account});
            Parameters.Add(new ReportParameter {Name = "Company", Value = SR.Report_Company});
            Parameters.Add(new ReportParameter {Name = "Currency", Value = SR.Report_Currency});
            Parameters.Add(new ReportParameter {Name = "BankCcy", Value = SR.Report_BankCurrency});
            Parameters.Add(new ReportParameter {Name = "Description", Value = SR.Report_Description});
            Parameters.Add(new ReportParameter {Name = "Debit", Value = SR.Report_Debit});
            Parameters.Add(new ReportParameter {Name = "Credit", Value = SR.Report_Credit});
            Parameters.Add(new ReportParameter {Name = "Bank", Value = SR.Report_Bank});
            Parameters.Add(new ReportParameter {Name = "GL", Value = SR.Report_GL});
            Parameters.Add(new ReportParameter {Name = "BankEntryTotal", Value = SR.Report_BankEntryTotal});
            Parameters.Add(new ReportParameter {Name = "GLEntryTotal", Value = SR.Report_GLEntryTotal});
            Parameters.Add(new ReportParameter {Name = "BankBalanceOn", Value = SR.Report_BankBalanceOn});
            Parameters.Add(new ReportParameter {Name = "GLBalanceOn", Value = SR.Report_GLBalanceOn});
            Parameters.Add(new ReportParameter {Name = "ReportDate", Value = reportDateStr});
            Parameters.Add(new ReportParameter {Name = "TheoreticalBankBalance", Value = SR.Report_TheoreticalBankBalance});
            Parameters.Add(new ReportParameter {Name = "TheoreticalGlBalance", Value = SR.Report_TheoreticalGlBalance});
            Parameters.Add(new ReportParameter {Name = "GLAccounts", Value = SR.Report_GLAccounts});

            // Summary reports stop here, so the detail labels and SubtotalFieldCode exist only for
            // detail reports.
            if (isSummary)
                return;

            Parameters.Add(new ReportParameter {Name = "EntryTotal", Value = SR.Report_EntryTotal});
            Parameters.Add(new ReportParameter {Name = "GLCcy", Value = SR.Report_GLCcy});
            Parameters.Add(new ReportParameter {Name = "GLAccount", Value = SR.Report_GLAccount});
            Parameters.Add(new ReportParameter {Name = "TrxGlDate", Value = SR.Report_TrxGlDate});
            Parameters.Add(new ReportParameter {Name = "ValueDate", Value = SR.Report_ValueDate});
            Parameters.Add(new ReportParameter {Name = "Code", Value = SR.Report_Code});
            Parameters.Add(new ReportParameter {Name = "Cheque", Value = SR.Report_Cheque});
            Parameters.Add(new ReportParameter {Name = "R", Value = SR.Report_R});
            Parameters.Add(new ReportParameter {Name = "Comments", Value = SR.Report_Comments});
            Parameters.Add(new ReportParameter {Name = "BankEntries", Value = SR.Report_BankEntries});
            Parameters.Add(new ReportParameter {Name = "GLEntries", Value = SR.Report_GLEntries});
            Parameters.Add(new ReportParameter {Name = "SubtotalByCode", Value = SR.Report_SubtotalByCode});
            Parameters.Add(new ReportParameter {Name = "SubtotalByTrxGlDate", Value = SR.Report_SubtotalByTrxGlDate});
            Parameters.Add(new ReportParameter {Name = "SubtotalByValDate", Value = SR.Report_SubtotalByValDate});
            Parameters.Add(new ReportParameter {Name = "SubtotalFieldCode", Value = SubtotalField.ToStringEnumVal()});
        }

        protected override IEnumerable<RcnRptModelMaster> GetMasterCollectionBase()
        {
            var result = new List<RcnRptModelMaster>();
            // Balances for all accounts are fetched in one call and looked up per account below,
            // grouped by BalanceResultType.
            var balances = RcnReportsHelper.GetBalanceResults(MasterSource, ReportDate);
            var theorBal = RcnReportsHelper.GetTheoreticalBalanceResults(MasterSource, ReportDate);
            //statements
            var bnkRepo = IocContainer.Get<IRepository<BnkStatement, long>>();
            var glRepo = IocContainer.Get<IRepository<GlStatement, long>>();
            // Both results are dictionaries: bank statements are looked up by bank account id and
            // GL statements by GL account id.
            var bnkStatements = RcnReportsHelper.GetBnkStatementList(bnkRepo, MasterSource.Select(acc => acc.Id), ReportDate);
            var glStatements = RcnReportsHelper.GetGlStatementList(glRepo, MasterSource.Select(acc => acc.Id), ReportDate);

            // Keys are the statement ids as invariant strings. In Nocomments mode the dictionaries
            // stay null, the null-conditional lookups below leave commentsEntity null, and the
            // comment text ends up empty.
            var bnkComments = CommentsMode != CommentsMode.Nocomments ? CommentsHelper.GetCommentsForEntities(typeof(BnkStatement), bnkStatements.SelectMany(x => x.Value).Select(x => x.Id.ToStringInvariant())) : null;
            var glComments = CommentsMode != CommentsMode.Nocomments ? CommentsHelper.GetCommentsForEntities(typeof(GlStatement), glStatements.SelectMany(x => x.Value).Select(x => x.Id.ToStringInvariant())) : null;

            foreach (var acc2Rec in MasterSource)
            {
                // First throws if the balance results hold no entry for this account; the
                // theoretical and GL balance lookups below have the same precondition.
                var bnkBal = balances[BalanceResultType.AccountBalances].First(b => b.AccId == acc2Rec.Id).CurrentBalance;
                // These flags put each balance on the first row of its group and 0 on later rows,
                // so summing a column counts each balance once.
                var bnkBalAdded = false;
                var bnkTheorAdded = false;
                var glBalAdded = false;

                // A missing dictionary entry becomes an empty list, which sends the account to the
                // placeholder branch below.
                bnkStatements.TryGetValue(acc2Rec.Id, out var bnkStatementList);
                bnkStatementList = bnkStatementList ?? new List<BnkStatement>();

                var theorBalances = theorBal.First(b => b.AccId == acc2Rec.Id);

                // Comma-separated GL numbers, for example "G1, G2", repeated on every row of this
                // account.
                var glAccounts = PooledStringBuilder.Get(512);
                foreach (var el in acc2Rec.GlAccounts)
                {
                    if (glAccounts.Length > 0)
                        glAccounts.Append(", ");
                    glAccounts.Append(el.Master.GlNumber);
                }

                // Returns the builder to the pool; glAccounts must not be used after this.
                var glAccountsStr = glAccounts.GetStringAndRelease();

                // Placeholder row so an account with no bank statements still appears with its
                // bank and theoretical balances; statement fields stay unset.
                if(bnkStatementList.Count == 0)
                    result.Add(new RcnRptModelMaster
                    {
                        Bank = acc2Rec.Master.Branch.Bank.Code,
                        Company = acc2Rec.Master.AccOwner.Code,
                        CompanyDesc = acc2Rec.Master.AccOwner.Description,
                        Currency = acc2Rec.Master.Currency.Id,
                        Account = acc2Rec.Master.Code,
                        AccountDesc = acc2Rec.Master.Description,
                        AccountCcy = acc2Rec.Master.Currency.Id,
                        GLAccounts = glAccountsStr,
                        GLAccount = string.Empty,
                        RecordType = 0,
                        BnkBalAmount = bnkBal,
                        GlBalAmount = 0,
                        TheorBnkBalAmount = theorBalances.BankBalance,
                        TheorGLBalAmount = 0,
                        DecimalsNumber = acc2Rec.Master.Currency.DecimalsNumber
                    });



                // Example: three statements and a bank balance of 1000 give rows with 1000, 0 and
                // 0, so the column total is 1000.
                foreach (var bnkSt in bnkStatementList)
                {
                    IReadOnlyCollection<EntityComment> commentsEntity = null;
                    // Skipped when comments were not loaded; a statement with no comments also
                    // leaves commentsEntity null.
                    bnkComments?.TryGetValue(bnkSt.Id.ToStringInvariant(), out commentsEntity);


                    result.Add(new RcnRptModelMaster
                    {
                        Bank = acc2Rec.Master.Branch.Bank.Code,
                        Company = acc2Rec.Master.AccOwner.Code,
                        CompanyDesc = acc2Rec.Master.AccOwner.Description,
                        Currency = acc2Rec.Master.Currency.Id,
                        Account = acc2Rec.Master.Code,
                        AccountDesc = acc2Rec.Master.Description,
                        AccountCcy = acc2Rec.Master.Currency.Id,
                        GLAccounts = glAccountsStr,
                        GLAccount = string.Empty,
                        RecordType = 0,
                        TrxGLDateStr = bnkSt.TrnDate.ToString(_userCultureInfo.DateTimeFormat.ShortDatePattern, _userCultureInfo),
                        ValueDateStr = bnkSt.ValueDate.ToString(_userCultureInfo.DateTimeFormat.ShortDatePattern, _userCultureInfo),
                        Description = bnkSt.Description,
                        TrxCode = bnkSt.StatementTp.Code,
                        CheckNumber = bnkSt.ChequeNB,
                        Amount = bnkSt.Amount,
                        IsDebitAmount = bnkSt.IsDebit,
                        Comments = GetCommentsStrBase(commentsEntity?.ToList<CommentBase>()),
                        BnkBalAmount = bnkBalAdded ? 0 : bnkBal,
                        GlBalAmount = 0,
                        TheorBnkBalAmount = bnkTheorAdded ? 0 : theorBalances.BankBalance,
                        TheorGLBalAmount = 0,
                        IsReconciled = bnkSt.Results.Any(res => res.Result.ResTp == RcnType.Reconciliation) ? "R" : string.Empty,
                        DecimalsNumber = acc2Rec.Master.Currency.DecimalsNumber
                    });

                    // Set only after the row is added, so the first statement row keeps the full
                    // balances.
                    bnkBalAdded = true;
                    bnkTheorAdded = true;
                }

                // Within the account, GL rows follow bank rows in result; the final order comes
                // from the sorting helper.
                foreach (var glAcc in acc2Rec.GlAccounts)
                {
                    // glAdded is reset for each GL account, so each GL account shows its own
                    // balance once. glBalAdded lives per bank account, so the theoretical GL
                    // balance appears once across all its GL accounts.
                    var glAdded = false;
                    // Looked up by GL account id, not bank account id.
                    var glBal = balances[BalanceResultType.GlAccountBalances].First(b => b.AccId == glAcc.Id).CurrentBalance;
                    glStatements.TryGetValue(glAcc.Id, out var glStatementsList);
                    glStatementsList = glStatementsList ?? new List<GlStatement>();

                    // Placeholder for a GL account with no statements; glAdded is still false
                    // here, so its GL balance is always shown.
                    if (glStatementsList.Count == 0)
                    {
                        result.Add(new RcnRptModelMaster
                        {
                            Bank = acc2Rec.Master.Branch.Bank.Code,
                            Company = acc2Rec.Master.AccOwner.Code,
                            CompanyDesc = acc2Rec.Master.AccOwner.Description,
                            Currency = acc2Rec.Master.Currency.Id,
                            Account = acc2Rec.Master.Code,
                            AccountDesc = acc2Rec.Master.Description,
                            AccountCcy = acc2Rec.Master.Currency.Id,
                            GLAccounts = glAccountsStr,
                            GLAccount = glAcc.Master.GlNumber,
                            GLAccountDesc = glAcc.Master.Description,
                            GLAccountCcy = glAcc.Master.Currency.Id,
                            RecordType = 1,
                            GlBalAmount = glAdded ? 0 : glBal,
                            BnkBalAmount = 0,
                            TheorGLBalAmount = glBalAdded ? 0 : theorBalances.GLBalance,
                            TheorBnkBalAmount = 0,
                            DecimalsNumber = glAcc.Master.Currency.DecimalsNumber
                        });
                        // Example: GL accounts G1 (no statements) then G2 (two statements) give
                        // G1's placeholder the theoretical GL balance and both G2 rows 0. G2's
                        // first row still carries G2's own balance.
                        glAdded = true;
                        glBalAdded = true;
                    }

                    // Only the first statement row of this GL account gets glBal, and only the
                    // first GL row of the whole bank account gets the theoretical GL balance.
                    foreach (var glStatement in glStatementsList)
                    {
                        IReadOnlyCollection<EntityComment> commentsEntity = null;
                        glComments?.TryGetValue(glStatement.Id.ToStringInvariant(), out commentsEntity);

                        result.Add(new RcnRptModelMaster
                        {
                            Bank = acc2Rec.Master.Branch.Bank.Code,
                            Company = acc2Rec.Master.AccOwner.Code,
                            CompanyDesc = acc2Rec.Master.AccOwner.Description,
                            Currency = acc2Rec.Master.Currency.Id,
                            Account = acc2Rec.Master.Code,
                            AccountDesc = acc2Rec.Master.Description,
                            AccountCcy = acc2Rec.Master.Currency.Id,
                            GLAccounts = glAccountsStr,
                            GLAccount = glAcc.Master.GlNumber,
                            GLAccountDesc = glAcc.Master.Description,
                            GLAccountCcy = glAcc.Master.Currency.Id,
                            DecimalsNumber = glAcc.Master.Currency.DecimalsNumber,
                            RecordType = 1,
                            TrxGLDateStr = glStatement.TrnDate.ToString(_userCultureInfo.DateTimeFormat.ShortDatePattern, _userCultureInfo),
                            ValueDateStr = glStatement.ValueDate.ToString(_userCultureInfo.DateTimeFormat.ShortDatePattern, _userCultureInfo),
                            Description = glStatement.Description,
                            TrxCode = glStatement.GlTp.Code,
                            CheckNumber = glStatement.ChequeNB,
                            VoucherNumber = glStatement.VoucherNB,
                            Amount = glStatement.Amount,
                            IsDebitAmount = glStatement.IsDebit,
                            Comments = GetCommentsStrBase(commentsEntity?.ToList<CommentBase>()),
                            GlBalAmount = glAdded ? 0 : glBal,
                            BnkBalAmount = 0,
                            TheorGLBalAmount = glBalAdded ? 0 : theorBalances.GLBalance,
                            TheorBnkBalAmount = 0,
                            IsReconciled = glStatement.Results.Any(res => res.Result.ResTp == RcnType.Reconciliation) ? "R" : string.Empty
                        });
                        // Setting both after the row keeps the first row's amounts and zeroes the
                        // rest.
                        glAdded = true;
                        glBalAdded = true;
                    }
                }
            }


            // Sorting applies SortCriterias and SubtotalField; the sorted collection is what the
            // base receives.
            return _sortingHelper.Sort(result, SortCriterias, SubtotalField);
        }


        /// <summary>
        /// Returns comment text as an HTML fragment, or an empty string for null or empty input or
        /// an unsupported CommentsMode.
        /// </summary>
        private string GetCommentsStrBase(IList<CommentBase> comments)
        {
            if (comments == null || comments.Count == 0)
                return string.Empty;

            // Lazy, so a builder is created only when some comment has content to append.
            var sb = PooledStringBuilder.GetLazy(512);

            switch (CommentsMode)
            {
                case CommentsMode.All:
                    // The last index gets no trailing line break; comments keep the order of the
                    // list passed in.
                    for (var i = 0; i < comments.Count; i++)
                        ConcatCommentStr(comments[i], comments.Count - 1 == i, sb);
                    break;
                case CommentsMode.Last:
                    // Only the most recently edited comment is shown; the list is non-empty here,
                    // so FirstOrDefault finds an element.
                    ConcatCommentStr(comments.OrderByDescending(x => x.LastEditDateTime).FirstOrDefault(), true, sb);
                    break;
                // Covers Nocomments and any other mode.
                default:
                    return string.Empty;
            }

            return PooledStringBuilder.GetStringAndRelease(sb);
        }

        /// <summary>
        /// Appends one comment to the shared lazy builder; isLastComment controls the separator.
        /// </summary>
        private void ConcatCommentStr(CommentBase comment, bool isLastComment, Lazy<StringBuilder> sb)
        {
            // The != false form skips both a null comment, where the expression is null, and
            // content that IsNullOrEmpty reports as empty.
            if (comment?.Content.IsNullOrEmpty() != false) return;

            var cr = sb.Value;
            // Each entry has the form "<b>USERCODE shortdate: </b>content; ".
            cr.Append("<b>");
            // User code and content are HTML-encoded, so markup typed in them displays as text
            // while the b and br tags stay markup.
            cr.Append(WebUtility.HtmlEncode(comment.CreatedBy.Code));
            cr.Append(' ');
            cr.Append(comment.LastEditDateTime.ToString(_userCultureInfo.DateTimeFormat.ShortDatePattern, _userCultureInfo));
            cr.Append(": ");
            cr.Append("</b>");
            cr.Append(WebUtility.HtmlEncode(comment.Content));
            cr.Append("; ");

            // The "<br>" goes only between entries; in Last mode the single entry never gets one.
            if(!isLastComment)
                cr.Append("<br>");
        }

        /// <summary>
        /// Adds no member configuration to the Account2Rec to RcnRptModelMaster map.
        /// </summary>
        protected override void MapMasterProperties(IMappingExpression<Account2Rec, RcnRptModelMaster> map)
        {
        }
    }
}
