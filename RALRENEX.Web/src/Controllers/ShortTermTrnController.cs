using System;
using MiroLin.Tech.BL;
using MiroLin.Web;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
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
		: TrnWithScheduleController<TTrn, TVM, TSchedule, TGridModel, TCardModel, TFileStore, TRights>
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
		protected ShortTermTrnController(Lazy<IEntityWithAttachmentsControllerHelper<TTrn, TVM, long, TFileStore>> controllerHelper,
			Lazy<ITransactionControllerHelper> helper)
			: base(controllerHelper, helper)
		{
		}

		/// <summary>Whether the card lets the user change the predetermined flag of the rates.</summary>
		protected virtual bool PredeterminedFlagIsVariable() => true;

		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			ViewData.AddCustomCardScript("shortTermProperties",
				$"window.editableMode = 1; window.predeterminedIsVariable = {(PredeterminedFlagIsVariable() ? "true" : "false")};");
		}
	}
}
