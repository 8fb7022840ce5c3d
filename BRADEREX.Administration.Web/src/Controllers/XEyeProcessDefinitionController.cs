/*
 * Edit controller for XEye process definitions that changes the base only by adding the
 * "XEyeProcessDefinition" card script to edit and details pages. In both modes the base scripts
 * are added first and the card script after them, through one shared private method.
 */
using BRADEREX.Administration.Web.Models.XEyeProcess;
using MiroLin.BL;
using MiroLin.Web;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;
using System.Web.Mvc;
using MiroLin.Tools;

namespace BRADEREX.Administration.Web.Controllers
{
    public class XEyeProcessDefinitionController : BaseEditController<XEyeProcessDefinition, XEyeProcessDefinitionVM, long, XEyeProcessDefinitionIndexModel, ConfiguredCardModel<XEyeProcessDefinitionVMConfigurator>, XEyeProcessDefinitionRights>
    {
        public XEyeProcessDefinitionController(Lazy<IBaseEditControllerHelper<XEyeProcessDefinition, XEyeProcessDefinitionVM, long>> controllerHelper) : base(controllerHelper)
        {
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            InitializeScripts(true);
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            InitializeScripts(false);
        }

        private void InitializeScripts(bool isEdit)
        {
            JavascriptHelper.AddCardScript(ViewData, "XEyeProcessDefinition");
        }
    }
}
