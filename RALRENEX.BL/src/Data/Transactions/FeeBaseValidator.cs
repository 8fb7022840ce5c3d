/*
 * Declares validation for flat fees: Amount and AppliedRate must be above zero, and currency,
 * account and flow code are required. An instance-level check adds field-bound messages and
 * returns false if any of them fails.
 */
using System.Linq.Expressions;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation.CustomValidation.Core;
using RALRENEX.BL.Setup.Accounts;
using SR = RALRENEX.BL.SR;

namespace RALRENEX.BL.Data.Transactions
{
    public class FeeBaseValidator<T, TOwner>
        : ValidationDefEx<T>
        where T : FlatFeeBase<TOwner>
        where TOwner : IEntity
    {
        public FeeBaseValidator()
        {
            this.DefineComparison(x => x.Amount).Compare(Relation.GreaterThan, decimal.Zero);
            this.DefineComparison(x => x.AppliedRate).Compare(Relation.GreaterThan, decimal.Zero);

            this.Define(x => x.Ccy).NotNullable();
            this.Define(x => x.Account).NotNullable();
            this.Define(x => x.FlowCode).NotNullable();

            this.ValidateInstance.By((fee, validationContext) =>
            {
                bool isValid = true;

                // A null FlowCode makes the left side null, which is not Debit, so the fee gets
                // this message as well as the not-null one.
                if (fee.FlowCode?.FlowSubcategory.Direction != TrxDirection.Debit)
                {
                    isValid = false;
                    validationContext.AddInvalid(SR.ValidationErrFeeFlowCodeDebit, (T x) => x.FlowCode);
                }

                // When the fee currency differs from the account master's currency, a quotation
                // place is required. If Ccy and Account are both null, the ids compare equal and
                // nothing is reported. The message is bound to RateQuote, not QP.
                if (fee.Ccy?.Id != fee.Account?.Master.Currency.Id && fee.QP == null)
                {
                    isValid = false;
                    validationContext.AddInvalid(string.Format(Cult.Inv(), MiroLin.Tech.BL.SR.FieldOfEntityIsMandatoryError,
                        SR.QuotationPlace, SR.FlatFee), (T a) => a.RateQuote);
                }

                return isValid;
            });
        }
    }
}
