/*
 * Serves the cash reconciliation statistics-by-date portlet as a grid whose rows are
 * CashRcnStatsByDateDto items and whose columns are the fields of a CashRcnStatsByDateStructure.
 * GetBaseStructure builds the default set of eight bank-side columns. UpdateStructureByFilter
 * prunes a structure in place for a given filter in two independent passes: the first depends on
 * the date filter type and the second on whether any BTCs are selected. It then puts back a period
 * column if none is left and hands the result to the base class. The Index page adds the portlet's
 * grid script on top of the base scripts, and the ledger lists links to the structure, filter and
 * related reconciliation tasks.
 */
namespace BRADEREX.Cash.Web.Controllers
{
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
    using BRADEREX.Cash.BL.Modularity;
    using BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet;
    using BRADEREX.Reconciliation.BL.Data;
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.Dashboards;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tools;
    using MiroLin.Web;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.Controllers.Tools;
    using MiroLin.Web.Models;
    using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
    using ALRIMEX.Web.Main.Controllers.Widgets;
    using ALRIMEX.Web.Main.Localization;
    using ALRIMEX.Web.Main.Models.SimpleGrid;
    using System;
    using System.Collections.Generic;
    using SR = BRADEREX.Cash.BL.SR;

    /// <summary>
    /// Контроллер по Статистике распределения по <see cref="CashRcnStatsByDateStructure"/>
    /// </summary>
    [DisplayEntityName(nameof(SR.CashRcnStatsByDate), typeof(SR))]
    [ControllerTaskCategory(typeof(PortletCategoryCash), EntityUsage.AllPossible, false, null, "CASH_RCN_STATS_BY_DATE", 20)]
    public class CashRcnStatsByDateController :
        BasePortletController
            <
                RcnBnkFlowResult, long,
                CashRcnStatsByDateDto, CashRcnStatsByDateModel,
                CashRcnStatsByDateFilter, CashRcnStatsByDateFilterModel,
                CashRcnStatsByDateStructure, CashRcnStatsByDatePortletRights
            >
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CashRcnStatsByDateController"/>
        /// </summary>
        /// <param name="filterControllerHelper">
        /// Помощник контроллера фильтра
        /// </param>
        /// <param name="structureRepo">
        /// Репожиторий для построения структуры
        /// </param>
        /// <param name="filterRepo">
        /// Репозиторий для фильтра
        /// </param>
        /// <param name="dataLoader">
        /// Постронитель данных
        /// </param>
        public CashRcnStatsByDateController(
            Lazy<IBaseFilterControllerHelper<RcnBnkFlowResult, long, CashRcnStatsByDateFilter, CashRcnStatsByDateFilterModel>> filterControllerHelper,
            Lazy<IEntityProjectionSettingsRepository<CashRcnStatsByDateStructure>> structureRepo,
            Lazy<IEntityProjectionSettingsRepository<CashRcnStatsByDateFilter>> filterRepo,
            Lazy<IBaseDataLoader<CashRcnStatsByDateFilter, CashRcnStatsByDateDto, CashRcnStatsByDateStructure>> dataLoader)
            : base(filterControllerHelper, structureRepo, filterRepo, dataLoader)
        {
        }

        /// <summary>
        /// Инициализирует скрипты на странице Index
        /// </summary>
        protected override void InitializeScriptForIndex()
        {
            // Base scripts are registered first, and the portlet-specific grid script is added
            // after them to the same ViewData.
            base.InitializeScriptForIndex();
            JavascriptHelper.AddGridScript(ViewData, "cashRcnStatsPortlets");
        }

        /// <summary>Создает вью-модель портлета главной страницы с типом эл-тов списка</summary>
        /// <returns>Вью-модель простой грида</returns>
        protected override BaseSimpleGridLedgerModel CreateLedgerInstance() =>
            new CashRcnStatsByDateLedgerModel();

