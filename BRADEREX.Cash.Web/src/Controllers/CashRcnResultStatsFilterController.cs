/*
 * Serves the edit card for the reconciliation result statistics filter. Access is checked with
 * CashRcnResultStatsRights, and the controller is listed under the cash setup analysis task
 * category with order value 30. It adds to the base script setup a filter card script and an
 * inline script that passes a layout list link to the page. When it loads an entity for editing,
 * it evicts that entity before returning it.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using System.Linq.Expressions;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet;
using MiroLin.Web.Controllers;
using Model = BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet.CashRcnResultStatsFilterIndexModel;

namespace BRADEREX.Cash.Web.Controllers
{
	[ControllerTaskCategory(typeof(SetupAnalysisCategoryCash), EntityUsage.AllPossible, false, null, "CSH_RCN_RES_STATS", 30)]
	public class CashRcnResultStatsFilterController : BaseEditController<CashRcnResultStatsFilter, CashRcnResultStatsFilter, long, Model,
		ConfiguredCardModel<CashRcnResultStatsFilterVmConfigurator>, CashRcnResultStatsRights>
	{
		public CashRcnResultStatsFilterController(Lazy<IBaseEditControllerHelper<CashRcnResultStatsFilter, CashRcnResultStatsFilter, long>> filterControllerHelper) :
			base(filterControllerHelper)
		{
		}

		protected override void InitializeScriptsForEdit()
		{
			// The base scripts are registered first, so the filter card scripts are added after
			// them.
			base.InitializeScriptsForEdit();

			JavascriptHelper.AddCardScript(ViewData, "basePortletFilterCard");

			var sb = PooledStringBuilder.Get();
			// The link points at LayoutConfigurationList with an argument of 0, and any trailing
			// slash is removed.
			var layoutListUrl = ControllerTools.GetControllerActionLink<CashRcnResultStatsController>(t => t.LayoutConfigurationList(0)).TrimEnd("/");
			sb.Append("window.layoutListUrl = '").Append(layoutListUrl).Append('\'');

			// GetStringAndRelease hands the builder back to the pool, so sb must not be used after
			// this call.
			JavascriptHelper.AddCustomCardScript(ViewData, "rcnResStatsFilterCardScripts", sb.GetStringAndRelease());
		}

		protected override object GetEntityForEdit(long id)
		{
			// Throws InvalidCastException if the base returns anything other than this extender
			// wrapper.
			var entityEx = (EntityWithExtenders<CashRcnResultStatsFilter, long>)base.GetEntityForEdit(id);
			// Both the extender wrapper and the wrapped entity are evicted here, as on the
			// structure screen.
			IocContainer.Get<ISessionHelper>().Evict(entityEx);
			IocContainer.Get<ISessionHelper>().Evict(entityEx.Entity);
			return entityEx;
		}
	}

}
