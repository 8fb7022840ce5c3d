/*
 * Health-check endpoints that skip the auth check and answer with the plain text "OK" or "NOK".
 * Web always answers OK, Batch checks that the batch task executor status is above zero, and OData
 * and PWA probe their configured URLs through HttpServiceInspector.
 */
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tech.BL.Config;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Logging;

namespace ALRIMEX.Web.Main.Controllers
{
    public class AreYouReadyController : IxnedorBaseController
    {
        [SkipAuthCheckAttribute]
        public ActionResult Web()
        {
            return StatusResult(true);
        }

        [SkipAuthCheckAttribute]
        public ActionResult Batch()
        {
            // A status of zero or any negative value reports NOK.
            return StatusResult(MiroLin.Tech.BL.PlatformManagement.PlatformManagement.Instance.BatchTaskExecutorStatus > 0);
        }

        [SkipAuthCheckAttribute]
        public ActionResult OData()
        {
            return StatusResult(HttpServiceInspector.IsActive(ConfigProvider.TenantsConfig.ODataUrlPath));
        }
        
        [SkipAuthCheckAttribute]
        public ActionResult PWA()
        {
            return StatusResult(HttpServiceInspector.IsActive(ConfigProvider.TenantsConfig.PWAHttpsUrlPath));
        }

        ActionResult StatusResult(bool isOK) => Content(isOK ? "OK" : "NOK");
    }
}
