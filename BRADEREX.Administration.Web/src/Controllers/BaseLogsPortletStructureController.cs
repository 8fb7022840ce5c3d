/*
 * Edit controller for the saved column structure of the base logs portlet. It loads the structure
 * through the generic edit base and forces its lazy Columns and EntitySpecificParameters
 * collections to load. It then evicts both the wrapper and the entity from the NHibernate session,
 * so the card works on detached objects.
 */
using BRADEREX.Administration.Web.Models.BaseLogsPortlet;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards.BaseLogsPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Logging;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using NHibernate;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using System;

namespace BRADEREX.Administration.Web.Controllers
{
    /// <summary>
    /// Uses the same "BASE_LOG" code as the portlet controller, but under the setup-analysis
    /// category.
    /// </summary>
    [ControllerTaskCategory(typeof(SetupAnalysisCategoryAdm), MiroLin.BL.EntityUsage.EntityUsage.AllPossible, false, null, "BASE_LOG", 31)]
    [DisplayEntityName("EntityName_BaseLogPortletStructure", typeof(MiroLin.Tech.BL.SR))]
    public class BaseLogsPortletStructureController : BaseEditController<BaseLogsPortletStructure, BaseLogsPortletStructure, long, BaseEntityUnboundStructureIndexModel<BaseLog, BaseLogsPortletStructure>, ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<BaseLogsPortletStructure>>, BaseLogsPortletRights>
    {
        public BaseLogsPortletStructureController(Lazy<IBaseEditControllerHelper<BaseLogsPortletStructure, BaseLogsPortletStructure, long>> filterControllerHelper) : base(filterControllerHelper)
        {
        }

        protected override object GetEntityForEdit(long id)
        {
            // The cast expects the base to return an EntityWithExtenders wrapper. Any other type
            // throws InvalidCastException.
            var result = (EntityWithExtenders<BaseLogsPortletStructure, long>)base.GetEntityForEdit(id);
            // The card draws the columns and parameters after the eviction below, so they are
            // loaded while the session still holds the structure.
            NHibernateUtil.Initialize(result.Entity.Columns);
            NHibernateUtil.Initialize(result.Entity.EntitySpecificParameters);
            var sesHelper = IocContainer.Get<ISessionHelper>();
            // After eviction the session stops tracking both objects, so changes made to them are
            // not flushed automatically. Touching a lazy member that was not initialized above
            // would then fail.
            sesHelper.Evict(result);
            sesHelper.Evict(result.Entity);
            return result;
        }
    }
}
