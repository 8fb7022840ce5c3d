using System;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using RALRENEX.BL.Setup;
using RALRENEX.Web.Models.Schedule;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Controllers
{
	/// <summary>
	/// Shared edit controller of the financing lines (credit and authorization lines): the line's schedule is recalculated
	/// from the posted card and shown through the line's own schedule model.
	/// </summary>
	public abstract class FinLineController<TFinLine, TVM, TSchedule, TGridModel, TCardModel, TRights>
		: BaseEditController<TFinLine, TVM, long, TGridModel, TCardModel, TRights>
		where TFinLine : BaseFinancialLine<TFinLine, TSchedule>, new()
		where TVM : TFinLine, new()
		where TSchedule : RALRENEX.BL.Data.FinLines.Schedule.FinLineSchedule<TFinLine>
		where TGridModel : BaseReadOnlyModel<TVM, long>
		where TCardModel : MiroLin.Web.Models.CardModel.DefaultCardModel, new()
		where TRights : MiroLin.Tech.BL.Security.FunctionalRightsContainer, MiroLin.Tech.BL.Security.Rights.ICRUDRights
	{
		protected FinLineController(Lazy<IBaseEditControllerHelper<TFinLine, TVM, long>> controllerHelper)
			: base(controllerHelper)
		{
		}

		/// <summary>The schedule shown on the card, built by the line's own ToScheduleModel.</summary>
		protected abstract IBasePaymentScheduleModel GetScheduleModel(TFinLine entity);

		/// <summary>
		/// Maps the posted card onto a detached copy of the line, recalculates its schedule and answers the schedule grid
		/// (nothing is written to the database).
		/// </summary>
		public virtual ActionResult RecalculateSchedule(EntityWithExtenders<TVM, long> entityWithExtenders) => DoRecalculateSchedule(entityWithExtenders, false);

		/// <summary>Same as RecalculateSchedule, the repository recalculating the whole schedule.</summary>
		public virtual ActionResult RecalculateScheduleAll(EntityWithExtenders<TVM, long> entityWithExtenders) => DoRecalculateSchedule(entityWithExtenders, true);

		/// <summary>Answers JSON with errorStatus "succeed" or "failed" and the model state's errors (the posted card's check before saving).</summary>
		public virtual ActionResult Validate(EntityWithExtenders<TVM, long> entityWithExtenders)
		{
			var result = CustomTaskController.DoActionWithJsonStatus(() =>
			{
				ValidateDeletedExtenders(ControllerHelper.GetBusinessEntityWithExtenders(entityWithExtenders));
				return CardCheck.Answer(ModelState.IsValid, GetModelStateErrorList());
			});
			return Content(result, "application/json");
		}

		protected virtual ActionResult DoRecalculateSchedule(EntityWithExtenders<TVM, long> entityWithExtenders, bool recalcAll)
		{
			if (entityWithExtenders == null)
				throw new ArgumentNullException(nameof(entityWithExtenders));

			var session = IocContainer.Get<ISessionHelper>();
			session.Evict1stLevelCacheByType<TFinLine>();
			var repo = IocContainer.Get<IFinLineRepository<TFinLine>>();
			var entity = repo.Get(entityWithExtenders.Entity.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations) ?? repo.CreateNewTemplate();
			session.Evict(entity);
			IocContainer.Get<IMapperHelper>().GlobalMapper.Map<TVM, TFinLine>(entityWithExtenders.Entity, entity);
			repo.RecalculateSchedule(entity, recalcAll);
			return PartialView("_PaymentScheduleGrid", GetScheduleModel(entity));
		}
	}
}
