/*
 * Counts today's bank statement links or bank entry links that were posted to Cash or rejected,
 * and shows that number as one KPI widget. The widget's BankFileState, held in KPIBy, chooses
 * which count is shown. GetKpiModel first works out the bounds of the user's day. It shifts them
 * to UTC for the database count and keeps them in user time for the list filters behind the click.
 * The same KPIBy switch drives the header, the display name and the count, so a new BankFileState
 * value has to be added to both switches. The count throws for any state it does not handle.
 */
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
    /// Each instance serves a single BankFileState, taken from the base class's KPIBy, which picks
    /// one of four counts.
    /// </summary>
    public class BnkStatementByStatusKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<BnkFileStatementLink2Cash,BankFileState>
    {
        /// <summary>
        /// Passes null for all four base arguments, the state parser included.
        /// </summary>
        public BnkStatementByStatusKpiVirtualWidgetHandler() : base(null, null, null, null) { }
        /// <summary>
        /// Gives the base class FastEnum.Parse&lt;BankFileState&gt; as the parser, so that text can
        /// be turned into a BankFileState value.
        /// </summary>
        public BnkStatementByStatusKpiVirtualWidgetHandler(string widgetName, string baseWidgetHandlerName,
            string handlerSuffix) : base(widgetName, baseWidgetHandlerName, handlerSuffix,FastEnum.Parse<BankFileState>) {  }


        /// <summary>
        /// Fills the shared template with the state header and the caption of KPIBy. A state
        /// without a header passes null, which string.Format writes as empty text.
        /// </summary>
        public override string DisplayName => string.Format(Cult.Inv(), ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, GetHeaderByFIleState,KPIBy.GetEnumElementCaption());

        public override string Description => ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName;

        public override string WidgetGroupDisplayName => SR.BankStatementsPostedInCash;

        /// <summary>
        /// True only when the user holds every read right of both BankTransactionRights and
        /// BnkFileStatementRights. A single missing right causes a policy violation, which gives
        /// false.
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
        /// Header text for each covered state. Any other BankFileState gives null, and that null
        /// also reaches DisplayName and the model header.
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
            // The user's offset from UTC, or zero when user times are shown as UTC. Subtracting it
            // moves the day bounds into UTC for the database queries.
            var userDiffWithUTC = DateTimeHelper.ShowUserTimeAsUTC ? TimeSpan.Zero : TimeSpan.FromMilliseconds(DateTimeHelper.UserDiffWithUTCms);
            // If CurrentUserToday is D 00:00, this gives D-1 23:59:59.9999999 and the next line
            // gives D 23:59:59.9999999, so the window covers exactly day D.
            var endOfTheYesterday = (DateTimeHelper.CurrentUserToday.AddTicks(-1));
            var endOfTheDay = endOfTheYesterday.AddDays(1);

            string countDisplayUrl;
            IReadOnlyCollection<FilterInfo> displayCount = null;
            var entType = typeof(BnkFileStatementLink2Cash);
            var count = 0;
            // This version links bank file statements and their entries to Cash by BnkFileStatementLink2Cash and
            // BnkFileEntryLink2Cash, with the import state on the link: the counts are taken from the links created today
            // (exclusive start, inclusive end); the click opens the statement links of the same day.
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
                }
            };
            displayCount = displayList;
            countDisplayUrl = ControllerTools.GetListTaskLink(entType.FullName);
            // Example: for a user two hours ahead of UTC, the window runs from about D-1 22:00 to
            // D 22:00 UTC. The list filters above keep the unshifted user-time values.
            var fromUtc = endOfTheYesterday - userDiffWithUTC;
            var toUtc = endOfTheDay - userDiffWithUTC;
            // Both queries are only composed here. Nothing is read until one of them is counted in
            // the switch, so only the table for the chosen state is queried.
            var entries = IocContainer.Get<IRepository<BnkFileEntryLink2Cash, long>>().Queryable
                .Where(e => e.CreationDateTime > fromUtc && e.CreationDateTime <= toUtc);
            var statements = IocContainer.Get<IRepository<BnkFileStatementLink2Cash, long>>().Queryable
                .Where(b => b.CreationDateTime > fromUtc && b.CreationDateTime <= toUtc);
            switch (KPIBy)
            {
                case BankFileState.PostedEntriesToday:
                    count = entries.Count(e => e.State == FileEntryImportState.Imported);
                    break;
                case BankFileState.RejectedEntriesToday:
                    // Entries rejected on their own and entries rejected because their statement
                    // was rejected both count as rejected.
                    count = entries.Count(e => e.State == FileEntryImportState.Rejected || e.State == FileEntryImportState.RejectedOnStatementLevel);
                    break;
                case BankFileState.RejectedStatementsToday:
                    // A statement counts as rejected whether it was rejected at statement level or
                    // through its entries.
                    count = statements.Count(b => b.State == FileStatementImportState.RejectedOnStatementLevel || b.State == FileStatementImportState.RejectedOnEntryLevel);
                    break;
                case BankFileState.PostedStatementsToday:
                    // Fully imported, partly imported, and imported with the balance control
                    // overridden all count as posted.
                    count = statements.Count(b => b.State == FileStatementImportState.Imported || b.State == FileStatementImportState.PartlyImported || b.State == FileStatementImportState.ImportedBalanceControlOverridden);
                    break;

                // A state outside these four throws instead of showing zero.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The footer is a resource looked up by the state's string form. The click URL carries
            // the list filters built above.
            return new KpiChildWidgetModel
            {
                Header = GetHeaderByFIleState,
                KPIs = new List<string>() { count.ToStringInvariant() },
                Footer = SR.Keys_SR.GetString(KPIBy.ToStringEnum()),
                ClickUrl = GetUrl(countDisplayUrl, displayCount?.ToArray())
            };
        }


    }
}
