/*
 * Edits the saved filters of the balance grid as CashGridFilter cards. On edit, the card gets the
 * grid controller's layout-list URL as a global script variable. Every entity handed to the card,
 * whether new or loaded, goes through FillEntityProjectionSettingsDefaults. That method fixes the
 * view type and the four inclusion flags and binds the settings to the CashFlow path with the
 * grid's suffix. Loaded entities are evicted from the session before those values are written.
 */
using System;
using System.Text;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.ActualForecastBalances;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
	[DisplayEntityName("AFBalanceAnalysisGridFilter", typeof(SR))]
	[ControllerTaskCategory(typeof(BL.Modularity.SetupAnalysisCategoryCash), EntityUsage.AllPossible, false, null, "AF_BALANCE_GRID", 7)]
	public class AFBalanceGridFilterController(Lazy<IBaseEditControllerHelper<CashGridFilter, CashGridFilter, long>> controllerHelper) :
		BaseEditController<CashGridFilter, CashGridFilter, long, AFBalanceGridFilterIndexModel, ConfiguredCardModel<AFBalanceGridFilterViewModelConfigurator>, CashGridRights>(controllerHelper)
	{
		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			ViewData.AddCardScript("cashFilterCard");

			var sb = new StringBuilder();
			// The link is built from an expression over the grid controller's
			// LayoutConfigurationList action, and its trailing slash is trimmed before it is
			// exposed as window.layoutListUrl for the card script.
			var url = ControllerTools.GetControllerActionLink<AFBalanceGridController>(x => x.LayoutConfigurationList(0)).TrimEnd('/');
			sb.Append("window.layoutListUrl = '").Append(url).Append('\'');
			ViewData.AddCustomCardScript("cashFilterCardScripts", sb.ToString());
		}

		/// <summary>
		/// Runs on both create and edit, so a stored filter is always shown with the classic view
		/// and with actual, confirmed, original and all rows switched on, whatever values it was
		/// saved with.
		/// </summary>
		private static EntityWithExtenders<CashGridFilter, long> FillEntityProjectionSettingsDefaults(EntityWithExtenders<CashGridFilter, long> entity)
		{
			entity.Entity.ViewType = CashViewType.Classic;
			entity.Entity.IncludeActual = entity.Entity.IncludeConfirmed = entity.Entity.IncludeOriginal = entity.Entity.ShowAllRows = true;

			// The CashFlow type and the "AF_BALANCE_GRID" suffix tie these settings to the same
			// key that the grid controller's task category uses.
			return entity.SetPathAndSuffix((typeof(CashFlow)), "AF_BALANCE_GRID");
		}

		protected override object GetEntityForCreate() => FillEntityProjectionSettingsDefaults((EntityWithExtenders<CashGridFilter, long>)base.GetEntityForCreate());

		protected override object GetEntityForEdit(long id)
		{
			var entity = (EntityWithExtenders<CashGridFilter, long>)base.GetEntityForEdit(id);
			// Both the wrapper and its inner filter are evicted before the defaults overwrite the
			// loaded values, so those changes are made on objects the session no longer tracks.
			IocContainer.Get<ISessionHelper>().Evict(entity);
			IocContainer.Get<ISessionHelper>().Evict(entity.Entity);
			return FillEntityProjectionSettingsDefaults(entity);
		}
	}
}
