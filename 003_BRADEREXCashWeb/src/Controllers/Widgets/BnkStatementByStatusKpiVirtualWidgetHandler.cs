using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL.BankArea;
using FastEnumUtility;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Widgets;
using NHibernate.Envers;
using NHibernate.Envers.Query;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
    /// <summary>
    /// KPI widget for bank statements and entries posted to cash or rejected; the BankFileState
    /// picked by the widget name decides the query.
    /// </summary>
    public class BnkStatementByStatusKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<BnkFileStatementLink2Cash,BankFileState>
    {
        /// <summary>
        /// Parameterless form passes nulls throughout, including the state parser.
        /// </summary>
        public BnkStatementByStatusKpiVirtualWidgetHandler() : base(null, null, null, null) { }
        /// <summary>
        /// The state part of the name is parsed with FastEnum.Parse, so an unknown state name fails
        /// here.
        /// </summary>
        public BnkStatementByStatusKpiVirtualWidgetHandler(string widgetName, string baseWidgetHandlerName,
            string handlerSuffix) : base(widgetName, baseWidgetHandlerName, handlerSuffix,FastEnum.Parse<BankFileState>) {  }


        public override string DisplayName => string.Format(Cult.Inv(), ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, GetHeaderByFIleState,KPIByStr.GetEnumElementCaption<BankFileState>());

        public override string Description => ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName;

        public override string WidgetGroupDisplayName => SR.BankStatementsPostedInCash;

        /// <summary>
        /// Both bank transaction and bank file statement read rights are required.
        /// </summary>
        public override bool NeededRightsGranted
        {
            get
            {
                var rightIds = new List<string>();
                rightIds.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BankTransactionRights>(typeof(ReadRight)));
                rightIds.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BnkFileStatementRights>(typeof(ReadRight)));
                return !new RequireAllFunctionalRightPolicy((IReadOnlyCollection<string>)rightIds).Enforce(null, null).ViolationOccured;
            }
        }


        /// <summary>
        /// Null for states without a case.
        /// </summary>
        public string GetHeaderByFIleState
        {
            get {
                switch (KPIBy)
                {
                    case BankFileState.PostedEntriesToday:
                        return SR.PostedBankEntriesToCash;
                    case BankFileState.RejectedEntriesToday:
                        return SR.RejectedBankEntries;
                    case BankFileState.RejectedStatementsToday:
                        return SR.RejectedBankStatements;
                    case BankFileState.PostedStatementsToday:
                        return SR.PostedBankStatementsToCash;
                    default:
                        return null;
                }
            }
        }


        /// <inheritdoc />
        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            // Offset between user local time and UTC; zero when times are shown as UTC.
            var userDiffWithUTC = DateTimeHelper.ShowUserTimeAsUTC ? TimeSpan.Zero : TimeSpan.FromMilliseconds(DateTimeHelper.UserDiffWithUTCms);
            // Window bounds in user time, one tick before today's local midnight and one day
            // later.
            var endOfTheYesterday = (DateTimeHelper.CurrentUserToday.AddTicks(-1));
            var endOfTheDay = endOfTheYesterday.AddDays(1);

            string countDisplayUrl;
            IReadOnlyCollection<FilterInfo> displayCount = null;
            var entType = typeof(BnkFileStatementLink2Cash);
            var count = 0;
            switch (KPIBy)
            {
                case BankFileState.PostedEntriesToday:
                    // These link filters use an inclusive start and an exclusive end, the opposite
                    // of the count query's exclusive start and inclusive end, so both edges are
                    // off by one tick.
                    FilterInfo[] displayList =
                    {
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash, DateTime>(b => b.CreationDateTime),
                            Operator = FilterOperator.GreaterThanOrEqual,
                            Value = endOfTheYesterday.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash,DateTime>(b => b.CreationDateTime),
                            Operator = FilterOperator.LessThan,
                            Value = endOfTheDay.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash, byte>(b => b.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Origin.Id),
                            Operator = FilterOperator.Equal,
                            Value = StatementOriginBnk.ReconciliationCreated.Id.ToStringInvariant()
                        }
					};
                    displayCount = displayList;

                    // Index of the Match status slot within each transaction's status stack,
                    // looked up by signature name; an unknown key throws.
                    var mid = BankFileStatementLink2CashImplementation.GeneralSignatures2Id[
                        nameof(Cash2FileBnkFile.FileTransactions) + "." + nameof(StringStackResult.Status) + ".Match"];
                    // Counts distinct bank files created today by reconciliation whose archived
                    // transactions are both Matched and Reconciled in that slot.
                    count = IocContainer.Get<IRepository<BnkFileStatementLink2Cash, long>>().Queryable
                        .Where(b =>
                        b.CreationDateTime > (endOfTheYesterday - userDiffWithUTC) &&
                        b.CreationDateTime <= (endOfTheDay - userDiffWithUTC) &&
                        b.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Origin.Id == StatementOriginBnk.ReconciliationCreated.Id)
                        .SelectMany(x => x.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Cash2FileBnk.FileTransactions).Where(x=>x.TradeState == EntryStatus.Archived &&
                        ((FileEntryImportState)(x.StringStackResult.Statuses.Unsafe()[mid])).HasValue & ((FileEntryImportState)(x.StringStackResult.Statuses.Unsafe()[mid])).HasFlag(FileEntryImportState.Matched) && ((FileEntryImportState)(x.StringStackResult.Statuses.Unsafe()[mid])).HasFlag(FileEntryImportState.Reconciled))
                        .Select(x => x.Cash2FileBnkTransactionentry.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Cash2FileBnk.Id).Distinct().Count();
                    countDisplayUrl = ControllerTools.GetListTaskLink(
                        FilterHelper.CashBnkStatementPosted2CashName);
                    break;
                case BankFileState.RejectedEntriesToday:
                    FilterInfo[] displayListGen =
                    {
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash, DateTime>(b => b.CreationDateTime),
                            Operator = FilterOperator.GreaterThanOrEqual,
                            Value = endOfTheYesterday.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash,DateTime>(b => b.CreationDateTime),
                            Operator = FilterOperator.LessThan,
                            Value = endOfTheDay.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        } ,
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash, byte>(b => b.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Origin.Id),
                            Operator = FilterOperator.Equal,
                            Value = StatementOriginBnk.Imported.Id.ToStringInvariant()
                        }
                    };
                    displayCount = displayListGen;

                    // Index of the Match&Reconcile slot, found under a different signature name
                    // from the one used above.
                    var mid2 = FileBnkTransactionImplementation.GeneralSignatures2Id[
                        nameof(FileBnkTransaction.StringStackResult) + "." + nameof(StringStackResult.Status) + ".Match&Reconcile"];
                    // && binds tighter than ||, so the date, origin and Archived tests apply only
                    // to the first branch; the second branch alone can count entries from any day.
                    count = IocContainer.Get<IRepository<FileBnkTransaction, long>>().Queryable
                        .Where(entry => entry.Cash2FileBnkTransactionentry.Cash2BnkFileEntry.Cash2FileBnkEntryLink.CreationDateTime > (endOfTheYesterday - userDiffWithUTC) && entry.Cash2FileBnkTransactionentry.Cash2BnkFileEntry.Cash2FileBnkEntryLink.CreationDateTime <= (endOfTheDay - userDiffWithUTC) &&
                        entry.Cash2FileBnkTransactionentry.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Origin.Id == StatementOriginBnk.Imported.Id &&
                        entry.TradeState == EntryStatus.Archived &&
                        !((FileEntryImportState)(entry.StringStackResult.Statuses.Unsafe()[mid2])).HasValue & !((FileEntryImportState)(entry.StringStackResult.Statuses.Unsafe()[mid2])).HasFlag(FileEntryImportState.Matched) ||
                        !((FileEntryImportState)(entry.StringStackResult.Statuses.Unsafe()[mid2])).HasValue & !((FileEntryImportState)(entry.StringStackResult.Statuses.Unsafe()[mid2])).HasFlag(FileEntryImportState.Reconciled)).Count();
                    countDisplayUrl = ControllerTools.GetListTaskLink(
                       FilterHelper.CashBnkStatementRejectedEntriesName);
                    break;
                case BankFileState.RejectedStatementsToday:
                    FilterInfo[] displayListGen2 =
                    {
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash, DateTime>(b => b.CreationDateTime),
                            Operator = FilterOperator.GreaterThanOrEqual,
                            Value = endOfTheYesterday.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash,DateTime>(b => b.CreationDateTime),
                            Operator = FilterOperator.LessThan,
                            Value = endOfTheDay.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash, byte>(b => b.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Origin.Id),
                            Operator = FilterOperator.Equal,
                            Value = StatementOriginBnk.Imported.Id.ToStringInvariant()
                        }
                    };
                    displayCount = displayListGen2;

                    // Counts distinct imported bank files that gained a link today and whose
                    // statement status has the Rejected flag.
                    count = IocContainer.Get<IRepository<FileBnkTransaction, long>>().Queryable
                        .Where(entry => entry.Cash2FileBnkTransactionentry.Cash2BnkFileEntry.Cash2FileBnkEntryLink.CreationDateTime > (endOfTheYesterday - userDiffWithUTC) && entry.Cash2FileBnkTransactionentry.Cash2BnkFileEntry.Cash2FileBnkEntryLink.CreationDateTime <= (endOfTheDay - userDiffWithUTC) &&
                        entry.Cash2FileBnkTransactionentry.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Origin.Id == StatementOriginBnk.Imported.Id && ((FileStatementImportState)(entry.Cash2FileBnkTransactionentry.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Cash2FileBnk).StringStackResult.Status).HasFlag(FileStatementImportState.Rejected))
                        .Select(x => x.Cash2FileBnkTransactionentry.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Cash2FileBnk.Id).Distinct().Count();
                    countDisplayUrl = ControllerTools.GetListTaskLink(FilterHelper.CashBnkStatementRejectedStatementsName);
                    break;
                case BankFileState.PostedStatementsToday:
                    FilterInfo[] displayListReco =
                    {
                        new FilterInfo
                        {
                            // This case filters on the bank file's creation time, not the link's.
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash, DateTime>(b => b.Cash2BnkFileEntry.Cash2BnkFile.CreationDateTime),
                            Operator = FilterOperator.GreaterThanOrEqual,
                            Value = endOfTheYesterday.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash,DateTime>(b => b.Cash2BnkFileEntry.Cash2BnkFile.CreationDateTime),
                            Operator = FilterOperator.LessThan,
                            Value = endOfTheDay.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<BnkFileStatementLink2Cash, byte>(b => b.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Origin.Id),
                            Operator = FilterOperator.Equal,
                            Value = StatementOriginBnk.ReconciliationCreated.Id.ToStringInvariant()
                        }
                    };
                    displayCount = displayListReco;
                    count = IocContainer.Get<IRepository<BnkFileStatementLink2Cash, long>>().Queryable
                        .Where(b =>
                            b.Cash2BnkFileEntry.Cash2BnkFile.CreationDateTime > (endOfTheYesterday - userDiffWithUTC) &&
                            b.Cash2BnkFileEntry.Cash2BnkFile.CreationDateTime <= (endOfTheDay - userDiffWithUTC) &&
                            b.Cash2BnkFileEntry.Cash2FileBnk.StringStackResult.Status.HasFlag(FileStatementImportState.AutoMatched | FileStatementImportState.PartiallyMatched | FileStatementImportState.Reconciled) &&
                            b.Cash2BnkFileEntry.Cash2FileBnkEntryLink.Origin.Id == StatementOriginBnk.ReconciliationCreated.Id).Count();
                    countDisplayUrl = ControllerTools.GetListTaskLink(
                        FilterHelper.CashBnkStatementPosted2CashName);
                    break;

                default:
                    // Any state without a case throws, unlike the cash flow widget, which returns
                    // 0.
                    throw new ArgumentOutOfRangeException();
            }

            return new KpiChildWidgetModel
            {
                Header = GetHeaderByFIleState,
                KPIs = new List<string>() { count.ToStringInvariant() },
                Footer = SR.Keys_SR.GetString(KPIBy.ToStringEnum()),
                ClickUrl = GetUrl(countDisplayUrl, displayCount)
            };
        }


    }
}
