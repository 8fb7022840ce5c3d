/*
 * Gathers the data a cash ledger page is built from: the quick-filter and user-action models, the
 * main grid and balancing-transfer grid models, the structure and filter lists to choose from,
 * related links and a hidden flag. Alongside these settable properties, expression-bodied getters
 * build action links through ControllerTools.GetControllerActionLink. Each getter names its target
 * action with a lambda over CashGridController, CashGridStructureController or
 * CashGridFilterController. The getters read none of the properties, so they can be called in any
 * order. Every getter is virtual, so a derived model can point any link at another action.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models.AutomaticBalancing;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Models.TaskModel;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;

namespace BRADEREX.Cash.Web.Models.CashGrid
{
    public class CashLedgerModel
    {
        public string EntityPathSuffix { get; set; }

        /// <summary>
        /// Reloading the grid and reloading the quick filter go to two separate actions, _Reload
        /// and _ReloadQF, on the same controller.
        /// </summary>
        public virtual string GetReloadUrl() => ControllerTools.GetControllerActionLink<Controllers.CashGridController>(c => c._Reload(null, null, null, 0, 0));

        public virtual string GetReloadQFUrl() => ControllerTools.GetControllerActionLink<Controllers.CashGridController>(c => c._ReloadQF(null, null));

        public virtual string GetItemsUrl() => ControllerTools.GetControllerActionLink<Controllers.CashGridController>(c => c._Items(null, null, null, null, 0));

        // The links of the grid's flow editing (ValidateTransfer, PopUpEdit, GetNewFlow, ResolveFlowsConflicts, MergeNewFlow,
        // SaveNewFlows) are left out: no controller of this version has these actions, and the CashLedger view that
        // would read the links is not in the sources.

        public virtual string GetFilterDescriptionUrl() => ControllerTools.GetControllerActionLink<Controllers.CashGridController>(c => c.GetFilterDescription(null, null));

        public CashQFModel QFModel { get; set; }

        public UserActionsModel UserActionsModel { get; set; }

        /// <summary>
        /// Editing and creating structures link to CashGridStructureController rather than the grid
        /// controller, just as the filter links below go to CashGridFilterController.
        /// </summary>
        public virtual string GetEditStructureUrl() => ControllerTools.GetControllerActionLink<CashGridStructureController>(c => c.Edit(0L));

        
        public virtual string GetCreateStructureUrl() => ControllerTools.GetControllerActionLink<CashGridStructureController>(c => c.Create());


        public virtual string GetEditFilterUrl() => ControllerTools.GetControllerActionLink<CashGridFilterController>(c => c.Edit(0L));

        public virtual string GetCreateFilterUrl() => ControllerTools.GetControllerActionLink<CashGridFilterController>(c => c.Create());

        public CashGridModel GridModel { get; set; }

        public IEnumerable<TaskConfigurationItem> StructuresList { get; set; }
        public IEnumerable<TaskConfigurationItem> FiltersList { get; set; }

        /// <summary>
        /// Refreshing the filter list stays on CashGridController, unlike editing and creating
        /// filters.
        /// </summary>
        public virtual string GetReloadFiltersUrl() => ControllerTools.GetControllerActionLink<Controllers.CashGridController>(c => c.UpdateFiltersList(0));

        public IEnumerable<MiroLin.Web.Models.LedgerRelatedLink> RelatedLinks { get; set; }

        public bool IsHidden { get; set; }

        public BalancingTransferGridModel TransfersGridModel { get; set; }
    }
}
