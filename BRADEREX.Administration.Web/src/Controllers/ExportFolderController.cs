/*
 * Standard edit controller for export folders, where ExportFolder serves as both entity and view
 * model, so every action and card behavior comes from the base edit controller and its injected
 * helper.
 */
using BRADEREX.Administration.Web.Models.ExportImport;
using MiroLin.Tech.BL.ExportImport;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.Web.ActionFilters;
using System;
using System.Web.Mvc;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.Administration.Web.Controllers
{
    public class ExportFolderController : BaseEditController<ExportFolder, ExportFolder, long, ExportFolderIndexModel, ConfiguredCardModel<ExportFolderViewModelConfigurator>, ExportFolderRights>
    {
        public ExportFolderController(Lazy<IBaseEditControllerHelper<ExportFolder, ExportFolder, long>> controllerHelper) : base(controllerHelper) { }
    }
}
