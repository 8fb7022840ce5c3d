/*
 * Defines when fields of a movable leasing deal form become read-only. It does this with one
 * fluent chain of rules. Each rule pairs a condition on the deal with the fields it locks and the
 * message explaining why. The conditions look at settlement status, a newer version, actual flows
 * and the kind of renegotiation. Properties.EndDate is exempt from the actual-flows rule, but the
 * change-participants, change-currency and change-on-date rules still name it.
 */
using MiroLin.BL.Validation.Editability;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.Web.Models.Transactions
{
    using SR = RALRENEX.BL.SR;

	/// <summary>
	/// All rules live in the single chain returned by Configure, so a new rule is one more
	/// SetRule2BeReadOnly, ApplyAlways, field selection and WithExplainMessage group appended to
	/// it.
	/// </summary>
	public class MovableLeasingVMEditability : EntityEditabilityBuilder<MovableLeasingVM>
    {
        /// <summary>
        /// Each rule marks its fields read-only whenever its condition holds; ApplyAlways attaches
        /// no extra condition to the rule.
        /// </summary>
        protected override IEntityEditabilityBuilderInitial<MovableLeasingVM> Configure()
        {
            // Example: a new initial deal (Id 0) keeps Company editable, and any saved or
            // renegotiated deal locks it. Counterparty stays open for a new deal or a
            // change-participants renegotiation, unless that deal is also early redemption, carry
            // forward or change currency. Penalties open only under early redemption. Regulated
            // interests open only under change on date, early redemption or change currency. The
            // zero-coupon rule reads PrevVersion with ?., so with no previous version the
            // comparison is false and that rule does not lock the calculation mode.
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
                    t => t.Fees,
                    t => t.Properties.EndDate,
                    t => t.Interests,
                    t => t.Amortizations,
                    t => t.Taxes,
                    t => t.InitialFlowIsActual,
                    t => t.AmortizationFlowIsActual,
                    t => t.SideBPartyType,
                    t => t.ValidateCounterparty,
                    t => t.RecalculateSchedule,
					t => t.ScheduleModel)
				.WithExplainMessage(SR.ErrorCantUpdateTransactionWithActualFlows)

                .SetRule2BeReadOnly(t => t.Id != 0 || !t.IsInitialTransaction())
                .ApplyAlways()
                .ForFields(t => t.Participants.Company)
				.WithExplainMessage(SR.ErrorCantUpdateTransactionWithActualFlows)

				.SetRule2BeReadOnly(t => !((t.Id == 0 || t.IsChangeParticipants()) && !t.IsEarlyRedemption() && !t.IsCarryForward() && !t.IsChangeCurrency()))
                .ApplyAlways()
                .ForFields(t => t.Participants.Counterparty)
				.WithExplainMessage(SR.ErrorCantUpdateTransactionWithActualFlows)

                .SetRule2BeReadOnly(t => !t.IsInitialTransaction() && !t.IsChangeOnDate() && !t.IsChangeParticipants())
                .ApplyAlways()
                .ForFields(
                    t => t.Setup.IntercoAccounts,
                    t => t.Setup.BankAccounts,
                    t => t.Setup.IntercoChart,
                    t => t.Setup.IntercoFlowsType)
				.WithExplainMessage(SR.ErrorCantUpdateTransactionWithActualFlows)

                .SetRule2BeReadOnly(t => t.IsChangeParticipants())
                .ApplyAlways()
                .ForFields(
                    t => t.Properties.EndDate,
                    t => t.Setup.AdjustInterests,
                    t => t.Setup.Deferment)
                .WithExplainMessage(SR.ErrorCantUpdateTransactionWithActualFlows)

                .SetRule2BeReadOnly(t => t.IsChangeCurrency())
                .ApplyAlways()
                .ForFields(
                    t => t.Properties.EndDate)
                .WithExplainMessage(SR.ErrorCantUpdateTransactionWithActualFlows)

                .SetRule2BeReadOnly(t => !t.IsInitialTransaction() && !t.IsChangeCurrency())
                .ApplyAlways()
                .ForFields(
                    t => t.Properties.TrnCcy)
				.WithExplainMessage(SR.ErrorCantUpdateTransactionWithActualFlows)

                .SetRule2BeReadOnly(t => t.IsChangeOnDate())
                .ApplyAlways()
                .ForFields(
                    t => t.Properties.EndDate)
                .WithExplainMessage(SR.ErrorCantUpdateTransactionWithActualFlows)

                .SetRule2BeReadOnly(t => t.IsCarryForward())
                .ApplyAlways()
                .ForFields(
                    t => t.Properties.StartDate)
                .WithExplainMessage("Start Date can't be updated in Carry Forward renegotiation.")

                .SetRule2BeReadOnly(t => !t.IsInitialTransaction() && !t.IsCarryForward())
                .ApplyAlways()
                .ForFields()
                .WithExplainMessage("Some of fields can't be updated for such Renegotiation.")

                .SetRule2BeReadOnly(t => !t.IsEarlyRedemption())
                .ApplyAlways()
                .ForFields(t => t.Penalties)
                .WithExplainMessage("Penalties could be updated only in Early Redemption renegotiation.")

                .SetRule2BeReadOnly(t => !t.IsChangeOnDate() && !t.IsEarlyRedemption() && !t.IsChangeCurrency())
                .ApplyAlways()
                .ForFields(
                    t => t.RegulatedInterests,
                    t => t.RegulatedInterests.CalculationMode)
                .WithExplainMessage("Regulated Interests can't be updated for this transaction.")

                .SetRule2BeReadOnly(t => t.PrevVersion?.Interests.CalculationMode == InterestsCalculationMode.ZeroCoupon)
                .ApplyAlways()
                .ForFields(
                    t => t.RegulatedInterests.CalculationMode)
                .WithExplainMessage("Regulated Interests calc mode can't be changed because Initial Transaction use Zero Coupon.");
        }
    }
}