        /// <inheritdoc />
        protected override CashRcnStatsByDateStructure GetBaseStructure()
        {
            // Column ids start at 1, and each later column pre-increments, so the eight columns
            // get ids 1 to 8 in the order they are added: FriendlyPeriodName 1,
            // Bnk_NotRecOnStartCount 2, Bnk_ImportedCount 3, Bnk_EntriesCount 4,
            // Bnk_ArAndMrReconciledMultiInfo 5, Bnk_ArAndMrReconciled 6, Bnk_Remaining 7,
            // Bnk_RecToRemaining 8.
            int gridReportItemId = 1;
            CashRcnStatsByDateStructure result = new CashRcnStatsByDateStructure();

            // The first column uses the counter without incrementing it, so the period column
            // keeps id 1; inserting a column before it would shift every later id.
            result.Columns.Add(
                EntityUnboundStructureField.Create(
                    gridReportItemId,
                    nameof(CashRcnStatsByDateDto.FriendlyPeriodName),
                    null));
            result.Columns.Add(
                EntityUnboundStructureField.Create(
                    ++gridReportItemId,
                    nameof(CashRcnStatsByDateDto.Bnk_NotRecOnStartCount),
                    null));
            result.Columns.Add(
                EntityUnboundStructureField.Create(
                    ++gridReportItemId,
                    nameof(CashRcnStatsByDateDto.Bnk_ImportedCount),
                    null));
            result.Columns.Add(
                EntityUnboundStructureField.Create(
                    ++gridReportItemId,
                    nameof(CashRcnStatsByDateDto.Bnk_EntriesCount),
                    null));
            // This code is a string literal, not a nameof, so the compiler does not check it
            // against CashRcnStatsByDateDto and a rename must be matched by hand.
            result.Columns.Add(
                EntityUnboundStructureField.Create(
                    ++gridReportItemId,
                    "Bnk_ArAndMrReconciledMultiInfo",
                    null));
            result.Columns.Add(
                EntityUnboundStructureField.Create(
                    ++gridReportItemId,
                    nameof(CashRcnStatsByDateDto.Bnk_ArAndMrReconciled),
                    null));
            result.Columns.Add(
                EntityUnboundStructureField.Create(
                    ++gridReportItemId,
                    nameof(CashRcnStatsByDateDto.Bnk_Remaining),
                    null));
            // This is also a literal column code; like the one above, it is not tied to a DTO
            // member at compile time.
            result.Columns.Add(
                EntityUnboundStructureField.Create(
                    ++gridReportItemId,
                    "Bnk_RecToRemaining",
                    null));

            // The base structure holds only Bnk_ columns, so the Opp_ removals in
            // UpdateStructureByFilter change only structures passed in that already carry those
            // codes.
            return result;
        }

