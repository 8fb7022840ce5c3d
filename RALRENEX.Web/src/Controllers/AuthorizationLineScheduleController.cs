/*
 * Declares a web controller for AuthorizationLineSchedule records keyed by long. All of its
 * behaviour comes from the generic base class through the type arguments it supplies: index model,
 * default card model and AllRights. It adds no members of its own.
 */
namespace RALRENEX.Web.Controllers
{
	using MiroLin.BL.EntityUsage;
	using MiroLin.Tech.BL.Security.Rights;
	using MiroLin.Web.Controllers;
	using MiroLin.Web.Modularity;
	using MiroLin.Web.Models.CardModel;
	using RALRENEX.BL.Data.FinLines.Schedule;
	using RALRENEX.Web.Models.Schedule;
	using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
	using System;

	[ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.AllPossible)]
	public class AuthorizationLineScheduleController : BaseReadOnlyWithExtentionsController<AuthorizationLineSchedule,
		long, AuthorizationLineScheduleIndexModel, DefaultCardModel<AuthorizationLineSchedule, long>, AllRights>
	{
		/// <summary>
		/// Hands the helper to the base wrapped in Lazy, so the helper is built only when its Value
		/// is first read.
		/// </summary>
		public AuthorizationLineScheduleController(Lazy<IBaseGridControllerHelper<AuthorizationLineSchedule, long>> controllerHelper)
			: base(controllerHelper)
		{
		}
	}
}
