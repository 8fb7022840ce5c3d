/*
 * Registers one instance-level validation rule for movable leasing transactions. It checks
 * amounts, dates, interest flags, amortization length, residual and guaranty settings and the
 * financial line, and, when bank accounts are used, the flow accounts. Every check runs in turn
 * without an early exit, so each failure adds its own message to the validation context against
 * the property it concerns and clears a shared success flag. Two shared helpers take the same flag
 * by reference and may also clear it. The flag is returned at the end and is true only if nothing
 * cleared it.
 */
using System;
using System.Linq;
using BRADEREX.Cash.BL.Setup.Transaction;
using NHibernate.Validator.Engine;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions.Validators;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Data.Transactions
{
    public class MovableLeasingValidator : BaseTransactionDIValidator<MovableLeasing>
    {
        /// <summary>
        /// ValidateInstance.By hands this lambda to the base validator; the lambda receives the
        /// transaction and the context and returns whether every check passed.
        /// </summary>
        public MovableLeasingValidator()
        {
            ValidateInstance.By((trn, validationContext) =>
            {
                // Starts true and is only ever set to false, so a later passing check never hides
                // an earlier failure.
                bool ret = true;

                // Zero is rejected as well as negative amounts.
                if (trn.Properties.TrnAmount <= 0)
                {
                    ret = false;
                    validationContext.AddInvalid<MovableLeasing, decimal>(
                        SR.ErrorTrnAmountLessZero, a => a.Properties.TrnAmount);
                }

                // The first interest maturity must fall strictly after the start date, so equal
                // dates fail, while a first date equal to EndDate still passes the next check.
                if (trn.Interests.MaturityDates.FirstDate <= trn.Properties.StartDate)
                {
                    ret = false;
                    validationContext.AddInvalid<MovableLeasing, DateTime>(
                        SR.ErrorFirstDateLessThanStartDate, a => a.Interests.MaturityDates.FirstDate);
                }

                // The error is attached to EndDate rather than to the first maturity date, so the
                // message appears against the end date field.
                if (trn.Interests.MaturityDates.FirstDate > trn.Properties.EndDate)
                {
                    ret = false;
                    validationContext.AddInvalid<MovableLeasing, DateTime>(
                        SR.ErrorFirstInterestsDateLaterThanEndDate, a => a.Properties.EndDate);
                }

                // Capitalized and global interest exclude each other; with both set this fails,
                // and the prepaid check below can add a second error for the same transaction.
                if (trn.Interests.IsCapitalized && trn.Interests.IsGlobal)
                {
                    ret = false;
                    validationContext.AddInvalid<MovableLeasing, bool>(
                        SR.ErrorSingleTypeOfInterestsCapitalizationMustBeSelected, a => a.Interests.IsGlobal);
                }

                // Either capitalization mode combined with prepaid maturities is rejected.
                if (trn.Interests.IsCapitalized || trn.Interests.IsGlobal)
                {
                    if (trn.Interests.MaturityDates.Prepaid)
                    {
                        ret = false;
                        validationContext.AddInvalid<MovableLeasing, bool>(
                            SR.ErrorCapitalizationCantBeUsedForPrepaidTransactions, a => a.Interests.MaturityDates.Prepaid);
                    }
                }

                // FictitiousLength may equal the number of payments but not fall below it: 12
                // against 12 passes, 11 against 12 fails.
                if (trn.Amortizations.FictitiousLength < trn.Interests.MaturityDates.NumberOfPayments)
                {
                    ret = false;
                    validationContext.AddInvalid<MovableLeasing, int>(
                        SR.ErrorAmortizationsFictiousLengthLessThanAmortizationPayments, a => a.Amortizations.FictitiousLength);
                }

                // A first redemption equal to the whole transaction amount is allowed.
                if (trn.Amortizations.FirstRedemption > trn.Properties.TrnAmount)
                {
                    ret = false;
                    validationContext.AddInvalid<MovableLeasing, decimal>(
                        SR.ErrorFirstRedemptionAmountIsGreaterThanTrnAmount, a => a.Amortizations.FirstRedemption);
                }

                // Twice the months of one interest period gives the tolerance window after EndDate
                // used by the residual and guaranty repayment checks; if the helper returned 3,
                // the window would be 6 months.
                int monthsInPeriod = TrnCalculationHelper.GetMonthsInPeriod(trn.Interests.MaturityDates.Periodicity) * 2;

                // The residual payment date must lie between EndDate and EndDate plus the window,
                // both ends inclusive; with a 6-month window, a date one day past EndDate plus six
                // months fails.
                if (trn.Setup.Residual.PaymentDate < trn.Properties.EndDate ||
                    trn.Setup.Residual.PaymentDate > trn.Properties.EndDate.AddMonths(monthsInPeriod))
                {
                    ret = false;
                    validationContext.AddInvalid<MovableLeasing, DateTime>(
                        SR.ErrorResidualPaymentDateLessOrMoreThanEndDate, a => a.Setup.Residual.PaymentDate);
                }

                // Same inclusive window as the residual check, applied to the guaranty repayment
                // date.
                if (trn.Setup.Guaranty.RepaymentDate < trn.Properties.EndDate ||
                    trn.Setup.Guaranty.RepaymentDate > trn.Properties.EndDate.AddMonths(monthsInPeriod))
                {
                    ret = false;
                    validationContext.AddInvalid<MovableLeasing, DateTime>(
                        SR.ErrorGuarantyRepaymentDateLessOrMoreThanEndDate, a => a.Setup.Guaranty.RepaymentDate);
                }

                // The guaranty must be paid between the trade date and the start date, both
                // inclusive.
                if (trn.Setup.Guaranty.PaymentDate < trn.Properties.TrnDate ||
                    trn.Setup.Guaranty.PaymentDate > trn.Properties.StartDate)
                {
                    ret = false;
                    validationContext.AddInvalid<MovableLeasing, DateTime>(
                        SR.ErrorGuarantyPaymentDateMoreThanStartDate, a => a.Setup.Guaranty.PaymentDate);
                }
                // Validate BrokenPeriods
                TransactionValidationHelper.ValidateBrokenPeriods(trn.Interests, trn.Properties.StartDate, trn.Properties.EndDate, validationContext, ref ret);

                // Like the broken-period call above, this helper receives ret by reference and
                // adds its own errors to the same context.
                TransactionValidationHelper.ValidateFinancialLine<MovableLeasing, MovableLeasingSetup>(trn, validationContext, ref ret);

                // Verify accounts against FinLine
                Account2DI account = trn.Setup.BankAccounts ? trn.Flows.Rent.Bank.Acc :
                    (trn.Setup.IntercoFlowsType == IntercoFlowsType.Company
                     || trn.Setup.IntercoFlowsType == IntercoFlowsType.Both) ?
                        trn.Flows.Rent.IntercoCmp.Acc :
                        trn.Flows.Rent.IntercoCntrp.Acc;

                // The account compared with the financial line is picked above: the rent bank
                // account when BankAccounts is set, otherwise the company-side interco rent
                // account for Company or Both, and the counterparty one in any other case. The
                // check is skipped when there is no financial line, when the line allows all
                // accounts, or when no account was picked.
                if (trn.FinancialLine != null && !trn.FinancialLine.FinancialLine.AllAccounts && account != null)
                {
                    // Accounts are matched by Id, and the message names the account by its
                    // master's code.
                    if (!trn.FinancialLine.FinancialLine.Accounts.Select(x => x.Id).Contains(account.Id))
                    {
                        ret = false;
                        validationContext.AddInvalid<MovableLeasing, long>(
                            string.Format(SR.ErrorAccountNotCorrespondToFinLine, account.Master.Code), a => a.Flows.Rent.Bank.Acc.Id);
                    }
                }

                // The guaranty amount must be from zero up to TrnAmount inclusive; the shared
                // message is formatted with the field name.
                if (trn.Setup.Guaranty.Amount < 0 || trn.Setup.Guaranty.Amount > trn.Properties.TrnAmount)
                {
                    ret = false;
                    validationContext.AddInvalid<MovableLeasing, decimal>(
                        string.Format(SR.ErrorGuarantyAmountMustBeLessThanTrnAmount, SR.Guaranty), a => a.Setup.Guaranty.Amount);
                }

                // Same range and message as the guaranty check, formatted with the residual's
                // name.
                if (trn.Setup.Residual.Amount < 0 || trn.Setup.Residual.Amount > trn.Properties.TrnAmount)
                {
                    ret = false;
                    validationContext.AddInvalid<MovableLeasing, decimal>(
                        string.Format(SR.ErrorGuarantyAmountMustBeLessThanTrnAmount, SR.Residual), a => a.Setup.Residual.Amount);
                }

                // Taxes entries flagged Tax count as taxes and the others as fees; a schedule row
                // with positive Taxes or Fees also counts, and either flag makes the matching
                // account required below.
                bool isAnyTaxesAvailable =
                    trn.Taxes.Any(x => x.Tax)
                    || trn.Schedule.Any(x => x.Taxes > 0);

                bool isAnyFeesAvailable =
                    trn.Taxes.Any(x => !x.Tax)
                    || trn.Schedule.Any(x => x.Fees > 0);

                // Flow accounts are checked only when bank accounts are used; each required
                // account must be set and owned by the transaction's company participant.
                if (trn.Setup.BankAccounts)
                {
                    string containerName = SR.BankAccounts;

                    // Local function that fills the shared mandatory-field message with the
                    // account label and the bank accounts container name captured above.
                    string ErrorFieldOfEntityIsMandatory(string accName)
                    {
                        return string.Format(Cult.Inv(), MiroLin.Tech.BL.SR.FieldOfEntityIsMandatoryError, accName, containerName);
                    }

                    // A missing account reports only the mandatory error; ownership is checked
                    // only for a set account, so one account never gets both messages.
                    if (trn.Flows.Rent.Bank.Acc == null)
                    {
                        ret = false;
                        validationContext.AddInvalid<MovableLeasing, Account2DI>(
                            ErrorFieldOfEntityIsMandatory(SR.RentAccount), a => a.Flows.Rent.Bank.Acc);
                    }
                    else if (trn.Flows.Rent.Bank.Acc.Master.AccOwner.Id != trn.Participants.Company?.Id)
                    {
                        ret = false;
                        validationContext.AddInvalid<MovableLeasing, Account2DI>(
                            string.Format(SR.ErrorFlowAccountsDontBelongToSideA, SR.Rent), a => a.Flows.Rent.Bank.Acc);
                    }

                    // Check accounts if guaranty defined.
                    if (trn.Setup.Guaranty.Amount > 0)
                    {
                        // Payment and repayment accounts are required only when the guaranty
                        // amount is positive; a zero guaranty needs neither.
                        if (trn.Flows.Payment.Bank.Acc == null)
                        {
                            ret = false;
                            validationContext.AddInvalid<MovableLeasing, Account2DI>(
                                ErrorFieldOfEntityIsMandatory(SR.PaymentAccount), a => a.Flows.Payment.Bank.Acc);
                        }
                        else if (trn.Flows.Payment.Bank.Acc.Master.AccOwner.Id != trn.Participants.Company?.Id)
                        {
                            ret = false;
                            validationContext.AddInvalid<MovableLeasing, Account2DI>(
                                string.Format(SR.ErrorFlowAccountsDontBelongToSideA, SR.Payment), a => a.Flows.Payment.Bank.Acc);
                        }

                        if (trn.Flows.Repayment.Bank.Acc == null)
                        {
                            ret = false;
                            validationContext.AddInvalid<MovableLeasing, Account2DI>(
                                ErrorFieldOfEntityIsMandatory(SR.RepaymentAccount), a => a.Flows.Repayment.Bank.Acc);
                        }
                        else if (trn.Flows.Repayment.Bank.Acc.Master.AccOwner.Id != trn.Participants.Company?.Id)
                        {
                            ret = false;
                            validationContext.AddInvalid<MovableLeasing, Account2DI>(
                                string.Format(SR.ErrorFlowAccountsDontBelongToSideA, SR.Repayment), a => a.Flows.Repayment.Bank.Acc);
                        }
                    }

                    if (isAnyTaxesAvailable)
                    {
                        // Tax and fee account errors are reported against the account Id rather
                        // than the account itself.
                        if (trn.Flows.Tax.Bank.Acc == null)
                        {
                            ret = false;
                            validationContext.AddInvalid<MovableLeasing, long>(
                                ErrorFieldOfEntityIsMandatory(SR.TaxAcc), a => a.Flows.Tax.Bank.Acc.Id);
                        }
                        else if (trn.Flows.Tax.Bank.Acc.Master.AccOwner.Id != trn.Participants.Company?.Id)
                        {
                            ret = false;
                            validationContext.AddInvalid<MovableLeasing, long>(
                                SR.ErrorTaxFlowAccsDontBelongToSideA, a => a.Flows.Tax.Bank.Acc.Id);
                        }
                    }

                    if (isAnyFeesAvailable)
                    {
                        if (trn.Flows.Fee.Bank.Acc == null)
                        {
                            ret = false;
                            validationContext.AddInvalid<MovableLeasing, long>(
                                ErrorFieldOfEntityIsMandatory(SR.FeeAcc), a => a.Flows.Fee.Bank.Acc.Id);
                        }
                        else if (trn.Flows.Fee.Bank.Acc.Master.AccOwner.Id != trn.Participants.Company?.Id)
                        {
                            ret = false;
                            validationContext.AddInvalid<MovableLeasing, long>(
                                SR.ErrorFeeFlowAccsDontBelongToSideA, a => a.Flows.Fee.Bank.Acc.Id);
                        }
                    }
                }

                // False if any check above or either helper cleared the flag.
                return ret;
            });
        }
    }
}
