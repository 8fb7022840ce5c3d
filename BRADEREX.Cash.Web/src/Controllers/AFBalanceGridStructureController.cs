/*
 * Edits the row and column structure of the balance grid as a CashGridStructureVM card. It loads
 * the card script on edit and binds new and edited entities to the CashFlow settings path with the
 * "AF_BALANCE_GRID" suffix. Unlike the filter card, it writes no field defaults. On edit, only the
 * wrapper returned by the base class is evicted from the session, not the inner structure.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.Web.Models.ActualForecastBalances;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
	[DisplayEntityName("AFBalanceAnalysisGridStructure", typeof(SR))]
	[ControllerTaskCategory(typeof(BL.Modularity.SetupAnalysisCategoryCash), EntityUsage.AllPossible, false, null, "AF_BALANCE_GRID", 8)]
	public class AFBalanceGridStructureController(
				Lazy<IBaseEditControllerHelper<CashGridStructure, CashGridStructureVM, long>> controllerHelper) :
		BaseEditController<CashGridStructure, CashGridStructureVM, long, AFBalanceGridStructureIndexModel, ConfiguredCardModel<AFBalanceGridStructureViewModelConfigurator>, CashGridRights>(controllerHelper)
	{
		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			ViewData.AddCardScript("cashStructCard");
		}

		/// <summary>
		/// Only the settings path and suffix are set here, so every stored structure field reaches
		/// the card unchanged.
		/// </summary>
		private static EntityWithExtenders<CashGridStructureVM, long> FillEntityProjectionSettingsDefaults(EntityWithExtenders<CashGridStructureVM, long> entity)
		{
			return entity.SetPathAndSuffix((typeof(CashFlow)), "AF_BALANCE_GRID");
		}

		protected override object GetEntityForCreate() => FillEntityProjectionSettingsDefaults((EntityWithExtenders<CashGridStructureVM, long>)base.GetEntityForCreate());

		protected override object GetEntityForEdit(long id)
		{
			var entity = (EntityWithExtenders<CashGridStructureVM, long>)base.GetEntityForEdit(id);
			// Only the wrapper is detached. The inner CashGridStructureVM is left as the base
			// loaded it.
			IocContainer.Get<ISessionHelper>().Evict(entity);
			return FillEntityProjectionSettingsDefaults(entity);
		}
	}
}
