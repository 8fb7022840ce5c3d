using System;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Transactions;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Controllers
{
	/// <summary>
	/// Shared part of the short-term and long-term transactions' controllers: the schedule is recalculated from the posted card
	/// and shown through the transaction's own schedule model, and the card is checked before saving.
	/// </summary>
	public abstract class TrnWithScheduleController<TTrn, TVM, TSchedule, TGridModel, TCardModel, TFileStore, TRights>
		: TransactionController<TTrn, TVM, TSchedule, TGridModel, TCardModel, TFileStore, TRights>
		where TTrn : BaseTransactionDI, ITrnWithPrevVersion<TTrn>, ITrnWithRenegotiations, IEntityWithAttachments<TFileStore>, ITrnWithSchedule<TSchedule>, ITrnWithGlobalSchedule<TSchedule>, new()
		where TVM : TTrn, IBaseTransactionVM, IEntityWithAttachments<TFileStore>, new()
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
		where TGridModel : BaseReadOnlyModel<TVM, long>
		where TCardModel : MiroLin.Web.Models.CardModel.DefaultCardModel, new()
		where TFileStore : IEntityWithAttachment<AttachedFileStore>, new()
		where TRights : MiroLin.Tech.BL.Security.FunctionalRightsContainer, MiroLin.Tech.BL.Security.Rights.ICRUDRights
	{
		protected ITransactionControllerHelper Helper => _helper.Value;
		private readonly Lazy<ITransactionControllerHelper> _helper;

		protected TrnWithScheduleController(Lazy<IEntityWithAttachmentsControllerHelper<TTrn, TVM, long, TFileStore>> controllerHelper,
			Lazy<ITransactionControllerHelper> helper)
			: base(controllerHelper)
		{
			_helper = helper;
		}

		/// <summary>The schedule shown on the card, built by the transaction's own ToScheduleModel.</summary>
		protected abstract IBasePaymentScheduleModel GetScheduleModel(TTrn entity);

		/// <summary>
		/// Maps the posted card onto a detached copy of the transaction, recalculates its schedule and answers the schedule grid
		/// (nothing is written to the database).
		/// </summary>
		public virtual ActionResult RecalculateSchedule(EntityWithExtenders<TVM, long> entityWithExtenders) => DoRecalculateSchedule(entityWithExtenders, false);

		/// <summary>Same as RecalculateSchedule, the repository recalculating the whole schedule.</summary>
		public virtual ActionResult RecalculateScheduleAll(EntityWithExtenders<TVM, long> entityWithExtenders) => DoRecalculateSchedule(entityWithExtenders, true);

		/// <summary>
		/// Answers JSON with errorStatus "succeed" or "failed" and the model state's errors (the posted card's check before saving).
		/// </summary>
		public virtual ActionResult Validate(EntityWithExtenders<TVM, long> entityWithExtenders)
		{
			var result = CustomTaskController.DoActionWithJsonStatus(() =>
			{
				ValidateDeletedExtenders(ControllerHelper.GetBusinessEntityWithExtenders(entityWithExtenders));
				if (entityWithExtenders.Entity.Properties.TrnCcy == null)
					ModelState.AddModelError("TrnCcy", string.Format(Cult.Inv(), MiroLin.BL.SR.ValidationErrPropRequired, BRADEREX.Cash.BL.SR.TrnCcy));
				return CardCheck.Answer(ModelState.IsValid, GetModelStateErrorList());
			});
			return Content(result, "application/json");
		}

		protected virtual ActionResult DoRecalculateSchedule(EntityWithExtenders<TVM, long> entityWithExtenders, bool recalcAll)
		{
			if (entityWithExtenders == null)
				throw new ArgumentNullException(nameof(entityWithExtenders));

			var session = IocContainer.Get<ISessionHelper>();
			session.Evict1stLevelCacheByType<TTrn>();
			session.Evict1stLevelCacheByType<TSchedule>();

			var repo = IocContainer.Get<IDITransactionBaseRepository<TTrn>>();
			var entity = repo.Get(entityWithExtenders.Entity.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations) ?? repo.CreateNewTemplate();
			foreach (var schedule in entity.Schedule)
				schedule.CashFlows.ToList();
			session.Evict(entity);
			foreach (var schedule in entity.Schedule)
				session.Evict(schedule);

			IocContainer.Get<IMapperHelper>().GlobalMapper.Map<TVM, TTrn>(entityWithExtenders.Entity, entity);
			repo.RecalculateSchedule(entity, recalcAll);

			var model = GetScheduleModel(entity);
			model.Editable = !entity.IsChangeParticipants();
			return PartialView("_PaymentScheduleGrid", model);
		}

		/// <summary>A renegotiation's start date is the previous version's renegotiation date.</summary>
		protected override EntityWithExtenders<TVM, long> SetRegDateForPrevTrn(EntityWithExtenders<TVM, long> entity)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));
			if (entity.Entity.PrevVersion != null)
				entity.Entity.PrevVersion.RenegotiationDate = entity.Entity.Properties.StartDate;
			return entity;
		}
	}
}
