/*
 * Edits the statistics portlet's column structure. After the base loads the structure for editing,
 * its Columns and EntitySpecificParameters collections are loaded. Then the wrapper and the
 * structure are evicted from the session, so the card works from the detached objects.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using MiroLin.Web.Controllers;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL.Localization;
using NHibernate;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    /// <summary>
    /// Shares the task code "RCN_RES_STATS" with the portlet controller but is listed under the
    /// setup analysis category.
    /// </summary>
    [DisplayEntityName("RcnResStatsStructure", typeof(SR))]
    [ControllerTaskCategory(typeof(SetupAnalysisCategoryRec), EntityUsage.None, false, null, "RCN_RES_STATS", 31)]
    public class RcnResultStatsStructureController  : BaseEditController<RcnResultStatsStructure, RcnResultStatsStructure, long,
        BaseEntityUnboundStructureIndexModel<RcnBnkGlResult, RcnResultStatsStructure>, ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<RcnResultStatsStructure>>, RcnResultStatsRights>
    {

        public RcnResultStatsStructureController(Lazy<IBaseEditControllerHelper<RcnResultStatsStructure, RcnResultStatsStructure, long>> filterControllerHelper) : base(filterControllerHelper)
        {
        }

        protected override object GetEntityForEdit(long id)
        {
            // The cast needs the base result to be an EntityWithExtenders of this structure type.
            // Otherwise it throws InvalidCastException.
            var result = (EntityWithExtenders<RcnResultStatsStructure, long>)base.GetEntityForEdit(id);
            // The card draws the columns and parameters after the eviction below, so they are
            // loaded while the session still holds the structure.
            NHibernateUtil.Initialize(result.Entity.Columns);
            NHibernateUtil.Initialize(result.Entity.EntitySpecificParameters);
            // One resolved helper does both evictions, the wrapper first and then the entity it
            // holds.
            var sessionHelper = IocContainer.Get<ISessionHelper>();
            sessionHelper.Evict(result);
            sessionHelper.Evict(result.Entity);
            return result;
        }
    }
}
