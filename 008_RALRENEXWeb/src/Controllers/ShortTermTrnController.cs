using System;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.BL.Serialization;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers.BaseController;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Transactions;
using RALRENEX.Web.Models.Transactions.ShortTerm;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Controllers
{
	/// <summary>
	/// Shared controller of the short-term transactions (term deposits, straight loans, discounts, bond credits):
	/// the schedule is recalculated from the posted card and shown through the transaction's own schedule model.
	/// </summary>
	public abstract class ShortTermTrnController<TTrn, TVM, TGridModel, TCardModel, TTax, TFee, TPenalty, TSchedule, TScheduleModel, TFileStore, TRights>
		: TransactionController<TTrn, TVM, TSchedule, TGridModel, TCardModel, TFileStore, TRights>
		where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, ITrnWithRenegotiations, IEntityWithAttachments<TFileStore>, new()
		where TVM : TTrn, IShortTermTransactionVM<TScheduleModel>, IEntityWithAttachments<TFileStore>, new()
		where TGridModel : BaseReadOnlyModel<TVM, long>
		where TCardModel : MiroLin.Web.Models.CardModel.DefaultCardModel, new()
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
		where TScheduleModel : IBasePaymentScheduleModel
		where TFileStore : IEntityWithAttachment<AttachedFileStore>, new()
		where TRights : MiroLin.Tech.BL.Security.FunctionalRightsContainer, MiroLin.Tech.BL.Security.Rights.ICRUDRights
	{
		protected ITransactionControllerHelper Helper => _helper.Value;
		private readonly Lazy<ITransactionControllerHelper> _helper;

		protected ShortTermTrnController(Lazy<IEntityWithAttachmentsControllerHelper<TTrn, TVM, long, TFileStore>> controllerHelper,
			Lazy<ITransactionControllerHelper> helper)
			: base(controllerHelper)
		{
			_helper = helper;
		}

		/// <summary>The schedule shown on the card, built by the transaction's own ToScheduleModel.</summary>
		protected abstract IBasePaymentScheduleModel GetScheduleModel(TTrn entity);

		/// <summary>Whether the card lets the user change the predetermined flag of the rates.</summary>
		protected virtual bool PredeterminedFlagIsVariable() => true;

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
				var model = ModelState.IsValid
					? new { errorStatus = "succeed", message = "" }
					: new { errorStatus = "failed", message = string.Join(string.Concat(",", Environment.NewLine), GetModelStateErrorList()) };
				return JSON.SerializeObject(model, new Newtonsoft.Json.JsonConverter[] { new Newtonsoft.Json.Converters.StringEnumConverter() });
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

		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			ViewData.AddCustomCardScript("shortTermProperties",
				$"window.editableMode = 1; window.predeterminedIsVariable = {(PredeterminedFlagIsVariable() ? "true" : "false")};");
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
