/*
 * Serves the edit card for the result statistics structure, whose index model pairs the structure
 * with RcnBnkFlowResult. It shares the filter's task code and uses the next order value, 31. When
 * it loads an entity for editing, it forces the lazy collections to load and then evicts the
 * wrapper and the entity.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using NHibernate;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;

namespace BRADEREX.Cash.Web.Controllers
{
	[DisplayEntityName("RcnResStatsStructure", typeof(SR))]
	[ControllerTaskCategory(typeof(SetupAnalysisCategoryCash), EntityUsage.AllPossible, false, null, "CSH_RCN_RES_STATS", 31)]
	public class CashRcnResultStatsStructureController : BaseEditController<CashRcnResultStatsStructure, CashRcnResultStatsStructure, long, BaseEntityUnboundStructureIndexModel<RcnBnkFlowResult, CashRcnResultStatsStructure>, ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<CashRcnResultStatsStructure>>, CashRcnResultStatsRights>
	{
		public CashRcnResultStatsStructureController(Lazy<IBaseEditControllerHelper<CashRcnResultStatsStructure, CashRcnResultStatsStructure, long>> filterControllerHelper) :
			base(filterControllerHelper)
		{
		}

		protected override object GetEntityForEdit(long id)
		{
			// The same cast rule applies here: any other returned type throws.
			var resEntity = (EntityWithExtenders<CashRcnResultStatsStructure, long>)base.GetEntityForEdit(id);
			// The card draws the columns and parameters after the eviction below, so they are
			// loaded while the session still holds the structure.
			NHibernateUtil.Initialize(resEntity.Entity.Columns);
			NHibernateUtil.Initialize(resEntity.Entity.EntitySpecificParameters);
			// The session helper is resolved once and used for both evictions.
			var session = IocContainer.Get<ISessionHelper>();
			// The wrapper is evicted before the entity, in the same order as in the filter
			// controller.
			session.Evict(resEntity);
			session.Evict(resEntity.Entity);
			return resEntity;
		}
	}
}
