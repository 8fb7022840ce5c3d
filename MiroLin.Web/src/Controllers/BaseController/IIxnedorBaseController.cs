using System.Web.Mvc;
using FluentSecurity;

namespace MiroLin.Web.Controllers.BaseController
{
    /// <summary>
    /// Hooks a controller into the FluentSecurity rights setup.
    /// </summary>
    public interface IIxnedorBaseController
    {
		/// <summary>
		/// Configures the FluentSecurity object with the FunctionalRight (section, entity or action) settings.
		/// </summary>
		/// <param name="configurator"> The instance of ConfigurationExpression.</param>
	    void ConfigSecurityRepo( ConfigurationExpression configurator );

		/// <summary>
		/// Reserved for Curriculum temporary solution (project specific).
		/// </summary>
		PartialViewResult PartialDialogView(string customDialogPartialViewName = null, object customDialogViewModel = null, string dialogMessage = null, string dialogTitle = null, bool doReloadAfterDialog = false, string mixedResultRedirectUrl = null);
    }
}
