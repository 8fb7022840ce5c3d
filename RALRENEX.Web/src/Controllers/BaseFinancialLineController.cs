/*
 * Shows financial lines in a read-only grid. The index view comes from
 * BaseFinancialLineIndexModel, the card uses the default card model, and all behaviour is
 * inherited from the base controller.
 */
namespace RALRENEX.Web.Controllers
{
	using System;
	using MiroLin.BL;
	using MiroLin.BL.EntityUsage;
	using MiroLin.Tech.BL.Security.Rights;
	using MiroLin.Web.Controllers;
	using MiroLin.Web.Models.CardModel;
	using MiroLin.Web.Modularity;
	using RALRENEX.BL.Setup;
	using RALRENEX.Web.Models.CreditLines;
	using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

	/// <summary>
	/// The controller sits in a hidden task category with no entity usage.
	/// </summary>
	[ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.None)]
	public class BaseFinancialLineController : BaseReadOnlyWithExtentionsController<BaseFinancialLine, long, BaseFinancialLineIndexModel, DefaultCardModel<BaseFinancialLine, long>, AllRights>
	{
		public BaseFinancialLineController(Lazy<IBaseGridControllerHelper<BaseFinancialLine, long>> controllerHelper):
			base(controllerHelper)
		{
		}
	}
}
