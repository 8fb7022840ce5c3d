/*
 * Holds the data an automatic-balancing ledger view needs: the current filter, the saved filter
 * configurations, a balances grid, a transfers grid and the user's actions, plus static links to
 * controller actions. The group and row models pair an entity or account with balances keyed by
 * date. The ledger constructor takes the filter, filter list, balances grid and actions from the
 * caller, but builds the transfers grid itself.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models.Payment;
using MiroLin.BL;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Models.TaskModel;
namespace BRADEREX.Cash.Web.Models.AutomaticBalancing
{
    public class AutomaticBalancingLedgerModel
    {
        public AutomaticBalancingFilter Filter { get; }
        public IEnumerable<TaskConfigurationItem> FiltersList { get; }
        /// <summary>
        /// Each link is an expression-bodied static property, so it is rebuilt from the controller
        /// action expression on every read rather than cached.
        /// </summary>
        public static string GetItemsUrl => ControllerTools.GetControllerActionLink<AutomaticBalancingController>(x => x.Items(null, null));
		public static string ReloadGridUrl => ControllerTools.GetControllerActionLink<AutomaticBalancingController>(x => x.ReloadGrid(null));
        public static string ReloadFilterUrl => ControllerTools.GetControllerActionLink<AutomaticBalancingController>(x => x.ReloadFilter(null));
        public static string BalanceAllAccountsUrl => ControllerTools.GetControllerActionLink<AutomaticBalancingController>(x => x.BalanceAllAccounts(null, null, null));
        public static string BalanceInsidePoolsUrl => ControllerTools.GetControllerActionLink<AutomaticBalancingController>(x => x.BalanceInsidePools(null, null, null));
        public static string BalanceBetweemPoolsUrl => ControllerTools.GetControllerActionLink<AutomaticBalancingController>(x => x.BalanceBetweenPools(null, null, null, null));
        public static string SaveNewTransfersUrl => ControllerTools.GetControllerActionLink<AutomaticBalancingController>(x => x.SaveNewTransfers(null));
        public static string ValidateTransferUrl => ControllerTools.GetControllerActionLink<AutomaticBalancingController>(x => x.ValidateTransfer(null));
        public static string PopUpEditUrl => ControllerTools.GetControllerActionLink<AutomaticBalancingController>(x => x.PopUpEdit(null));
        public static string ReloadFiltersUrl => ControllerTools.GetControllerActionLink<AutomaticBalancingController>(x => x.UpdateFiltersList(0));
		/// <summary>
		/// The edit and create links are keyed by the full type name of AutomaticBalancingFilter,
		/// so renaming or moving that class changes both links.
		/// </summary>
		public static string EditFilterUrl => ControllerTools.GetEditTaskLink(typeof(AutomaticBalancingFilter).FullName, "/");
		public static string CreateFilterUrl => ControllerTools.GetCreateTaskLink(typeof(AutomaticBalancingFilter).FullName, "/");



		public AutomaticBalancingGridModel BalancesGridModel { get; }
		public BalancingTransferGridModel TransfersGridModel { get; }
        public UserActionsModel UserActionsModel { get; }

        public AutomaticBalancingLedgerModel(
            AutomaticBalancingFilter filter,
			IEnumerable<TaskConfigurationItem> filtersList,
			AutomaticBalancingGridModel balGridModel,
            UserActionsModel userActionModel)
        {
            this.Filter = filter;
            this.FiltersList = filtersList;
            this.BalancesGridModel = balGridModel;
            // The transfers grid is never passed in; each ledger model gets its own new,
            // default-constructed grid.
            TransfersGridModel = new BalancingTransferGridModel();
            this.UserActionsModel = userActionModel;
        }
    }
    /// <summary>
    /// Collects the row models shown under one entity.
    /// </summary>
    public class AutomaticBalancingGroupModel
    {
        public ISelectByEntity Entity { get; set; }
        public IEnumerable<AutomaticBalancingRowModel> RowModels { get; set; }
    }

    public class AutomaticBalancingRowModel
    {
		public bool IsPivot { get; set; }

        public BRADEREX.GeneralSetup.BL.AccountBaseCompany Account { get; set; }
        /// <summary>
        /// Keys use the default DateTime equality, so a lookup finds a balance only when both date
        /// and time-of-day match exactly, for example midnight versus noon on the same day are
        /// different keys.
        /// </summary>
        public IDictionary<DateTime, decimal> BalancesByDates { get; set; }
    }
}
