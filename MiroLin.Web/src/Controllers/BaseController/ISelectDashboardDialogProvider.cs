using System.Web;
using System.Web.Mvc;

namespace MiroLin.Web.Controllers.BaseController
{
	/// <summary>
	/// Returns the dialog markup as a string; its wording depends on the dialog type.
	/// </summary>
	public interface ISelectDashboardDialogProvider
	{
		string SelectDashboardDialog( HttpContextBase httpContext, ControllerContext controllerContext, SelectDashboardDialogType dialogType );
	}

	public enum SelectDashboardDialogType
	{
		/// <summary>
		/// Undefined is 0, the default value of the enum.
		/// </summary>
		Undefined,

		/// <summary>
		/// Strings like SelectDashboardDialog.cshtml
		/// </summary>
		SaveGridAsLink,

		/// <summary>
		/// Strings like SelectDashboardDialog.cshtml
		/// </summary>
		SaveCardAsLink,

		/// <summary>
		/// Strings like SelectDashboardDialog.cshtml
		/// </summary>
		SaveGridAsPortlet,

		/// <summary>
		/// Strings like DashboardForm.cshtml
		/// </summary>
		SaveChartAsWidget
	}
}
