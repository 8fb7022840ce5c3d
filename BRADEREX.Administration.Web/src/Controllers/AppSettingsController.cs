namespace BRADEREX.Administration.Web.Controllers
{
    using MiroLin.BL.Attributes;
    using MiroLin.BL.EntityUsage;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.Modularity;

    /// <summary>
    /// Контроллер настроек
    /// </summary>
    [ControllerTaskCategory(
        typeof(HiddenCategory),
        EntityUsage.AllPossible,
        false,
        null,
        "*",
        100)]
    public class AppSettingsController : MiroLin.Web.Controllers.BaseController.IxnedorBaseController
    {
    }
}
