/*
 * Validates payment transfer templates. Code and Description must be non-empty and within the
 * mapped column lengths, and Code must be unique. An instance check then rejects a template that
 * holds only defaults, and after that rejects a transaction type outside the payment category. The
 * first failing instance check adds one message and returns false.
 */
#region using directives
using NHibernate.Validator.Cfg.Loquacious;

using MiroLin.BL.Validation;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;

using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Data.Transaction;

#endregion

namespace BRADEREX.Cash.BL.Data.Payment
{
	#region public class PaymentTransferTemplateValidator
	public class PaymentTransferTemplateValidator : ValidationDefEx<PaymentTransferTemplate>
	{
		#region public constructors
		public PaymentTransferTemplateValidator()
		{
			Define(x => x.Code).NotEmpty().And.MaxLength(10);
			// Adds a unique-index rule on Code, so a second template with the same Code fails
			// validation.
			DefineUniqueIndex(x => x.Code);
			Define(x => x.Description).NotEmpty().And.MaxLength(125);
			ValidateInstance.By(
				(e, ctx) =>
				{
					// Rejects a template that holds only defaults. A null TrnDate, or one equal to
					// today in UTC, counts as unset.
					if (string.IsNullOrWhiteSpace(e.GeneralInfo.Type?.Code)
						&& string.IsNullOrWhiteSpace(e.GeneralInfo.Description)
						&& e.Participants.InPrty == null && e.Participants.AccToDb == null && e.Participants.DebID == null && e.Participants.BenPrty == null && e.Participants.AccToCr == null && e.Participants.CreID == null
						&& e.Properties.TrnAmount == decimal.Zero
						&& e.Properties.CntrvAmount == decimal.Zero
						&& e.Properties.TrnCcy == null
						&& e.Properties.CntrvCcy == null
						&& (e.Properties.TrnDate == null || e.Properties.TrnDate.Value.Date == DateTimeHelper.UtcNow.Date)
						&& e.Properties.Purpose == BRADEREX.Cash.BL.Setup.Payment.PaymenttTransferPurposeType.None
						&& e.Properties.EconomicType == null
						&& e.Properties.Country == null)
					{
						ctx.AddInvalid(SR.ErrAtLeastOneTemplatePropertyShouldBeSet);
						return false;
					}
					// This runs only for a template that is not all defaults. A null Type passes,
					// so a template may leave the transaction type open.
					if (e.GeneralInfo.Type != null && e.GeneralInfo.Type.Category != CashTransactionCategory.Payment)
					{
						ctx.AddInvalid(SR.ErrWrongTransactionTypeCategory);
						return false;
					}
					return true;
				});
		}
		#endregion
	}
	#endregion
}
