/*
 * Declares the CreditLineSchedule counterpart of the authorization-line controller, with the same
 * base class and category attribute. Only the entity and index model type arguments differ.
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

	/// <summary>
	/// HiddenCategory and EntityUsage.AllPossible are the only per-controller settings besides the
	/// generic arguments.
	/// </summary>
	[ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.AllPossible)]
	public class CreditLineScheduleController : BaseReadOnlyWithExtentionsController<CreditLineSchedule,
		long, CreditLineScheduleIndexModel, DefaultCardModel<CreditLineSchedule, long>, AllRights>
	{
		/// <summary>
		/// The Lazy wrapper defers creating the helper until its Value is first accessed.
		/// </summary>
		public CreditLineScheduleController(Lazy<IBaseGridControllerHelper<CreditLineSchedule, long>> controllerHelper)
			: base(controllerHelper)
		{
		}
	}
}
