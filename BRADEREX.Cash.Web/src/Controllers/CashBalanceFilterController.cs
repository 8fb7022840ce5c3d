/*
 * Edit controller for the cash balance chart filter, a CashGridFilter keyed by long. Entities for
 * create and for edit both pass through FillEntityProjectionSettingsDefaults, which tags them with
 * the CashFlow type and the CASH_BALANCE_CHART suffix also named in the task category attribute.
 * The edit card also receives the layout list link of CashBalanceController as a client variable.
 */
using System;
using System.Text;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashBalancePortlet;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Controllers.EditController;
using System.Linq;

namespace BRADEREX.Cash.Web.Controllers
{
	[ControllerTaskCategory(typeof(SetupAnalysisCategoryCash), EntityUsage.None, savedConfigSuffix: "CASH_BALANCE_CHART", order: 3)]
	[DisplayEntityName("CashBalanceFilter", typeof(SR))]
	public class CashBalanceFilterController : BaseEditController<CashGridFilter, CashGridFilter, long, CashBalanceFilterIndexModel, ConfiguredCardModel<CashBalanceFilterViewModelConfigurator>, CashBalancePortletRights>
	{
		public CashBalanceFilterController(Lazy<IBaseEditControllerHelper<CashGridFilter, CashGridFilter, long>> filterControllerHelper) : base(filterControllerHelper)
		{
		}

		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			JavascriptHelper.AddCardScript(ViewData, "basePortletFilterCard");

			var sb = new StringBuilder();
			string layoutConfigListUrl;

			// A 0 is passed as the action argument only so the link can be generated; trailing
			// slashes are then trimmed from the result.
			layoutConfigListUrl = ControllerTools.GetControllerActionLink<CashBalanceController>(c => c.LayoutConfigurationList(0));

			layoutConfigListUrl = layoutConfigListUrl.TrimEnd('/');

			// With a link such as /Cash/LayoutConfigurationList the emitted script is
			// window.layoutListUrl = '/Cash/LayoutConfigurationList', with no trailing semicolon.
			sb.Append("window.layoutListUrl = '").Append(layoutConfigListUrl).Append('\'');

			JavascriptHelper.AddCustomCardScript(ViewData, "cashBalanceFilterCardScripts", sb.ToString());
		}

		private static EntityWithExtenders<CashGridFilter, long> FillEntityProjectionSettingsDefaults(EntityWithExtenders<CashGridFilter, long> entity)
		{
			return entity.SetPathAndSuffix(typeof(BL.Data.CashFlow), "CASH_BALANCE_CHART");
		}

		protected override object GetEntityForCreate()
		{
			return FillEntityProjectionSettingsDefaults((EntityWithExtenders<CashGridFilter, long>) base.GetEntityForCreate());
		}

		protected override object GetEntityForEdit(long id)
		{
			var res = (EntityWithExtenders<CashGridFilter, long>)base.GetEntityForEdit(id);
			// The wrapper and the filter entity are both evicted before SetPathAndSuffix runs, so
			// the defaults are set on objects the session no longer holds.
			IocContainer.Get<ISessionHelper>().Evict(res);
			IocContainer.Get<ISessionHelper>().Evict(res.Entity);
			return FillEntityProjectionSettingsDefaults(res);
		}
	}
}
