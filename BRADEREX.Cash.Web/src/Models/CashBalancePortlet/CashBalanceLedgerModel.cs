/*
 * Supplies the cash balance ledger grid with the URLs it needs to reload data, load items, refresh
 * filters and filter descriptions, and create or edit structures and filters. Each URL comes from
 * ControllerTools.GetControllerActionLink, given an expression that names an action on one of
 * three cash balance controllers.
 */
using ALRIMEX.Web.Main.Models.SimpleGrid;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Models;
using MiroLin.Web.Controllers.Tools;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data.Portlets;
using ALRIMEX.Web.Main.Controllers.Widgets;
using BRADEREX.Cash.Web.Models.Balances;

namespace BRADEREX.Cash.Web.Models.CashBalancePortlet
{
    /// <summary>
    /// The class only overrides URL getters, so all other grid behaviour comes from
    /// BaseSimpleGridLedgerModel.
    /// </summary>
    public class CashBalanceLedgerModel :  BaseSimpleGridLedgerModel
    {
        /// <summary>
        /// The first five URLs point at CashBalanceController, and each expression passes fixed
        /// null or zero arguments.
        /// </summary>
        public override string GetReloadQFUrl() => ControllerTools.GetControllerActionLink<Controllers.CashBalanceController>(c => c._ReloadQF(null, null));
        public override string GetReloadFiltersUrl() => ControllerTools.GetControllerActionLink<Controllers.CashBalanceController>(c => c.UpdateFiltersList(0));
        public override string GetReloadUrl() => ControllerTools.GetControllerActionLink<Controllers.CashBalanceController>(c => c._Reload(null, null, null, 0, 0));
        public override string GetItemsUrl() => ControllerTools.GetControllerActionLink<Controllers.CashBalanceController>(c => c._Items(null, null, null, 0, 0));
        public override string GetFilterDescriptionUrl() => ControllerTools.GetControllerActionLink<Controllers.CashBalanceController>(c => c.GetFilterDescription(null, null));
        /// <summary>
        /// Structure edit and create actions live on their own controller, separate from the grid
        /// data actions.
        /// </summary>
        public override string GetEditStructureUrl() => ControllerTools.GetControllerActionLink<Controllers.CashBalanceStructureController>(c => c.Edit(0, null));
        public override string GetCreateStructureUrl() => ControllerTools.GetControllerActionLink<Controllers.CashBalanceStructureController>(c => c.Create(null));
        /// <summary>
        /// The filter edit and create URLs follow the same pattern as the structure pair but target
        /// CashBalanceFilterController.
        /// </summary>
        public override string GetEditFilterUrl() => ControllerTools.GetControllerActionLink<Controllers.CashBalanceFilterController>(c => c.Edit(0, null));
        public override string GetCreateFilterUrl() => ControllerTools.GetControllerActionLink<Controllers.CashBalanceFilterController>(c => c.Create(null));
    }
}
