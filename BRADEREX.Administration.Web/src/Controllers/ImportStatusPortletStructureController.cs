/*
 * Lets users edit the structure entities of the import-status portlet. An attribute places the
 * controller in a task category with a saved-config suffix and order 11, and its index model pairs
 * the structures with IncomingFile. The one override loads the structure for the edit card, forces
 * its Columns and EntitySpecificParameters collections to load, and evicts both the wrapper and
 * the inner entity before returning the wrapper.
 */
using Castle.Core.Internal;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards.ImportStatusPortlet;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Web.Controllers;
using MiroLin.Web.Logging;
using MiroLin.Web.Models.CardModel;
using NHibernate;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using System;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Controllers
{
    /// <summary>
    /// Контроллер структур портлета мониторинга импорта.
    /// </summary>
    [DisplayEntityName("EntityName_ImportStatusPortletStructure", typeof(SR))]
    [ControllerTaskCategoryAttribute(typeof(SetupAnalysisCategoryAdm), usageExceptMode: false, savedConfigSuffix: "IMPORT_STATS_PT", order: (byte)11)]
    public class ImportStatusPortletStructureController : BaseEditController<ImportStatusPortletStructure, ImportStatusPortletStructure, Int64,
        BaseEntityUnboundStructureIndexModel<MiroLin.Tech.BL.ExportImport.IncomingFile, ImportStatusPortletStructure>,
        ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<ImportStatusPortletStructure>>, ImportStatusPortletRights>
    {
        public ImportStatusPortletStructureController(Lazy<IBaseEditControllerHelper<ImportStatusPortletStructure, ImportStatusPortletStructure, Int64>>
            filterControllerHelper) : base(filterControllerHelper) { }

        protected override object GetEntityForEdit(Int64 id)
        {
            // The cast expects an EntityWithExtenders wrapper; anything else throws
            // InvalidCastException.
            var res = (EntityWithExtenders<ImportStatusPortletStructure, Int64>)base.GetEntityForEdit(id);
            // The card draws the columns and parameters after the eviction below, so they are
            // loaded while the session still holds the structure.
            NHibernateUtil.Initialize(res.Entity.Columns);
            NHibernateUtil.Initialize(res.Entity.EntitySpecificParameters);
            // One helper instance is used through two interfaces: ISessionHelper.Evict receives
            // the wrapper, and the cast to ISesWrapper evicts the inner structure. The cast throws
            // if the helper does not implement ISesWrapper.
            var sesWrapper = IocContainer.Get<ISessionHelper>();
            sesWrapper.Evict(res);
            ((ISesWrapper)sesWrapper).Evict(res.Entity);
            return res;
        }
    }
}
