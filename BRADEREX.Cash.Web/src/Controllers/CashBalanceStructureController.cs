/*
 * Edit controller for cash balance chart structures, keyed by long. A new structure is prefilled
 * with one unbound column field for each column of the predefined grid config whose suffix is
 * CASH_BALANCE_CHART. An edited structure has its collections loaded and is then evicted from the
 * session. Both paths end in FillEntityProjectionSettingsDefaults, which sets the CashFlow type
 * and the same suffix.
 */
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.Web.Models.Balances;
using BRADEREX.Cash.Web.Models.CashBalancePortlet;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using NHibernate;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace BRADEREX.Cash.Web.Controllers
{
	[ControllerTaskCategory(typeof(SetupAnalysisCategoryCash), EntityUsage.None, savedConfigSuffix: "CASH_BALANCE_CHART", order: 4)]
	[DisplayEntityName("CashBalanceStruct", typeof(SR))]
	public class CashBalanceStructureController : BaseEditController<CashBalanceChartStructure, CashBalanceChartStructure, long, CashBalanceChartIndexModel, ConfiguredCardModel<CashBalanceChartStructureVmConfigurator>, CashBalancePortletRights>
	{
		public CashBalanceStructureController(System.Lazy<IBaseEditControllerHelper<CashBalanceChartStructure, CashBalanceChartStructure, long>> controllerHelper)
				: base(controllerHelper)
		{
		}

		private static EntityWithExtenders<CashBalanceChartStructure, long> FillEntityProjectionSettingsDefaults(EntityWithExtenders<CashBalanceChartStructure, long> entity)
		{
			return entity.SetPathAndSuffix(typeof(CashFlow), "CASH_BALANCE_CHART");
		}

		protected override object GetEntityForCreate()
		{
			var res = (EntityWithExtenders<CashBalanceChartStructure, long>) base.GetEntityForCreate();

			// First throws InvalidOperationException when no registered
			// IPredefinedCustomCellGridConfig has this suffix, so creating a structure needs such
			// a config to be registered.
			var availableColumnsForView = IocContainer.GetAll<IPredefinedCustomCellGridConfig>()
					.First(t => t.EntityPathSuffix == "CASH_BALANCE_CHART").GetColumns();
			// Fields are indexed from 0 in the config's column order; a config with columns
			// Balance and Date would give fields (0, Balance) and (1, Date).
			var i = 0;

			foreach (var col in availableColumnsForView)
			{
				(((EntityWithExtenders<CashBalanceChartStructure, long>)res).Entity).Columns.Add(EntityUnboundStructureField.Create(i++, col.Code));
			}

			return FillEntityProjectionSettingsDefaults(res);
		}

		protected override object GetEntityForEdit(long id)
		{
			var res = (EntityWithExtenders<CashBalanceChartStructure, long>) base.GetEntityForEdit(id);
			// The card draws the columns and parameters after the eviction below, so they are
			// loaded while the session still holds the structure.
			NHibernateUtil.Initialize(res.Entity.Columns);
			NHibernateUtil.Initialize(res.Entity.EntitySpecificParameters);
			var sessionhelper = IocContainer.Get<ISessionHelper>();
			// Both the wrapper and the structure entity are evicted, after the collections are
			// loaded and before the defaults are set.
			sessionhelper.Evict(res);
			sessionhelper.Evict(((EntityWithExtenders<CashBalanceChartStructure, long>) res).Entity);
			return FillEntityProjectionSettingsDefaults(res);
		}
	}
}