        /// <inheritdoc />
        protected override CashRcnStatsByDateStructure UpdateStructureByFilter(CashRcnStatsByDateFilter filter, CashRcnStatsByDateStructure structure)
        {
            // Both arguments are checked before any column is touched, so a null argument throws
            // without leaving the structure half-pruned.
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            if (structure == null)
            {
                throw new ArgumentNullException(nameof(structure));
            }

            // RemoveWhere below edits structure.Columns itself (any set), not a copy.
            ISet<EntityUnboundStructureField> columns = structure.Columns;

            //Инициализация колонок в фильтре для поднятия/необходимости наличия по дате импорта/проводки
            if (filter.DateFilterType == RcnStatsDateFilterType.TrnDate
                || filter.DateFilterType == RcnStatsDateFilterType.ValueDate)
            {
                // Transaction-date and value-date modes drop the import, start, end and remaining
                // balance columns for both sides. A removal whose code is absent is a no-op.
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Bnk_ImportedCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Bnk_NotRecOnStartCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Bnk_NotRecOnEndCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Bnk_Remaining),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_ImportedCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_NotRecOnStartCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_NotRecOnEndCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_Remaining),
                        StringComparison.InvariantCulture));
            }
            else
            {
                // Any DateFilterType other than TrnDate or ValueDate keeps the import, start and
                // remaining columns but drops the entries-count columns on both sides. For
                // example, the base structure loses Bnk_EntriesCount (id 4) and keeps ids 1, 2, 3,
                // 5, 6, 7, 8. Ids are not renumbered. By contrast, under TrnDate the base
                // structure loses ids 2, 3 and 7 and keeps 1, 4, 5, 6, 8.
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Bnk_EntriesCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_EntriesCount),
                        StringComparison.InvariantCulture));
            }

            // This pass runs after the date pass, whatever the date mode. With at least one BTC
            // selected, all ten Opp_ column codes listed here are removed, so only bank-side
            // columns and the period remain. Codes already removed by the date pass are simply not
            // found again. filter.BTCs must not be null, because Count is read on it directly.
            if (filter.BTCs.Count > 0)
            {
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_ImportedCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_NotRecOnStartCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_NotRecOnEndCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_EntriesCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_Remaining),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_AutoReconciledCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_ArAndMrReconciled),
                        StringComparison.InvariantCulture));
                // This code is a literal, unlike most codes here. The match is exact and
                // case-sensitive, so it must equal the stored PredefinedColCode character for
                // character.
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        "Opp_ArAndMrReconciledMultiInfo",
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        nameof(CashRcnStatsByDateDto.Opp_ManualReconciledCount),
                        StringComparison.InvariantCulture));
                columns.RemoveWhere(
                    t => string.Equals(
                        t.PredefinedColCode,
                        "Opp_RecToRemaining",
                        StringComparison.InvariantCulture));
            }

            //Если в структуре не осталось ни одной колонки,
            //то добавляется колонка периода по умолчанию
            if (structure.Columns.Count == 0)
            {
                // FriendlyPeriodName is never removed above. So the set can only be empty if the
                // structure passed in had no period column and every other column it carried was
                // pruned. The fallback then adds the period column with id 1, so the grid always
                // has at least one column.
                structure.Columns.Add(
                    EntityUnboundStructureField.Create(
                        1,
                        nameof(CashRcnStatsByDateDto.FriendlyPeriodName),
                        null));
            }

            // The base implementation receives the already-pruned column set, so any further
            // adjustments it makes apply on top of these removals.
            return base.UpdateStructureByFilter(filter, structure);
        }

        /// <inheritdoc />
        protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks()
        {
            // Five links are built in display order: structure list, filter list, manual
            // reconciliation, process parameters and manual bank flow results. The first two take
            // their captions from the platform's Structure and Filter strings with the first
            // letter upper-cased, and the rest use each controller's own caption. Every link
            // targets that controller's list task with the "/" path.
            return new List<LedgerRelatedLink>
            {
                new LedgerRelatedLink(
                    MiroLin.Web.SR.Structure.UpperFirst(),
                    ControllerTools.GetListTaskLink(typeof(CashRcnStatsByDateStructureController), "/")),
                new LedgerRelatedLink(
                    MiroLin.Web.SR.Filter.UpperFirst(),
                    ControllerTools.GetListTaskLink(typeof(CashRcnStatsByDateFilterController), "/")),
                new LedgerRelatedLink(
                    WebLocalizationHelper.GetControllerCaption(
                        typeof(BRADEREX.Cash.Web.Controllers.ManualRcn.ManualRcnController)),
                    ControllerTools.GetListTaskLink(typeof(BRADEREX.Cash.Web.Controllers.ManualRcn.ManualRcnController), "/")),
                new LedgerRelatedLink(
                    WebLocalizationHelper.GetControllerCaption(
                        typeof(CashRcnProcessParamsController)),
                    ControllerTools.GetListTaskLink(typeof(CashRcnProcessParamsController), "/")),
                new LedgerRelatedLink(
                    WebLocalizationHelper.GetControllerCaption(
                        typeof(ManualRcnBnkFlowResultController)),
                    ControllerTools.GetListTaskLink(typeof(ManualRcnBnkFlowResultController), "/"))
            };
        }
    }
}
