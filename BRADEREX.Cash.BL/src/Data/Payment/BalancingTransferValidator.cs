/*
 * Registers instance rules for balancing transfers on top of the base transfer validator. A
 * private rule checks currency, countervalue, intercompany route and fee account consistency. A
 * second rule forces the transaction type category to Balancing. A rule tagged as warnings checks
 * the linked branch and company setup, the credit identifier and the X-Eye use locks, and a
 * business-logic-only rule in delete scope clears the setup warnings held for the transaction. Two
 * overrides give the base class the credit branch country and whether the debit account owner is
 * resident.
 */
using BRADEREX.Cash.BL.Setup.Payment;
using MiroLin.BL.Validation;
using System;
using MiroLin.BL.NhibTune;
using MiroLin.BL;
using MiroLin.BL.XEye;
using NHibernate.Validator.Engine;
using NHibernate.Validator.Constraints;
using MiroLin.BL.Validation.Editability;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BalancingTransferValidator
        : PaymentTransferBaseValidator
            <BalancingTransfer
            , BalancingTransferParticipants
            , BalancingTransferProperties
            , BRADEREX.GeneralSetup.BL.AccountBaseCompany
            , BRADEREX.Cash.BL.Setup.Account2Cash
            , BRADEREX.GeneralSetup.BL.BankAccountIdentifierC
            >
    {
        public BalancingTransferValidator()
        {
            // Runs the private Validate method below, which can report several fields in one pass
            // and returns false if any check fails.
            this.ValidateInstance.By(this.Validate);

            // This rule never fails. As a side effect, it overwrites any non-Balancing category on
            // the transaction type object itself, and it leaves a null type alone.
            this.ValidateInstance.By((e, validationContext) =>
            {
                if (e.GeneralInfo.Type != null && e.GeneralInfo.Type.Category != CashTransactionCategory.Balancing)
                {
                    e.GeneralInfo.Type.Category = CashTransactionCategory.Balancing;
                }
                return true;
            });

            this.ValidateInstance.By((trn, validationContext) =>
            {
                // Transfers past Completed are no longer checked against current setup or locks; without both accounts
                // there is nothing to check (the participants' rules name the missing one).
                if (trn.LifecycleStatus > PaymentTransactionStatus.Ready || trn.Participants.AccToDb == null || trn.Participants.AccToCr == null)
                    return true;

                bool result;
                // Every check in this rule runs inside an operation context named TrnValidation,
                // which is disposed when the block ends.
                using (IocContainer.Get<IOprnContext>().AddContext("TrnValidation"))
                {
                    // The helper's result sets the starting value of result, and the later checks
                    // only ever turn it to false.
                    result = PaymentTransferBaseValidatorHelper.Validate<BalancingTransferParticipants, BalancingTransferProperties>(trn, validationContext);
                    // The masters are unproxied before the cast so that the cast to Account is
                    // applied to the underlying object.
                    var accFrm = (GeneralSetup.BL.Account)trn.Participants.AccToDb.Master.UnProxy();
                    var accTo = (GeneralSetup.BL.Account)trn.Participants.AccToCr.Master.UnProxy();

                    var branchTo = accTo.Branch;

                    // Branch setup is checked only when the credit branch is a different object
                    // from the debit branch, compared by reference. Failures are attached to
                    // Participants.AccToCr.
                    if (!object.ReferenceEquals(accFrm.Branch, branchTo) && !PaymentSetupValidatorsHelper.IsPaymentSetupValid(branchTo, out var branchSetupResults))
                    {
                        validationContext.AddInvalidLinkedSetup(branchSetupResults, branchTo, "Participants.AccToCr");
                        result = false;
                    }

                    var companyTo = accTo.AccOwner;

                    // The owning companies get the same reference test, and failures again go to
                    // Participants.AccToCr.
                    if (!object.ReferenceEquals(accFrm.AccOwner, companyTo) && !PaymentSetupValidatorsHelper.IsPaymentSetupValid(companyTo, out var companySetupResults))
                    {
                        validationContext.AddInvalidLinkedSetup(companySetupResults, companyTo, "Participants.AccToCr");
                        result = false;
                    }
                    // A separate context collects the identifier validator's messages so they can
                    // be re-reported as linked setup errors on the credit account.
                    var ctx = new NHibernate.Validator.Engine.ConstraintValidatorContext(String.Empty, String.Empty);

                    var creditId = trn.Participants.CreID;
                    if (creditId != null)
                    {
                        if (!new PaymentBankAccountIdentifierValidator().IsValid(creditId, ctx))
                        {
                            validationContext.AddInvalidLinkedSetup(ctx.InvalidMessages, accTo, "Participants.AccToCr");
                            result = false;
                        }
                    }

                    // The four lock checks are independent, so a transfer whose accounts and
                    // companies are all locked gets four messages.
                    if (accFrm.XEyeState.IsUseLocked())
                    {
                        validationContext.AddInvalid("Debit account X-Eye state inappropriate.", "Participants.AccToDb");
                        result = false;
                    }

                    if (accFrm.AccOwner.XEyeState.IsUseLocked())
                    {
                        validationContext.AddInvalid("Company to debit X-Eye state inappropriate.", "Participants.AccToDb.Master.AccOwner");
                        result = false;
                    }

                    if (accTo.XEyeState.IsUseLocked())
                    {
                        validationContext.AddInvalid("Credit account X-Eye state inappropriate.", "Participants.AccToCr");
                        result = false;
                    }

                    if (accTo.AccOwner.XEyeState.IsUseLocked())
                    {
                        validationContext.AddInvalid("Company to credit X-Eye state inappropriate.", "Participants.AccToCr.Master.AccOwner");
                        result = false;
                    }
                }

                return result;
            }).WithTags(ValidationContexts.WARNINGS_ARR);

            this.ValidateInstance.ByForBusinessLogicOnly((trn, validationContext) =>
            {
                // Past Prepared the setup warnings are left in place; without both accounts none were raised.
                if (trn.LifecycleStatus > PaymentTransactionStatus.Ready || trn.Participants.AccToDb == null || trn.Participants.AccToCr == null)
                    return true;
                var creditBranch = ((GeneralSetup.BL.Account)trn.Participants.AccToCr.Master.UnProxy()).Branch;
                var creditBranchId = creditBranch.Id;

                // Clears this transaction's warnings held by the credit branch, with the filter
                // limited to accounts whose branch Id matches the credit branch.
                PaymentSetupValidatorsHelper.ClearSetupWarnings(creditBranch, trn.Id, (acc) => acc.Branch?.Id == creditBranchId);

                var debitBranch = ((GeneralSetup.BL.Account)trn.Participants.AccToDb.Master.UnProxy()).Branch;

                // The debit branch is handled separately only when it is a different object, so a
                // shared branch is cleared once.
                if (!object.ReferenceEquals(debitBranch, creditBranch))
                {
                    PaymentSetupValidatorsHelper.ClearSetupWarnings(debitBranch, trn.Id, (acc) => acc.Branch?.Id == creditBranchId);
                }

                var creditCompany = ((GeneralSetup.BL.Account)trn.Participants.AccToCr.Master.UnProxy()).AccOwner;
                var creditCompanyId = creditCompany.Id;

                // The companies follow the same pattern as the branches, filtered on the credit
                // company Id.
                PaymentSetupValidatorsHelper.ClearSetupWarnings(creditCompany, trn.Id,(acc) => acc.AccOwner.Id == creditCompanyId);

                var debitCompany = ((GeneralSetup.BL.Account)trn.Participants.AccToDb.Master.UnProxy()).AccOwner;

                if (!object.ReferenceEquals(debitCompany, creditCompany))
                {
                    PaymentSetupValidatorsHelper.ClearSetupWarnings(debitCompany, trn.Id, (acc) => acc.AccOwner.Id == creditCompanyId);

                }
                // This rule always returns true, because it only clears warnings and reports
                // nothing.
                return true;
            }, ValidationScopeBoxed.DeleteArr);
        }

        /// <summary>
        /// AccToCr must be set. The master is cast directly, without unproxying, and its branch's
        /// country Id is returned.
        /// </summary>
        protected override string GetCreditAccountBranchCountry(BalancingTransfer trn)
        {
            if(trn != null)
                return ((GeneralSetup.BL.Account)trn.Participants.AccToCr.Master).Branch.Country.Id;

            throw new ArgumentNullException(nameof(trn));
        }

        /// <summary>
        /// Returns true when the debit account owner's country Id equals the country Id of the
        /// debit account's branch; only the debit side is examined.
        /// </summary>
        protected override bool IsResidentCounterparty(BalancingTransfer trn)
        {
            if(trn != null)
                return trn.Participants.AccToDb.Master.AccOwner.Country.Id == ((GeneralSetup.BL.Account)trn.Participants.AccToDb.Master).Branch.Country.Id;

            throw new ArgumentNullException(nameof(trn));
        }

        private bool Validate(BalancingTransfer trn, IConstraintValidatorContext ctx)
        {
            var validationResult = true;

            var c = trn.Properties.TrnCcy;

            // TrnCcy passes when it matches either account's currency. Otherwise it fails only if
            // the two account currencies differ. For example, EUR debit with USD credit and a GBP
            // transfer fails, while EUR on both sides with GBP passes on to the countervalue
            // check.
            if (c != null && !c.Id.In(new [] {
                trn.Participants.AccToDb?.Master.Currency.Id,
                trn.Participants.AccToCr?.Master.Currency.Id
                }))
            {
                if (trn.Participants.AccToDb?.Master.Currency.Id != trn.Participants.AccToCr?.Master.Currency.Id)
                {
                    validationResult = false;
                    ctx.AddInvalid<BalancingTransfer, GeneralSetup.BL.Currency>(
                        SR.ErrTrnCurrIsNotValid,
                        x => x.Properties.TrnCcy);
                }
            }

            // This check applies when both accounts share one currency that differs from TrnCcy; a
            // null AccToDb makes the equality false. Math.Round uses banker's rounding, so 10 ×
            // 1.2345 gives 12.345, which becomes 12.34 at 2 decimals. Any other CntrvAmountCre
            // then fails, and the same message is reported on three fields.
            if (trn.Properties.TrnCcy != null && trn.Participants.AccToCr != null
                && trn.Participants.AccToDb?.Master.Currency.Id == trn.Participants.AccToCr?.Master.Currency.Id
                && trn.Participants.AccToCr.Master.Currency.Id != trn.Properties.TrnCcy.Id)
            {
                if (trn.Properties.CntrvAmountCre != Math.Round(
                   trn.Properties.TrnAmount * trn.Properties.AppliedRate, AmountDecimals))
                {
                    validationResult = false;
                    ctx.AddInvalid<BalancingTransfer, decimal>(
                        SR.ErrCreCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct,
                        x => x.Properties.CntrvAmount);

                    ctx.AddInvalid<BalancingTransfer, decimal>(
                        SR.ErrCreCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct,
                        x => x.Properties.TrnAmount);

                    ctx.AddInvalid<BalancingTransfer, decimal>(
                        SR.ErrCreCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct,
                        x => x.Properties.AppliedRate);
                }
            }

            // A null or empty Route fails whenever CreateInterco is set.
            if (trn.Properties.CreateInterco && String.IsNullOrEmpty(trn.Properties.Route))
            {
                validationResult = false;
                ctx.AddInvalid<BalancingTransfer, bool>(
                                        SR.ErrNoVirtualAccountsWhenCreateInterco,
                                        x =>x.Properties.CreateInterco);
            }
            
            // The fee account may not be the same record as the credit identifier, compared by Id.
            // With no fee account, the check passes.
            if (trn.Participants.CreID != null && trn.Properties.FeeAccID?.Id == trn.Participants.CreID.Id)
            {
                ctx.AddInvalid(SR.ValidationErrCreditAccountCannotBeUsedAsFeeAccount, "Properties.FeeAccID");
                validationResult = false;
            }

            return validationResult;
        }
    }
}
