/*
 * Returns the localized caption of a controller instance by passing its runtime type to
 * WebLocalizationHelper.GetControllerCaption; a null controller throws.
 */
using System;
using MiroLin.Web.Controllers.BaseController;

namespace ALRIMEX.Web.Main.Localization
{
    public static class ControllerLocalizationExtender
    {
        public static string GetControllerLocalizedName(this IxnedorBaseController controller)
        {
            if (controller == null)
                throw new ArgumentNullException("controller");

            return WebLocalizationHelper.GetControllerCaption(controller.GetType());
        }
    }
}
