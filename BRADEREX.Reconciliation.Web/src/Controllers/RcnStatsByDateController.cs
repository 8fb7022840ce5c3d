/*
 * Shows reconciliation statistics per period as a grid portlet over RcnBnkGlResult records.
 * GetBaseStructure gives the default column layout, which holds only Bnk_ columns.
 * UpdateStructureByFilter then removes columns the current filter makes meaningless, falls back to
 * a lone period column if nothing is left, and only then hands the structure to the base class.
 * Opening the index view registers the shared grid script, and the ledger offers links to the
 * related structure, filter, manual reconciliation, process parameter and result lists.
 */
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using System;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.Web.Controllers {

  /// <summary>
  /// Portlet controller whose display name comes from the SR resource RcnStatsByDate and whose task
  /// category attribute carries the code "RCN_STATS_BY_DATE".
  /// </summary>
  [DisplayEntityName(nameof(BL.SR.RcnStatsByDate), typeof(BL.SR))]
  [ControllerTaskCategory(typeof(PortletCategoryRec), EntityUsage.None, false, null, "RCN_STATS_BY_DATE", 20)]
  public class RcnStatsByDateController : BasePortletController<
    RcnBnkGlResult, long,
    RcnStatsByDateDto, RcnStatsByDateModel,
    RcnStatsByDateFilter, RcnStatsByDateFilterModel,
    RcnStatsByDateStructure, RcnStatsByDateRights
    > {

    /// <summary>
    /// All four dependencies arrive as Lazy wrappers and are passed to the base unchanged; nothing
    /// is resolved in the constructor.
    /// </summary>
    public RcnStatsByDateController(
      Lazy<IBaseFilterControllerHelper<RcnBnkGlResult, long, RcnStatsByDateFilter, RcnStatsByDateFilterModel>> filterControllerHelper,
      Lazy<IEntityProjectionSettingsRepository<RcnStatsByDateStructure>> structureRepo,
      Lazy<IEntityProjectionSettingsRepository<RcnStatsByDateFilter>> filterRepo,
      Lazy<IBaseDataLoader<RcnStatsByDateFilter, RcnStatsByDateDto, RcnStatsByDateStructure>> dataLoader)
      : base(filterControllerHelper, structureRepo, filterRepo, dataLoader) {
    }

    protected override void InitializeScriptForIndex() {
      // The base registration runs first so the portlet script is added after whatever the base
      // class registers.
      base.InitializeScriptForIndex();
      JavascriptHelper.AddGridScript(ViewData, "rcnStatsPortlets");
    }

    /// <summary>
    /// The base class calls this factory for the ledger model it renders, so the portlet gets
    /// RcnStatsByDateLedgerModel instead of a generic one.
    /// </summary>
    protected override BaseSimpleGridLedgerModel CreateLedgerInstance() => new RcnStatsByDateLedgerModel();

    /// <summary>
    /// Builds the eight default columns with orders 1 to 8. colsOrders starts at 1 for the period
    /// name, and each pre-increment gives the next column the following order, ending at 8 for
    /// Bnk_RecToRemaining.
    /// </summary>
    protected override RcnStatsByDateStructure GetBaseStructure() {
      var colsOrders = 1;

      var res = new RcnStatsByDateStructure();
      res.Columns.Add(EntityUnboundStructureField.Create(colsOrders, nameof(RcnStatsByDateDto.FriendlyPeriodName)));
      res.Columns.Add(EntityUnboundStructureField.Create(++colsOrders, nameof(RcnStatsByDateDto.Bnk_NotRecOnStartCount)));
      res.Columns.Add(EntityUnboundStructureField.Create(++colsOrders, nameof(RcnStatsByDateDto.Bnk_ImportedCount)));
      res.Columns.Add(EntityUnboundStructureField.Create(++colsOrders, nameof(RcnStatsByDateDto.Bnk_EntriesCount)));
      // This code and Bnk_RecToRemaining are literal strings, not nameof, so the compiler will not
      // flag a mismatch if the matching names change.
      res.Columns.Add(EntityUnboundStructureField.Create(++colsOrders, "Bnk_ArAndMrReconciledMultiInfo"));
      res.Columns.Add(EntityUnboundStructureField.Create(++colsOrders, nameof(RcnStatsByDateDto.Bnk_ArAndMrReconciled)));
      res.Columns.Add(EntityUnboundStructureField.Create(++colsOrders, nameof(RcnStatsByDateDto.Bnk_Remaining)));
      res.Columns.Add(EntityUnboundStructureField.Create(++colsOrders, "Bnk_RecToRemaining"));
      return res;
    }

    /// <summary>
    /// Edits the passed structure in place and returns whatever the base returns. Both arguments
    /// must be non-null, and filter.BTCs must be non-null because its Count is read.
    /// </summary>
    protected override RcnStatsByDateStructure UpdateStructureByFilter(RcnStatsByDateFilter filter, RcnStatsByDateStructure structure) {
      if (filter is null) {
        throw new ArgumentNullException(nameof(filter));
      }

      if (structure is null) {
        throw new ArgumentNullException(nameof(structure));
      }

      // columns is the structure's own collection, so every RemoveWhere below changes the
      // structure itself, not a copy.
      var columns = structure.Columns;
      // By transaction date only entry counts apply; imported, start/end not-reconciled and remaining
      // counts belong to the operation period and are removed for both sides.
      if (filter.DateFilterType == RcnStatsDateFilterType.TrnDate) {
        //удаляем колонки не относящиеся к периоду операций
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Bnk_ImportedCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Bnk_NotRecOnStartCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Bnk_NotRecOnEndCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Bnk_Remaining), StringComparison.InvariantCulture));

        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_ImportedCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_NotRecOnStartCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_NotRecOnEndCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_Remaining), StringComparison.InvariantCulture));
      } else {
        // Any DateFilterType other than TrnDate removes only the entry count columns for both
        // sides, the reverse of the branch above, so each mode shows one kind of count.
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Bnk_EntriesCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_EntriesCount), StringComparison.InvariantCulture));
      }

      // A non-empty BTCs filter removes every Opp_ column, including the two with literal codes.
      // Only Bnk_ columns and the period name can survive, whichever date branch ran.
      if (filter.BTCs.Count > 0) {
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_ImportedCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_NotRecOnStartCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_NotRecOnEndCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_EntriesCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_Remaining), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_AutoReconciledCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_ArAndMrReconciled), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, "Opp_ArAndMrReconciledMultiInfo", StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, nameof(RcnStatsByDateDto.Opp_ManualReconciledCount), StringComparison.InvariantCulture));
        columns.RemoveWhere(t => string.Equals(t.PredefinedColCode, "Opp_RecToRemaining", StringComparison.InvariantCulture));
      }

      // Keeps the grid from having no columns. For example, a saved structure holding only
      // Bnk_ImportedCount under a TrnDate filter loses its one column and gets FriendlyPeriodName
      // back with order 1.
      if (columns.Count == 0) {
        columns.Add(EntityUnboundStructureField.Create(1, nameof(RcnStatsByDateDto.FriendlyPeriodName)));
      }

      // The base runs last, so it only sees the pruned columns.
      return base.UpdateStructureByFilter(filter, structure);
    }

    /// <summary>
    /// Returns five links. The structure and filter links use SR captions with the first letter
    /// upper-cased, and the other three use each target controller's caption. Every URL comes from
    /// GetListTaskLink with the "/" argument.
    /// </summary>
    protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks() {
      return new List<LedgerRelatedLink>() {
        new LedgerRelatedLink(MiroLin.Tools.StringExtentions.UpperFirst(MiroLin.Web.SR.Structure), MiroLin.Web.Controllers.Tools.ControllerTools.GetListTaskLink(typeof(RcnStatsByDateStructureController), "/")),
        new LedgerRelatedLink(MiroLin.Tools.StringExtentions.UpperFirst(MiroLin.Web.SR.Filter), MiroLin.Web.Controllers.Tools.ControllerTools.GetListTaskLink(typeof(RcnStatsByDateFilterController), "/")),
        new LedgerRelatedLink(ALRIMEX.Web.Main.Localization.WebLocalizationHelper.GetControllerCaption(typeof(ManualRcn.ManualRcnController)), MiroLin.Web.Controllers.Tools.ControllerTools.GetListTaskLink(typeof(ManualRcn.ManualRcnController), "/")),
        new LedgerRelatedLink(ALRIMEX.Web.Main.Localization.WebLocalizationHelper.GetControllerCaption(typeof(RcnProcessParamsController)), MiroLin.Web.Controllers.Tools.ControllerTools.GetListTaskLink(typeof(RcnProcessParamsController), "/")),
        new LedgerRelatedLink(ALRIMEX.Web.Main.Localization.WebLocalizationHelper.GetControllerCaption(typeof(RcnBnkGlResultController)), MiroLin.Web.Controllers.Tools.ControllerTools.GetListTaskLink(typeof(RcnBnkGlResultController), "/"))
      };
    }
  }
}
