using System.Collections.Generic;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Modularity;
using JetBrains.Annotations;
using MiroLin.BL.Localization;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Core;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    [ControllerTaskCategory(typeof(ManagementCategoryAuth))]
    [DisplayEntityName("Delegations", typeof(SR))]
    public class WidgetsController : IxnedorBaseController
    {
        /// <summary>
        /// The cache varies by every parameter, by user and by controller name, so one user's
        /// widget is never served to another.
        /// </summary>
        [CustomOutputCacheFilter(VaryByParam = "*", VaryByCustom = "user;controllername")]
        [ReadOnlyContext]
        public PartialViewResult GetWidget([NotNull]string widgetName)
        {
            // Every named request value, query string and form alike, is passed to the widget; a key
            // repeated across sources appears once in AllKeys with the values joined.
            var dic = new Dictionary<string, string>();

            foreach (var key in Request.Params.AllKeys)
            {
                if (key != null)
                {
                    dic.Add(key, Request.Params[key]);
                }
            }

            return this.GetWidgetCompleteView(widgetName, dic);
        }
    }
}
