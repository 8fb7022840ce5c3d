/*
 * Serves as the shared base for the long-term transaction controllers. Schedule recalculation, the
 * card check before saving and the renegotiation start date all come unchanged from
 * TrnWithScheduleController. The generic constraints tie the transaction to its setup, payment,
 * schedule and view-model types so that the base can map and recalculate them. The only behaviour
 * added here is one script on the edit card.
 */
using System;
using MiroLin.Tech.BL;
using MiroLin.Web;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Transactions.Term;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Controllers
{
	/// <summary>
	/// Shared controller of the long-term transactions (term loans, term borrowings):
	/// the schedule is recalculated from the posted card and shown through the transaction's own schedule model.
	/// </summary>
	public abstract class LongTermTrnController<TTrn, TVM, TGridModel, TCardModel, TTax, TFee, TPenalty, TSetup, TPayment, TSchedule, TScheduleModel, TPaymentModel, TFileStore, TRights>
		: TrnWithScheduleController<TTrn, TVM, TSchedule, TGridModel, TCardModel, TFileStore, TRights>
		where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>, ITrnWithRenegotiations, IEntityWithAttachments<TFileStore>, new()
		where TVM : TTrn, ITermTransactionVM<TScheduleModel, TPaymentModel>, IEntityWithAttachments<TFileStore>, new()
		where TGridModel : BaseReadOnlyModel<TVM, long>
		where TCardModel : MiroLin.Web.Models.CardModel.DefaultCardModel, new()
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
		where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
		where TPayment : TermTrnPayment<TTrn>
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
		where TScheduleModel : IBasePaymentScheduleModel
		where TPaymentModel : IBasePaymentScheduleModel
		where TFileStore : IEntityWithAttachment<AttachedFileStore>, new()
		where TRights : MiroLin.Tech.BL.Security.FunctionalRightsContainer, MiroLin.Tech.BL.Security.Rights.ICRUDRights
	{
		/// <summary>
		/// Both lazy helpers pass unchanged to the base, which keeps the transaction helper behind
		/// its Helper property.
		/// </summary>
		protected LongTermTrnController(Lazy<IEntityWithAttachmentsControllerHelper<TTrn, TVM, long, TFileStore>> controllerHelper,
			Lazy<ITransactionControllerHelper> helper)
			: base(controllerHelper, helper)
		{
		}

		protected override void InitializeScriptsForEdit()
		{
			// The base runs first, so the shared card scripts are still registered before this
			// one.
			base.InitializeScriptsForEdit();
			// Unlike the short-term controller, this card writes only the editable mode and no
			// predetermined flag.
			ViewData.AddCustomCardScript("longTermProperties",
				"window.editableMode = 1;");
		}
	}
}
