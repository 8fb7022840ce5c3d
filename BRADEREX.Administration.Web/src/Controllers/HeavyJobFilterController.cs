/*
 * Edits a heavy-job portlet filter through the shared edit controller base. The entity loaded for
 * the edit card goes through the session helper's Evict before it is returned. The edit scripts
 * add the base portlet filter card script, plus a custom script that sets window.layoutListUrl to
 * the link of the portlet controller's LayoutConfigurationList action.
 */
using System.Text;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using BRADEREX.Administration.Web.Models.HeavyJobPortlet;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.Web.Models.CardModel;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Web.Controllers;
using MiroLin.Tech.BL.Modularity;

namespace BRADEREX.Administration.Web.Controllers
{
  [DisplayEntityName("EntityName_HeavyJobPortletFilter", typeof(SR))]
  [ControllerTaskCategoryAttribute(typeof(SetupAnalysisCategoryAdm), MiroLin.BL.EntityUsage.EntityUsage.AllPossible, false, null, "Batch_Task", 20)]
  public class HeavyJobFilterController : BaseEditController<HeavyJobPortletFilter, HeavyJobPortletFilterVM, long, HeavyJobPortletFilterIndexModel, 
    ConfiguredCardModel<HeavyJobPortletFilterVmConfigurator>, HeavyJobPortletRights>
  {
    public HeavyJobFilterController(System.Lazy<IBaseEditControllerHelper<HeavyJobPortletFilter, HeavyJobPortletFilterVM, long>> controllerHelper) : base(controllerHelper) { }

    protected override object GetEntityForEdit(long id)
    {
      // The cast fails at runtime if the base result is not of the extender type.
      var hjFilter = (EntityWithExtenders<HeavyJobPortletFilterVM, long>)base.GetEntityForEdit(id);
      IocContainer.Get<ISessionHelper>().Evict(hjFilter);
      return hjFilter;
    }

    protected override void InitializeScriptsForEdit()
    {
      base.InitializeScriptsForEdit();
      JavascriptHelper.AddCardScript(ViewData, "basePortletFilterCard");

      var sb = new StringBuilder();
      // The lambda only names the action for link generation, with 0 as the argument recorded in
      // the expression; TrimEnd strips any trailing slashes from the generated link.
      string urlRequest = ControllerTools.GetControllerActionLink<HeavyJobPortletController>(c => c.LayoutConfigurationList(0)).TrimEnd('/');
      // Produces the script text window.layoutListUrl = '<link>', with the link wrapped in single
      // quotes.
      sb.Append("window.layoutListUrl = ").Append('\'').Append(urlRequest).Append('\'');
      JavascriptHelper.AddCustomCardScript(ViewData, "customFilterCardScripts", sb.ToString());
    }
  }
}
