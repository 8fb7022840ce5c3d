/*
 * Counts Cash flow activity for one KPI widget per CashFileState. The four counts are open import
 * rejects for cash flow structures, cash flows created today by an import, cash flows created
 * today by reconciliation, and cash flows that today's import runs wrote a later version of.
 * GetKpiModel picks the query by KPIBy. It counts against UTC-shifted bounds of the user's day and
 * builds matching list filters for the click-through link. A state that no case handles gives a
 * count of zero and no link filters. Read rights on cash flows, import rejects and structures are
 * all required.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using FastEnumUtility;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Widgets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using MiroLin.Tech.BL.Security.RightPolicy;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
    /// <summary>
    /// KPIBy holds the CashFileState that picks the count, the header and the link.
    /// </summary>
    public class CashFlowEntriesKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<CashFlow,CashFileState>
    {
        public CashFlowEntriesKpiVirtualWidgetHandler() : base(null,null, null,null) { }
        /// <summary>
        /// Gives the base class FastEnum.Parse&lt;CashFileState&gt; so that text can be turned into
        /// a CashFileState value. The parameterless constructor above passes null everywhere.
        /// </summary>
        public CashFlowEntriesKpiVirtualWidgetHandler(string widgetName, string baseWidgetHandlerName, string handlerSuffix) : base(widgetName,baseWidgetHandlerName,handlerSuffix,FastEnum.Parse<CashFileState>) {  }

        /// <inheritdoc />
        protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            // The user's offset from UTC, or zero when user times are shown as UTC. The
            // GeneratedToday and PostedFlowsToday counts subtract it from the day bounds.
            var userDiffWithUTC = DateTimeHelper.ShowUserTimeAsUTC ? TimeSpan.Zero : TimeSpan.FromMilliseconds(DateTimeHelper.UserDiffWithUTCms);
            // If CurrentUserToday is D 00:00, this gives D-1 23:59:59.9999999 and the next line
            // gives D 23:59:59.9999999.
            var endOfTheYesterday = DateTimeHelper.CurrentUserToday.AddTicks(-1);
            var endOfTheDay = endOfTheYesterday.AddDays(1);

            // When KPIBy matches no case, this stays empty, displayCount stays null and the count
            // stays zero.
            string countDisplayUrl = string.Empty;
            IReadOnlyCollection<FilterInfo> displayCount = null;
            var entType = typeof(CashFlow);

            int count = 0;
            switch (KPIBy)
            {
                case CashFileState.RejectedEntries:
                    // Structures are matched on the CashFlow type's registry id in text form, so
                    // only structures whose EntityPath names CashFlow are used.
                    var entityPath = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(entType).ToString();
                    // The ids are read into a list so that the count can use them in Contains and
                    // the link filter can join them into text.
                    var list = IocContainer.Get<IRepository<Structure, long>>().Queryable.Where(x => x.EntityPath == entityPath)
                        .Select(x => x.Id).ToList();
                    // The In filter gets the ids joined with ';', so structures 3 and 7 give
                    // "3;7".
                    FilterInfo[] displayList =
                    {
                        new FilterInfo	{PPI = PropertyPathInfo.Create<ImportReject2SBy,long>(b => b.Master.UsedStructure.Id), Operator = FilterOperator.In,Value = String.Join(";",list)},
                        new FilterInfo	{PPI = PropertyPathInfo.Create<ImportReject2SBy,RejectState>(b => b.Master.State), Operator = FilterOperator.Equal,IsNot=true, Value = RejectState.Imported.ToStringEnumVal()},
                        new FilterInfo	{PPI = PropertyPathInfo.Create<ImportReject2SBy,RejectState>(b => b.Master.State), Operator = FilterOperator.Equal,IsNot=true, Value = RejectState.Deleted.ToStringEnumVal()}
                    };
                    // The link filters mirror the count query: used structure among the listed
                    // ids, state neither Imported nor Deleted.
                    displayCount = displayList;
                    // With an empty structure list, Contains is false for every row and the count
                    // is zero.
                    count = IocContainer.Get<IRepository<ImportReject, long>>().Queryable.Where(x => list.Contains(x.UsedStructure.Id) && x.State != RejectState.Imported && x.State != RejectState.Deleted).Count();
                    // The link opens the ImportReject2SBy list under its own base path, filtered
                    // through the master reject's structure and state.
                    countDisplayUrl = ControllerTools.GetListTaskLink(
                        typeof(ImportReject2SBy).FullName,
                        "/administrationm/");
                    break;
                case CashFileState.GeneratedToday:
                    // The filters compare creation time in user time, with the same strict start
                    // and inclusive end as the count.
                    FilterInfo[] displayListGen =
                    {
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<CashFlow, DateTime>(b => b.CreationDateTime),
                            Operator = FilterOperator.GreaterThan,
                            Value = endOfTheYesterday.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())

                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<CashFlow,DateTime>(b => b.CreationDateTime),
                            Operator = FilterOperator.LessThanOrEqual,
                            Value = endOfTheDay.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<CashFlow, byte>(b => b.Origin.Id),
                            Operator = FilterOperator.Equal,
                            Value = StatementOriginCash.Imported.Id.ToStringInvariant()
                        }
					};
                    displayCount = displayListGen;
                    // The count subtracts the UTC offset from both bounds and keeps only cash
                    // flows whose origin is StatementOriginCash.Imported.
                    count = IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Where(b =>
                        b.CreationDateTime > (endOfTheYesterday - userDiffWithUTC) &&
                        b.CreationDateTime <= (endOfTheDay - userDiffWithUTC) &&
                        b.Origin.Id == StatementOriginCash.Imported.Id
					).Count();
                    countDisplayUrl = ControllerTools.GetListTaskLink(
                        entType.FullName);
                    break;
                case CashFileState.UpdatedToday:
                    // The start of the user's day expressed in UTC: move now into user time, cut
                    // it to midnight, then move it back. Example: at UTC+2 with UtcNow at D 23:30,
                    // user time is D+1 01:30, midnight is D+1 00:00, and the result is D 22:00
                    // UTC.
                    var today = (DateTime.UtcNow + userDiffWithUTC).Date - userDiffWithUTC;
                    var targetCurrentDate = today.AddDays(1);
                    // The last tick of that day, so the run window includes both ends: D 22:00 to
                    // D+1 21:59:59.9999999 in the example.
                    var endTargetCurrentDay = targetCurrentDate.AddTicks(-1);
                    // Link ids are bounded by ids derived from time, so the filter needs no
                    // creation date column.
                    // This version derives no ids from time and links no attachments: the import links
                    // of today's runs that wrote a later version of a cash flow are counted.
                    var entityPathGuid = ClassesByIdRegistry.IdByType.TryGetValue(entType, out var tuple) ? tuple.Item1.ToString() : Guid.Empty.ToString();
                    // These link filters use the UTC bounds from above, unlike the other cases.
                    // They repeat the import link type, the run window and the version test, while
                    // the class id check and the join to cash flows appear only in the count.
                    FilterInfo[] displayListUpd =
                    {
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<EntityFileLink, EntityFileLinkType>(b => b.FileLinkType),
                            Operator = FilterOperator.Equal,
                            Value = EntityFileLinkType.Import.ToStringEnumVal()
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<EntityFileLink, DateTime>(b => b.Run.StartDateTime),
                            Operator = FilterOperator.GreaterThanOrEqual,
                            Value = today.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<EntityFileLink, DateTime>(b => b.Run.StartDateTime),
                            Operator = FilterOperator.LessThanOrEqual,
                            Value = endTargetCurrentDay.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<EntityFileLink,int>(b => b.EntityVer),
                            Operator = FilterOperator.GreaterThan,
                            Value = 1.ToString()
                        }
					};
                    displayCount = displayListUpd;
                    // The join compares the link's entity id with the cash flow id as text, so
                    // only links whose cash flow still exists are kept. ClassId narrows the links
                    // to those tagged with CashFlow's registry id. EntityVer > 1 skips links to a
                    // first version. Distinct on EntityId counts a cash flow updated by several
                    // runs only once.
                    count = IocContainer.Get<IRepository<EntityFileLink, long>>().Queryable.Join(IocContainer.Get<IRepository<CashFlow, long>>().Queryable, fl => fl.EntityId, cf => cf.Id.ToString(), (fl, _) => fl).Where(l =>
                        l.ClassId == entityPathGuid && 
                        l.FileLinkType == EntityFileLinkType.Import && 
                        l.Run.StartDateTime >= today && l.Run.StartDateTime <= endTargetCurrentDay && l.EntityVer > 1).Select(l=>l.EntityId).Distinct().Count();
                    // The click opens the CashFlow list and carries the link filters built above.
                    countDisplayUrl = ControllerTools.GetListTaskLink(entType.FullName);
                    break;

                case CashFileState.PostedFlowsToday:
                    // Uses the same day window as GeneratedToday but keeps only cash flows whose
                    // origin is ReconciliationCreated.
                    FilterInfo[] displayListPostedF =
                    {
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<CashFlow, DateTime>(b => b.CreationDateTime),
                            Operator = FilterOperator.GreaterThan,
                            Value = endOfTheYesterday.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<CashFlow,DateTime>(b => b.CreationDateTime),
                            Operator = FilterOperator.LessThanOrEqual,
                            Value = endOfTheDay.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur())
                        },
                        new FilterInfo
                        {
                            PPI = PropertyPathInfo.Create<CashFlow, byte>(b => b.Origin.Id),
                            Operator = FilterOperator.Equal,
                            Value = StatementOriginCash.ReconciliationCreated.Id.ToStringInvariant()
                        }
					};
                    displayCount = displayListPostedF;
                    // Like the GeneratedToday count, both bounds are shifted to UTC while the
                    // filters above stay in user time.
                    count = IocContainer.Get<IRepository<CashFlow, long>>().Queryable.Where(b =>
                        b.CreationDateTime > (endOfTheYesterday - userDiffWithUTC) &&
                        b.CreationDateTime <= (endOfTheDay - userDiffWithUTC) &&
                        b.Origin.Id == StatementOriginCash.ReconciliationCreated.Id).Count();
                    countDisplayUrl = ControllerTools.GetListTaskLink(
                        entType.FullName);
                    break;
            }

            // When no case matched, displayCount?.ToArray() passes null to GetUrl together with an
            // empty URL.
            return new KpiChildWidgetModel
            {
                Header = GetHeaderByFIleState,
                KPIs = new List<string>() { count.ToStringInvariant() },
                Footer = SR.Keys_SR.GetString(KPIBy.ToStringEnum()),
                ClickUrl = GetUrl(countDisplayUrl, displayCount?.ToArray())
            };
        }

        /// <summary>
        /// A state without a header passes null to the template, which string.Format writes as
        /// empty text.
        /// </summary>
        public override string DisplayName => string.Format(Cult.Inv(), ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, GetHeaderByFIleState,KPIBy.GetEnumElementCaption());

        public override string Description => ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName;

        public override string WidgetGroupDisplayName => SR.CashFlowsPostedInCash;

        /// <summary>
        /// True only when every read right of CashFlowRights, ImportRejectRights and
        /// StructureRights is held. A single missing right causes a violation, which gives false.
        /// </summary>
        public override bool NeededRightsGranted
        {
            get
            {
                var rightIds = new List<string>();
                rightIds.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<CashFlowRights>(typeof(ReadRight)));
                rightIds.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<ImportRejectRights>(typeof(ReadRight)));
                rightIds.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<StructureRights>(typeof(ReadRight)));
                return !new RequireAllFunctionalRightPolicy((IReadOnlyCollection<string>)rightIds).Enforce(null, null).ViolationOccured;
            }
        }

        /// <summary>
        /// Header text for each of the four states. Any other value gives null, which flows into
        /// DisplayName and the model header.
        /// </summary>
        public string GetHeaderByFIleState
        {
            get
            {
                switch (KPIBy)
                {
                    case CashFileState.GeneratedToday:
                        return SR.GeneratedCashEntriesNotFromBnkFiles;
                    case CashFileState.UpdatedToday:
                        return SR.UpdatedCashEntriesNotFromBnkFiles;
                    case CashFileState.RejectedEntries:
                        return SR.RejectedCashEntries;
                    case CashFileState.PostedFlowsToday:
                        return SR.GeneratedCashEntriesFromBnkFiles;

                    default:
                        return null;
                }
            }
        }

    }
}
