/*
 * Serves the edit card for heavy job portlet structures, keeping the inherited edit behaviour and
 * changing only how one structure is fetched. GetEntityForEdit takes the wrapper the base class
 * returns and forces the structure's Columns and EntitySpecificParameters collections to load. It
 * then detaches both the wrapper and the structure from the NHibernate session before handing the
 * wrapper back.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using NHibernate;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using Controller = System.Web.Mvc.Controller;

namespace BRADEREX.Administration.Web.Controllers
{
    [DisplayEntityName(nameof(MiroLin.Tech.BL.SR.EntityName_HeavyJobPortletStructure), typeof(MiroLin.Tech.BL.SR))]
    [ControllerTaskCategory(typeof(SetupAnalysisCategoryAdm), EntityUsage.AllPossible, false, null, "Batch_Task", 21)]
    public class HeavyJobStructureController : BaseEditController<HeavyJobPortletStructure, HeavyJobPortletStructure, long, BaseEntityUnboundStructureIndexModel<HeavyJob, HeavyJobPortletStructure>, ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<HeavyJobPortletStructure>>, HeavyJobPortletRights>
    {
        public HeavyJobStructureController(Lazy<IBaseEditControllerHelper<HeavyJobPortletStructure, HeavyJobPortletStructure, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        protected override object GetEntityForEdit(long id)
        {
            // The base result is cast to the wrapper type, so any other type throws
            // InvalidCastException here, before anything is loaded or evicted.
            EntityWithExtenders<HeavyJobPortletStructure, long> result = (EntityWithExtenders<HeavyJobPortletStructure, long>)base.GetEntityForEdit(id);
            // The card draws the columns and parameters after the eviction below, so they are
            // loaded while the session still holds the structure.
            NHibernateUtil.Initialize(result.Entity.Columns);
            NHibernateUtil.Initialize(result.Entity.EntitySpecificParameters);

            // Eviction goes through the session helper taken from the container. The second call
            // needs that same helper to also implement ISesWrapper, so that the structure itself,
            // not only its wrapper, is detached.
            ISessionHelper sesHelper = IocContainer.Get<ISessionHelper>();
            sesHelper.Evict(result);
            ((ISesWrapper)sesHelper).Evict((object)result.Entity);

            return result;
        }
    }
}
