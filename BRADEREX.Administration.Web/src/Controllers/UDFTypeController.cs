/*
 * Administers user-defined field types through the shared edit controller, customising only the
 * edit page. Before the udfTypeCard script is added, it injects a custom script that sets three
 * window globals: a maximum decimal length of 15, a decimal count of 4 and a maximum string length
 * of 512.
 */
using AutoMapper;

using BRADEREX.Administration.Web.Models.UDFType;

using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel;

using System;
using System.Linq;
using System.Text;

namespace BRADEREX.Administration.Web.Controllers
{
    public class UDFTypeController : BaseEditController<UDFType, UDFType, long, UDFTypeIndexModel, ConfiguredCardModel<UDFTypeViewModelConfigurator>, UDFTypeRights>
    {


        public UDFTypeController(Lazy<IBaseEditControllerHelper<UDFType, UDFType, long>> controllerHelper)
            : base(controllerHelper)
        {

        }



        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();

            // The limits are fixed numbers written straight into the script text, which reads as
            // three assignments in a row beginning "window.decimalMaxLength = 15;".
            var sb= new StringBuilder();

            sb.Append("window.decimalMaxLength = ").Append(15).Append(';');
            sb.Append("window.decimalsCount = ").Append(4).Append(';');
            sb.Append("window.stringMaxLen = ").Append(512).Append(';');
            JavascriptHelper.AddCustomCardScript(this.ViewData, "udfConstsSetterScript", sb.ToString());

            JavascriptHelper.AddCardScript(this.ViewData, "udfTypeCard");
        }
    }
}
