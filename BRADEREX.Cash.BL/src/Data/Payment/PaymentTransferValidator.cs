/*
 * Validates payment transfers with four instance rules. The first checks the type category and the
 * mandatory beneficiary fields; the second, tagged optional, requires a creditor account
 * identifier. The third, tagged as warnings, runs the shared helper and checks linked branch and
 * counterparty setups, identifiers and X-Eye lock states. The fourth, for business logic in the
 * delete scope, clears stored setup warnings. All rules except the second pass unchecked once
 * LifecycleStatus is above Ready, and two overrides supply the credit branch country and the
 * residency test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Validation;
using MiroLin.BL.XEye;
using MiroLin.Tools;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Setup.Accounts;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferValidator : PaymentTransferBaseValidator<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties, CounterPartyAccount, AccountCounterParty2Cash, BankAccountIdentifierCP>
    {
        public PaymentTransferValidator()
        {
            ValidateInstance.By((trn, validationContext) =>
            {
               // The enum's underlying order decides this, so any status with a value greater than
               // Ready skips the rule.
               if (trn.LifecycleStatus > PaymentTransactionStatus.Ready) return true;

               // A null type passes. A wrong category returns at once, so the beneficiary and
               // account checks below are not run.
               if (trn.GeneralInfo.Type != null
               && trn.GeneralInfo.Type.Category != CashTransactionCategory.Payment)
               {
                    // A type with a category other than Payment is rejected.
                    validationContext.AddInvalid(
                       SR.ErrWrongTransactionTypeCategory,
                       nameof(trn.GeneralInfo) + "." + nameof(trn.GeneralInfo.Type)
                    );
                    return false;
               }

               var isValid = true;
               // With IsCreOccPrty set, only CreOccPrty is required and the method returns here,
               // so BenPrty and AccToCr may stay empty. The missing value is still reported under
               // the Participants.BenPrty path with the beneficiary-code message.
               if (trn.IsCreOccPrty)
               {
                  if (trn.CreOccPrty == null)
                  {
                     validationContext.AddInvalid(
                        string.Format(Cult.Inv(), GeneralSetup.BL.SR.ErrPropertyIsMandatory, SR.BeneficiaryCode),
                        nameof(trn.Participants) + "." + nameof(trn.Participants.BenPrty)
                     );

                     isValid = false;
                  }
                  return isValid;
               }               
               // Otherwise BenPrty and AccToCr are checked independently, so a transfer missing
               // both gets two messages.
               if (trn.Participants.BenPrty == null)
               {
                  validationContext.AddInvalid(
                     string.Format(Cult.Inv(), GeneralSetup.BL.SR.ErrPropertyIsMandatory, SR.BeneficiaryCode),
                     nameof(trn.Participants) + "." + nameof(trn.Participants.BenPrty)
                  );

                  isValid = false;
               }
               if (trn.Participants.AccToCr == null)
               {
                  validationContext.AddInvalid(
                     string.Format(Cult.Inv(), GeneralSetup.BL.SR.ErrPropertyIsMandatory, SR.AccToCr),
                     nameof(trn.Participants) + "." + nameof(trn.Participants.AccToCr)
                  );

                  isValid = false;
               }
               return isValid;
            });

            // Unless IsCreOccPrty is set, CreID must be present. The message carries no property
            // path, only the two resource texts joined by a space.
            ValidateInstance.By((trn, validationContext) =>
            {
               var isValid = true;
               if (!trn.IsCreOccPrty && trn.Participants.CreID == null)
               {
                  validationContext.AddInvalid(SR.CreditorAcctId + " " + SR.ErrShouldNotBeEmpty);
                  isValid = false;
               }
               return isValid;

            }).WithTags(PaymentTransferbaseValidationHelper.OPTIONAL_TAGS);

            ValidateInstance.By((trn, validationContext) =>
            {
               // Without the debit account there is nothing to check (the participants' rule names it).
               if (trn.LifecycleStatus > PaymentTransactionStatus.Ready || trn.Participants.AccToDb == null) return true;

               // The checks run inside a "TrnValidation" operation context from the IoC container,
               // and the using block disposes it on every exit.
               using (IocContainer.Get<IOprnContext>().AddContext<string>("TrnValidation", false, null))
               {
                  CounterPartyAccount accToCr = null;
                  // The shared helper's result seeds isValid, so its failure is kept even if every
                  // check below passes.
                  bool isValid = PaymentTransferBaseValidatorHelper.Validate<PaymentTransferParticipants, PaymentTransferProperties>(trn, validationContext);

                  if (!trn.IsCreOccPrty)
                  {
                      // Master is unproxied before the cast to CounterPartyAccount. If AccToCr is
                      // null, accToCr is null and the branch and owner checks are skipped.
                      accToCr = (CounterPartyAccount)trn.Participants.AccToCr?.Master.UnProxy();
                      var branch = accToCr?.Branch;
                      // The credit branch setup is checked only when it differs from the debit
                      // account's branch. If both accounts use one branch, nothing is checked; if
                      // the branches differ and the setup is invalid, the results are added as
                      // linked-setup errors on Participants.AccToCr.
                      if (branch != null && ((Account)trn.Participants.AccToDb.Master.UnProxy()).Branch != branch && !PaymentSetupValidatorsHelper.IsPaymentSetupValid(branch, out IEnumerable<IValidationResult> res))
                      {
                          validationContext.AddInvalidLinkedSetup(res, branch, "Participants.AccToCr");
                          isValid = false;
                      }

                      // The credit account's owner is checked whether or not the branches differ.
                      var counterparty = accToCr?.AccOwner;
                      if (counterparty != null && !PaymentSetupValidatorsHelper.IsPaymentSetupValid(counterparty, out IEnumerable<IValidationResult> resCp))
                      {
                          validationContext.AddInvalidLinkedSetup(resCp, counterparty, "Participants.AccToCr");
                          isValid = false;
                      }

                      var creditorAccountIds = trn.Participants.CreID;
                      if (creditorAccountIds != null)
                      {
                          // A fresh constraint context gathers the identifier validator's
                          // messages, which are then attached to the credit account.
                          var creditorAccountIdsContext = new ConstraintValidatorContext(string.Empty, string.Empty);
                          if (!new PaymentCounterPartyAccountIdentifierValidator().IsValid(creditorAccountIds, creditorAccountIdsContext))
                          {
                              validationContext.AddInvalidLinkedSetup(creditorAccountIdsContext.InvalidMessages, accToCr, "Participants.AccToCr");
                              isValid = false;
                          }
                      }
                  }
                  // The debit account and company locks are checked even when IsCreOccPrty is set,
                  // and each lock adds its own message.
                  if (trn.Participants.AccToDb.Master.XEyeState.IsUseLocked())
                  {
                      validationContext.AddInvalid("Debit account X-Eye state inappropriate.", "Participants.AccToDb");
                      isValid = false;
                  }
                  if (trn.Participants.InPrty.XEyeState.IsUseLocked())
                  {
                      validationContext.AddInvalid("Company X-Eye state inappropriate.", "Participants.InPrty");
                      isValid = false;
                  }
                  if (!trn.IsCreOccPrty)
                  {
                      if (accToCr != null && accToCr.XEyeState.IsUseLocked())
                      {
                          validationContext.AddInvalid("Credit account X-Eye state inappropriate.", "Participants.AccToCr");
                          isValid = false;
                      }
                      // A null BenPrty yields null, which does not match bool, so only a locked
                      // beneficiary fails.
                      if (trn.Participants.BenPrty?.XEyeState.IsUseLocked() is bool x && x)
                      {
                          validationContext.AddInvalid("Counterparty X-Eye state inappropriate.", "Participants.BenPrty");
                          isValid = false;
                      }
                  }
                  return isValid;
               }
            })
            .WithTags(ValidationContexts.WARNINGS_ARR);

            // Delete-scope business rule that removes setup warnings stored for this transfer's Id
            // and always returns true.
            ValidateInstance.ByForBusinessLogicOnly<PaymentTransfer>((trn, _) =>
            {
               if (trn.LifecycleStatus > PaymentTransactionStatus.Ready) return true;

               // Null propagation leaves db or cr null when an account or its Master is missing,
               // and the matching clearing steps are then skipped.
               var db = (Account)trn.Participants.AccToDb?.Master?.UnProxy();
               var cr = (CounterPartyAccount)trn.Participants.AccToCr?.Master?.UnProxy();

               var branch = cr?.Branch;
               if (branch != null)
               {
                  PaymentSetupValidatorsHelper.ClearSetupWarnings<BankBranch>
                  (
                     branch,
                     trn.Id,
                     b => b.Branch.Id == branch.Id,
                     o => o.Branch?.Id == branch.Id
                  );
               }
               var branchDb = db?.Branch;
               // The debit branch is cleared separately only when it differs from the credit
               // branch, so a branch shared by both accounts is cleared once.
               if (branchDb != null && branchDb != branch)
               {
                  PaymentSetupValidatorsHelper.ClearSetupWarnings<BankBranch>
                  (
                     branchDb,
                     trn.Id,
                     b => b.Branch.Id == (branch?.Id),
                     o => o.Branch?.Id == (branch?.Id)
                  );
               }

               // The company is the debit account's owner, cleared with one AccOwner-Id predicate
               // and a null second predicate.
               var company = db?.AccOwner;
               if (company != null)
               {
                  PaymentSetupValidatorsHelper.ClearSetupWarnings<Company>(company, trn.Id, b => b.AccOwner?.Id == company.Id, null);
               }

               var counterparty = cr?.AccOwner;
               if (counterparty != null)
               {
                  PaymentSetupValidatorsHelper.ClearSetupWarnings<CounterParty>(counterparty, trn.Id, o => o.AccOwner?.Id == counterparty.Id);
               }

               return true;
            }, ValidationScopeBoxed.DeleteArr);
        }

        /// <summary>
        /// Precondition: AccToCr and its Master are set, because they are dereferenced directly.
        /// </summary>
        protected override string GetCreditAccountBranchCountry(PaymentTransfer trn)
        {
            if (trn == null)
            {
                throw new ArgumentNullException(nameof(trn));
            }

            var cr = trn.Participants.AccToCr.Master;

            var branch = cr.Branch;

            // The fallback covers only a null branch: an existing branch uses its country Id, and
            // a null branch uses cr.BranchCountry.Id.
            return branch?.Country.Id ?? cr.BranchCountry.Id;
        }

        /// <summary>
        /// Resident means the beneficiary's country Id equals that of the debit account's branch.
        /// BenPrty, AccToDb, its Branch and both countries must be set.
        /// </summary>
        protected override bool IsResidentCounterparty(PaymentTransfer trn)
        {
            return trn != null ? trn.Participants.BenPrty.Country.Id == ((Account)trn.Participants.AccToDb.Master).Branch.Country.Id : throw new ArgumentNullException(nameof(trn));
        }

    }
}
