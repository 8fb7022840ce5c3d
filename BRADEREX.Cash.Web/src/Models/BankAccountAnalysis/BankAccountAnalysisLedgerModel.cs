/*
 * Backs the bank account analysis ledger view by bundling the current report filter, the lists of
 * saved filters and structures, the user actions and two grid models. The constructor stores what
 * it is given and builds the grids, so every instance is fully populated once created. The static
 * properties supply the action links the page calls to load items, reload the grid or filter,
 * validate, and generate or save premiums, plus links for editing or creating filters and
 * structures.
 */
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models.CashFlowModels;
using MiroLin.BL;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.TaskModel;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models.BankAccountAnalysis
{
    public class BankAccountAnalysisLedgerModel
    {
        public BankAccountAnalysisGridModel GridModel { get; }

        public PremiumsGridModel PremiumsGridModel { get; }

        public BankAccountAnalysisRptFilter Filter { get; }

        public IEnumerable<TaskConfigurationItem> FiltersList { get; }

        public IEnumerable<TaskConfigurationItem> StructuresList { get; }

        public UserActionsModel UserActionsModel { get; }

        /// <summary>
        /// Each link property is expression-bodied, so its URL is rebuilt on every read rather than
        /// cached; the null or zero argument in each lambda only fills the action's parameter slot
        /// in the expression.
        /// </summary>
        public static string GetItemsUrl =>
            ControllerTools.GetControllerActionLink<BankAccountAnalysisController>(c => c.Items(null));

        public static string ReloadGridUrl =>
            ControllerTools.GetControllerActionLink<BankAccountAnalysisController>(c => c.ReloadGrid(null));

        public static string ReloadFilterUrl =>
            ControllerTools.GetControllerActionLink<BankAccountAnalysisController>(c => c.ReloadFilter(null));

        public static string ValidateFilterUrl =>
            ControllerTools.GetControllerActionLink<BankAccountAnalysisController>(c => c.ValidateFilter(null));

        public static string ReloadFiltersUrl =>
            ControllerTools.GetControllerActionLink<BankAccountAnalysisController>(c => c.UpdateFiltersList(0));

        public static string GeneratePremiumsUrl =>
            ControllerTools.GetControllerActionLink<BankAccountAnalysisController>(c => c.GeneratePremiums(null));

        public static string SavePremiumsUrl =>
            ControllerTools.GetControllerActionLink<BankAccountAnalysisController>(c => c.SavePremiums(null));

        public static string ValidateUrl =>
            ControllerTools.GetControllerActionLink<BankAccountAnalysisController>(c => c.Validate(null));

        public static string PopUpEditUrl =>
            ControllerTools.GetControllerActionLink<BankAccountAnalysisController>(c => c.PopUpEdit(null));

        /// <summary>
        /// The filter edit and create links are keyed by the filter type's full name instead of a
        /// controller action, with "/" passed as the second argument.
        /// </summary>
        public static string EditFilterUrl =>
            ControllerTools.GetEditTaskLink(typeof(BankAccountAnalysisRptFilter).FullName, "/");

        public static string CreateFilterUrl =>
            ControllerTools.GetCreateTaskLink(typeof(BankAccountAnalysisRptFilter).FullName, "/");

        /// <summary>
        /// Structure links target a separate controller from the one used by the link properties
        /// above.
        /// </summary>
        public static string EditViewUrl =>
            ControllerTools.GetControllerActionLink<BankAccountAnalysisStructureController>(c => c.Edit(0));

        public static string CreateViewUrl =>
            ControllerTools.GetControllerActionLink<BankAccountAnalysisStructureController>(c => c.Create());

        /// <summary>
        /// The filter list arrives as an IList but is exposed only as a read-only IEnumerable.
        /// </summary>
        public BankAccountAnalysisLedgerModel(
            BankAccountAnalysisRptFilter filter,
            IList<TaskConfigurationItem> filtersList,
            BankAccountAnalysisStructure structure,
            IEnumerable<TaskConfigurationItem> structureList,
            UserActionsModel userActionModel)
        {
            Filter = filter;
            FiltersList = filtersList;
            StructuresList = structureList;
            UserActionsModel = userActionModel;
            // Only the grid built from the structure is kept; the structure itself is not stored
            // on the model.
            GridModel = new BankAccountAnalysisGridModel(structure);
            // The premiums grid is built with no inputs, so its state does not depend on the
            // filter or structure.
            PremiumsGridModel = new PremiumsGridModel();
        }
    }
}
