/*
 * Decides which fields of a transaction view model can be edited. An abstract base builds one
 * chain of read-only rules, each made of a condition on the model, the fields it locks and the
 * message it shows. The short-term and term subclasses inherit those rules unchanged and only
 * narrow the type parameters.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Transactions.ShortTerm;
using RALRENEX.Web.Models.Transactions.Term;

namespace RALRENEX.Web.Models.Transactions
{
	using SR = RALRENEX.BL.SR;

	/// <summary>
	/// Field editability of a transaction card (the rules of MovableLeasingVMEditability that every transaction shares):
	/// a settled transaction or one with a later version is read-only, actual flows lock the deal's terms, the company is
	/// set only on a new transaction and penalties only in an early redemption.
	/// </summary>
	public abstract class TransactionVMEditability<TVM, TFileStore> : EntityEditabilityBuilder<TVM>
		where TVM : BaseTransactionDI, IBaseTransactionVM, ITrnWithRenegotiations, ITrnWithInterests, IEntityWithAttachments<TFileStore>
		where TFileStore : IEntityWithAttachment<AttachedFileStore>
	{
		/// <summary>
		/// Each SetRule2BeReadOnly call starts a new rule. ApplyAlways, the field selection and
		/// WithExplainMessage then complete it before the next rule begins.
		/// </summary>
		protected override IEntityEditabilityBuilderInitial<TVM> Configure()
		{
			// Under these rules, a deal with a later version keeps only Files open, so attachments
			// can still change. Actual flows leave only the descriptive fields, the intermediary,
			// the end date, interests and the listed flags editable. Company is locked when Id is
			// non-zero or the deal is not an initial transaction: Id 0 on an initial deal gives
			// false and stays editable, while Id 15 gives true and locks it. That company rule
			// shows the same message as the actual-flows rule.
			return this
				.SetRule2BeReadOnly(t => t.GeneralInfo.Status == DITransactionStatus.Settle)
				.ApplyAlways()
				.ForAllFields()
				.WithExplainMessage("Settled Transaction can't be updated.")

				.SetRule2BeReadOnly(t => t.HasNextVersion)
				.ApplyAlways()
				.ForAllFieldsExcept(t => t.Files)
				.WithExplainMessage("Transaction with Renegotiation can't be updated.")

				.SetRule2BeReadOnly(t => t.HasActuals())
				.ApplyAlways()
				.ForAllFieldsExcept(
					t => t.GeneralInfo.Folder,
					t => t.GeneralInfo.Portfolio,
					t => t.GeneralInfo.Description,
					t => t.GeneralInfo.Reference,
					t => t.Participants.Intermediary,
					t => t.Properties.EndDate,
					t => t.Interests,
					t => t.InitialFlowIsActual,
					t => t.AmortizationFlowIsActual,
					t => t.SideBPartyType,
					t => t.ValidateCounterparty)
				.WithExplainMessage(SR.ErrorCantUpdateTransactionWithActualFlows)

				.SetRule2BeReadOnly(t => t.Id != 0 || !t.IsInitialTransaction())
				.ApplyAlways()
				.ForFields(t => t.Participants.Company)
				.WithExplainMessage(SR.ErrorCantUpdateTransactionWithActualFlows)

				.SetRule2BeReadOnly(t => t.IsCarryForward())
				.ApplyAlways()
				.ForFields(t => t.Properties.StartDate)
				.WithExplainMessage("Start Date can't be updated in Carry Forward renegotiation.");
		}
	}

	/// <summary>
	/// Adds no rules of its own. The constraints bind TVM to the short-term transaction TTrn and to
	/// its schedule, tax, fee and penalty types.
	/// </summary>
	public class ShortTermVMEditability<TTrn, TVM, TSchedule, TScheduleModel, TTax, TFee, TPenalty, TFileStore> : TransactionVMEditability<TVM, TFileStore>
		where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>
		where TVM : TTrn, IShortTermTransactionVM<TScheduleModel>, ITrnWithRenegotiations, ITrnWithInterests, IEntityWithAttachments<TFileStore>
		where TFileStore : IEntityWithAttachment<AttachedFileStore>
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
		where TScheduleModel : IBasePaymentScheduleModel
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
	{
	}

	/// <summary>
	/// Adds no rules. The term variant also ties in the setup and payment types, and TSetup must
	/// have a parameterless constructor.
	/// </summary>
	public class TermTrnVMEditability<TTrn, TVM, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment, TScheduleModel, TPaymentModel, TFileStore> : TransactionVMEditability<TVM, TFileStore>
		where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
		where TVM : TTrn, ITermTransactionVM<TScheduleModel, TPaymentModel>, ITrnWithRenegotiations, ITrnWithInterests, IEntityWithAttachments<TFileStore>
		where TFileStore : IEntityWithAttachment<AttachedFileStore>
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
		where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
		where TPayment : TermTrnPayment<TTrn>
		where TScheduleModel : IBasePaymentScheduleModel
		where TPaymentModel : IBasePaymentScheduleModel
	{
	}
}
