/*
 * Provides the base grid ledger with the action URLs it calls for the result statistics portlet.
 * Data, reload, quick-filter, filter-list and description actions point at
 * RcnResultStatsController, and structure editing points at RcnResultStatsStructureController.
 * Each link is built from a lambda naming the controller action. Filter edit and create links are
 * task links keyed by the RcnResultStatsFilter type name.
 */
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Reconciliation.Web.Controllers;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Data;
using ALRIMEX.Web.Main.Controllers.Widgets;

namespace BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet
{
  public class RcnResultStatsLedgerModel : BaseSimpleGridLedgerModel
  {
    public override string GetReloadQFUrl()
    {
      return ControllerTools
        .GetControllerActionLink<RcnResultStatsController>(
        c =>
            c._ReloadQF(null, null));
    }


    public override string GetReloadFiltersUrl()
    {
      return ControllerTools
        .GetControllerActionLink<RcnResultStatsController>(c =>
     c.UpdateFiltersList(0));
    }


    public override string GetReloadUrl()
    {

      return ControllerTools
        .GetControllerActionLink<RcnResultStatsController>(c =>
     c._Reload(null, null, null, 0, 0));
    }


    public override string GetItemsUrl()
    {
      return ControllerTools
        .GetControllerActionLink<RcnResultStatsController>(c =>
     c._Items(null, null, null, 0, 0));
    }

    public override string GetFilterDescriptionUrl()
    {
      return ControllerTools.GetControllerActionLink<RcnResultStatsController>(c =>
        c.GetFilterDescription(null, null));
    }

    /// <summary>
    /// Editing and creating the grid structure go to a separate structure controller, not the data
    /// controller.
    /// </summary>
    public override string GetEditStructureUrl()
    {
      return ControllerTools.GetControllerActionLink<RcnResultStatsStructureController>(c =>
        c.Edit(0, null));
    }

    public override string GetCreateStructureUrl()
    {
      return ControllerTools.GetControllerActionLink<RcnResultStatsStructureController>(c =>
     c.Create(null));
    }


    /// <summary>
    /// Both filter links are built from the full type name of RcnResultStatsFilter with "/" as the
    /// second argument, so the edit and create URLs differ only in the helper used.
    /// </summary>
    public override string GetEditFilterUrl()
    {
      return ControllerTools.GetEditTaskLink(typeof(RcnResultStatsFilter).FullName, "/");
    }

    public override string GetCreateFilterUrl()
    {
      return ControllerTools.GetCreateTaskLink(typeof(RcnResultStatsFilter).FullName, "/");
    }

    
  }
}
