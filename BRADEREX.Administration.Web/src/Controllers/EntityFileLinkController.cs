/*
 * Read-only grid and card for links between files and entities, adding the "entityFileLinkCard"
 * script to the details card. GoToEntity redirects from a link to the page of the entity it points
 * to.
 */
using BRADEREX.Administration.Web.Models.ExportImport;
using System;
using System.Web.Mvc;
using MiroLin.Tech.BL.ExportImport;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using MiroLin.Web;
using MiroLin.BL;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Models;

namespace BRADEREX.Administration.Web.Controllers
{
    public class EntityFileLinkController : BaseReadOnlyWithExtentionsController<EntityFileLinkVM, long, EntityFileLinkIndexModel, ConfiguredCardModel<EntityFileLinkViewModelConfigurator>, EntityFileLinkRights>
    {
        public EntityFileLinkController(Lazy<IBaseGridControllerHelper<EntityFileLinkVM, long>> gridControllerHelper) : base(gridControllerHelper) { }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            JavascriptHelper.AddCardScript(ViewData, "entityFileLinkCard");
        }

        /// <summary>
        /// For a link whose EntityType is set and whose EntityId is 42, with the default
        /// actionName, the redirect is the URL prefix plus the action link for the type's full
        /// name, followed by "/Details/42".
        /// </summary>
        public virtual ActionResult GoToEntity(long id, string actionName = "Details")
        {
            EntityFileLink entityFileLink = IocContainer.Get<IRepository<EntityFileLink, long>>().Get(id);
            // The null-conditional covers both a missing link and a link without an entity type,
            // and either case falls back to this controller's Index.
            if (entityFileLink?.EntityType == null)
                return RedirectToAction("Index");

            string url = GetUrlPrefix() + ControllerTools.GetActionLink(entityFileLink.EntityType.FullName, actionName);
            string redirectUrl = url + "/" + actionName + "/" + entityFileLink.EntityId;
            return RedirectTo(redirectUrl);
        }
    }
}
