/*
 * Edits the column structure of the by-date statistics, the same way as the results structure
 * controller. It loads the structure for editing, loads its Columns and EntitySpecificParameters
 * collections, then evicts the wrapper and the entity from the session before the card uses them.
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
    /// Registered under the setup analysis category with task code "RCN_STATS_BY_DATE" and guarded
    /// by RcnStatsByDateRights rather than the results-statistics rights.
    /// </summary>
    [DisplayEntityName("RcnStatsByDateStructure", typeof(SR))]
    [ControllerTaskCategory(typeof(SetupAnalysisCategoryRec), EntityUsage.None, false, null, "RCN_STATS_BY_DATE", 21)]
    public class RcnStatsByDateStructureController  : BaseEditController<RcnStatsByDateStructure, RcnStatsByDateStructure, long,
        BaseEntityUnboundStructureIndexModel<RcnBnkGlResult, RcnStatsByDateStructure>, ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<RcnStatsByDateStructure>>, RcnStatsByDateRights>
    {

        public RcnStatsByDateStructureController(Lazy<IBaseEditControllerHelper<RcnStatsByDateStructure, RcnStatsByDateStructure, long>> filterControllerHelper) : base(filterControllerHelper)
        {
        }

        protected override object GetEntityForEdit(long id)
        {
            // The cast needs the base result to be an EntityWithExtenders of
            // RcnStatsByDateStructure. Otherwise it throws InvalidCastException.
            var result = (EntityWithExtenders<RcnStatsByDateStructure, long>)base.GetEntityForEdit(id);
            // The card draws the columns and parameters after the eviction below, so they are
            // loaded while the session still holds the structure.
            NHibernateUtil.Initialize(result.Entity.Columns);
            NHibernateUtil.Initialize(result.Entity.EntitySpecificParameters);
            // One resolved helper does both evictions, the wrapper first and then the structure it
            // holds.
            var sessionHelper = IocContainer.Get<ISessionHelper>();
            sessionHelper.Evict(result);
            sessionHelper.Evict(result.Entity);
            return result;
        }
    }
}
