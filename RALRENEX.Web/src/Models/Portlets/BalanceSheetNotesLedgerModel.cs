/*
 * Supplies the URLs a simple-grid ledger page calls back to. Each override builds a lambda naming
 * a controller action and asks ControllerTools for its link. Grid reload, item, quick-filter,
 * filter-list and filter-description actions are on BalanceSheetNotesController, while structure
 * editing and filter editing point at two separate controllers.
 */
using System.Linq.Expressions;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using RALRENEX.Web.Controllers;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace RALRENEX.Web.Models.Portlets
{
    public class BalanceSheetNotesLedgerModel : BaseSimpleGridLedgerModel
    {
        public override string GetReloadQFUrl()
        {
            // The lambda is only captured as an expression tree here; its null arguments just fill
            // the parameter list so the expression can name the action.
            Expression<System.Action<BalanceSheetNotesController>> expression = c => c._ReloadQF(null, null);
            return ControllerTools.GetControllerActionLink(expression);
        }

        public override string GetReloadFiltersUrl()
        {
            Expression<System.Action<BalanceSheetNotesController>> expression = c => c.UpdateFiltersList(0);
            return ControllerTools.GetControllerActionLink(expression);
        }

        public override string GetReloadUrl()
        {
            // _Reload and _Items both take five arguments, so a change to either signature means
            // changing these placeholder lists too, or this will not compile.
            Expression<System.Action<BalanceSheetNotesController>> expression = c => c._Reload(null, null, null, 0, 0);
            return ControllerTools.GetControllerActionLink(expression);
        }

        public override string GetItemsUrl()
        {
            Expression<System.Action<BalanceSheetNotesController>> expression = c => c._Items(null, null, null, 0, 0);
            return ControllerTools.GetControllerActionLink(expression);
        }

        public override string GetFilterDescriptionUrl()
        {
            Expression<System.Action<BalanceSheetNotesController>> expression = c => c.GetFilterDescription(null, null);
            return ControllerTools.GetControllerActionLink(expression);
        }

        public override string GetEditStructureUrl()
        {
            Expression<System.Action<BalanceSheetNotesStructureController>> expression =
                c => c.Edit(0, null);
            return ControllerTools.GetControllerActionLink(expression);
        }

        public override string GetCreateStructureUrl()
        {
            Expression<System.Action<BalanceSheetNotesStructureController>> expression =
                c => c.Create(null);
            return ControllerTools.GetControllerActionLink(expression);
        }
        /// <summary>
        /// Filter Edit and Create mirror the structure pair above: Edit takes a numeric id plus one
        /// more argument, Create takes one.
        /// </summary>
        public override string GetEditFilterUrl()
        {
            Expression<System.Action<BalanceSheetNotesFilterController>> expression =
                c => c.Edit(0, null);
            return ControllerTools.GetControllerActionLink(expression);
        }

        public override string GetCreateFilterUrl()
        {
            Expression<System.Action<BalanceSheetNotesFilterController>> expression =
                c => c.Create(null);
            return ControllerTools.GetControllerActionLink(expression);
        }
    }
}
