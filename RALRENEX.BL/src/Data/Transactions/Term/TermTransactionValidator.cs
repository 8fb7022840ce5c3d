/*
 * Registers two sets of validation rules for generic term transactions. The first rule set checks
 * dates, interest and amortization schedule settings, financial-line accounts, bank and
 * intercompany accounts, periodicities, initial payments and renegotiation amounts. For each
 * failure it adds a message tied to a property path and clears a shared local flag, then keeps
 * checking, so one run reports every problem together. Several checks are delegated to
 * TransactionValidationHelper, which receives that flag by ref and may also clear it. The second
 * rule set is business-logic only and is scoped to deletion; it refuses to delete a transaction
 * that already has a next version.
 */
using System;
using System.Linq;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL.Modularity;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.Validators;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using DITransactionType = RALRENEX.BL.Setup.Transaction.DITransactionType;

namespace RALRENEX.BL.Data.Transactions.Term
{
    /// <summary>
    /// The constraints bind the transaction, schedule, tax, fee, penalty, setup and payment types
    /// to one another, so the rules can read typed members such as Schedule, Penalties and
    /// Setup.Payments without casts.
    /// </summary>
    public class TermTransactionValidator<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment> : BaseTransactionDIValidator<TTrn>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>, new()
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
    {
        /// <summary>
        /// Only registers the rules; nothing is validated until the engine invokes the lambdas with
        /// a transaction and a context.
        /// </summary>
        public TermTransactionValidator()
        {
            // Registered without a scope argument, unlike the deletion rule below.
            ValidateInstance.By((trn, validationContext) =>
            {
                // Starts true and is only ever set to false, so the result is the AND of every
                // check.
                var valid = true;
                
                // Picks which account structure member the financial-line check at the end of the
                // lambda must find.
                Account2DI GetTrnAccount(CommonAccountsStructure trnAccounts)
                {
                    //Bond credits are validated against the Amortization account
                    //Every other trn is validated against the Initial account
                    return (trn is BondCredit ? trnAccounts.Amortization : trnAccounts.Initial);
                }

                // An early redemption whose TrnAmount is zero skips all schedule checks; it only
                // has to satisfy the weaker date rule in the else branch.
                if (!(trn.RenegotiationType == RenegotiationType.EarlyRedemption && trn.Properties.TrnAmount == decimal.Zero))
                {
                    // Equal dates fail here, so a normal term transaction must last at least one
                    // day.
                    if (trn.Properties.StartDate >= trn.Properties.EndDate)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, DateTime>(SR.ErrorEndDateMustBeLaterThanStartDate, a => a.Properties.EndDate);
                    }

                    // Strict comparison: a first interest date equal to the start date is
                    // rejected.
                    if (trn.Interests.MaturityDates.FirstDate <= trn.Properties.StartDate)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, DateTime>(
                            SR.ErrorFirstDateLessThanStartDate, a => a.Interests.MaturityDates.FirstDate);
                    }

                    // The first interest date may equal the end date; the message is attached to
                    // EndDate rather than to FirstDate.
                    if (trn.Interests.MaturityDates.FirstDate > trn.Properties.EndDate)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, DateTime>(
                            SR.ErrorFirstInterestsDateLaterThanEndDate, a => a.Properties.EndDate);
                    }

                    // The two capitalization modes are exclusive; setting both adds this error,
                    // and the prepaid check below can add a second one.
                    if (trn.Interests.IsCapitalized && trn.Interests.IsGlobal)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, bool>(
                            SR.ErrorSingleTypeOfInterestsCapitalizationMustBeSelected, a => a.Interests.IsGlobal);
                    }
                    // Either capitalization mode forbids prepaid interests.
                    if (trn.Interests.IsCapitalized || trn.Interests.IsGlobal)
                    {
                        if (trn.Interests.MaturityDates.Prepaid)
                        {
                            valid = false;
                            validationContext.AddInvalid<TTrn, bool>(SR.ErrorCapitalizationCantBeUsedForPrepaidTransactions,
                                a => a.Interests.MaturityDates.Prepaid);
                        }
                    }

                    // Prepaid amortizations are only allowed when interests are prepaid as well.
                    if (trn.Amortizations.MaturityDates.Prepaid && !trn.Interests.MaturityDates.Prepaid)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, bool>(SR.ErrorAmortizationsPrepaidInterestsPostpaid,
                            a => a.Interests.MaturityDates.Prepaid);
                    }

                    // Unlike the interest check above, equality with the start date is allowed for
                    // amortizations.
                    if (trn.Amortizations.MaturityDates.FirstDate < trn.Properties.StartDate)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, DateTime>(SR.ErrorFirstDateLessThanStartDate,
                            a => a.Amortizations.MaturityDates.FirstDate);
                    }

                    if (trn.Amortizations.MaturityDates.FirstDate > trn.Properties.EndDate)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, DateTime>(SR.ErrorFirstAmortizationsDateLaterThanEndDate,
                            a => a.Amortizations.MaturityDates.FirstDate);
                    }

                    // When amortizations are end-of-month, no ordering between the two first dates
                    // is enforced. Otherwise an amortization date earlier than the first interest
                    // date fails, with a message on the EndOfMonth flag if interests are
                    // end-of-month and on FirstDate if not.
                    if (!trn.Amortizations.MaturityDates.EndOfMonth)
                    {
                        if (trn.Interests.MaturityDates.EndOfMonth &&
                            trn.Amortizations.MaturityDates.FirstDate < trn.Interests.MaturityDates.FirstDate)
                        {
                            valid = false;
                            validationContext.AddInvalid<TTrn, bool>(
                                SR.ErrorAmortizationsWithoutEndOfMonth,
                                a => a.Amortizations.MaturityDates.EndOfMonth);
                        }
                        else if (trn.Amortizations.MaturityDates.FirstDate < trn.Interests.MaturityDates.FirstDate)
                        {
                            valid = false;
                            validationContext.AddInvalid<TTrn, DateTime>(
                                SR.ErrorFirstAmortizationsDateLessThanFirstInterestsDate,
                                a => a.Amortizations.MaturityDates.FirstDate);
                        }
                    }

                    // Null when the transaction has initials but no payments; the lifted
                    // comparison below is then false and no error is added.
                    DateTime? lastInitialPaymentDate = trn.IsWithoutInitials()
                        ? trn.Properties.StartDate
                        : trn.Setup.Payments.OrderBy(x => x.PayDate).LastOrDefault()?.PayDate;

                    // Amortizations may start on, but not before, the last initial payment or the
                    // start date.
                    if (trn.Amortizations.MaturityDates.FirstDate < lastInitialPaymentDate)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, DateTime>(
                            SR.ErrorFirstAmortizationsDateLessThanLastInitialPayment,
                            a => a.Amortizations.MaturityDates.FirstDate);
                    }

                    // Compares the enum values, so amortization periodicity must be at least the
                    // interest periodicity in enum order.
                    if (trn.Amortizations.MaturityDates.Periodicity < trn.Interests.MaturityDates.Periodicity)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, TrnPeriodicity>(
                            SR.ErrorAmortizationsPeriodicityLessThanInterests,
                            a => a.Amortizations.MaturityDates.Periodicity);
                    }

                    // For example, a fictitious length of 10 with 12 payments fails; 12 and 12
                    // passes.
                    if (trn.Amortizations.FictitiousLength < trn.Amortizations.MaturityDates.NumberOfPayments)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, int>(SR.ErrorAmortizationsFictiousLengthLessThanAmortizationPayments, a => a.Amortizations.FictitiousLength);
                    }

                    // A first redemption equal to the whole amount is accepted.
                    if (trn.Amortizations.FirstRedemption > trn.Properties.TrnAmount)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, decimal>(SR.ErrorFirstRedemptionAmountIsGreaterThanTrnAmount, a => a.Amortizations.FirstRedemption);
                    }

                    // May add messages and clear valid through the ref parameter.
                    TransactionValidationHelper.ValidateBrokenPeriods(trn.Interests, trn.Properties.StartDate,
                        trn.Properties.EndDate, validationContext, ref valid);
                }
                else if (trn.Properties.StartDate > trn.Properties.EndDate)
                {
                    // For a zero-amount early redemption, equal start and end dates are allowed;
                    // only a start after the end is rejected.
                    valid = false;
                    validationContext.AddInvalid<TTrn, DateTime>(SR.ErrorEndDateMustBeEqualToStartDate, a => a.Properties.EndDate);
                }


                // The helper's own checks run first; the account-membership check below needs a
                // financial line to be set.
                TransactionValidationHelper.ValidateFinancialLine<TTrn, TSetup>(trn, validationContext, ref valid);
                if (trn.FinancialLine != null)
                {
                    // The outer FinancialLine is a wrapper; the inner object holds AllAccounts and
                    // the allowed Accounts.
                    var financialLine = trn.FinancialLine.FinancialLine;
                    // Bank accounts take priority. Without them, the company interco accounts are
                    // used for flow type Both or Company, and the counterparty accounts otherwise.
                    // For example, flow type Counterparty with no bank accounts checks the
                    // counterparty's Initial account, or its Amortization account for a
                    // BondCredit.
                    var account = trn.Setup.BankAccounts
                        ? GetTrnAccount(trn.Accounts.BankAccounts)
                        : trn.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                          trn.Setup.IntercoFlowsType == IntercoFlowsType.Company
                            ? GetTrnAccount(trn.Accounts.IntercoAccountsCmp)
                            : GetTrnAccount(trn.Accounts.IntercoAccountsCntrp);

                    // AllAccounts lifts the restriction, and a null account skips the check.
                    if (!financialLine.AllAccounts && account != null)
                    {
                        // Membership is tested by Id, so different object instances of the same
                        // account still match.
                        if (!financialLine.Accounts.Select(x => x.Id).Contains(account.Id))
                        {
                            valid = false;
                            validationContext.AddInvalid<TTrn, long>(
                                String.Format(SR.ErrorAccountNotCorrespondToFinLine, account.Master.Code),
                                x => x.Accounts.BankAccounts.Initial.Id);
                        }
                    }
                }

                // Tax entries flagged Tax count as taxes, and unflagged entries count as fees. A
                // schedule row with a positive Taxes or Fees amount also sets the flag.
                var hasTaxes = trn.Taxes.Any(x => x.Tax) || trn.Schedule.Any(x => x.Taxes > 0);
                var hasFees = trn.Taxes.Any(x => !x.Tax) || trn.Schedule.Any(x => x.Fees > 0);
                // Penalties only matter for early redemptions; penalties on other renegotiation
                // types do not affect the account checks.
                var hasPenalties = trn.Penalties.Count > 0 && trn.RenegotiationType == RenegotiationType.EarlyRedemption;
                var initialTransaction = trn.IsInitialTransaction();
                // Always true here, so every account validation below runs in initial-accounts
                // mode.
                var initialAccounts = true;

                // Bank accounts are validated against the company participant.
                if (trn.Setup.BankAccounts)
                {
                    TransactionValidationHelper.ValidateTransactionAccounts(
                        trn.Accounts.BankAccounts, PropertyPathInfo.Create<TTrn, CommonAccountsStructure>(x => x.Accounts.BankAccounts, null), trn.Participants.Company,
                        hasTaxes, hasFees, hasPenalties, initialTransaction, initialAccounts,
                        validationContext, ref valid);
                }

                if (trn.Setup.IntercoAccounts)
                {
                    // A null counterparty also fails this check, because the null-conditional
                    // yields null, which is not equal to Company.
                    if (trn.Participants.Counterparty?.Master.PartyType != BRADEREX.GeneralSetup.BL.PartyType.Company)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, PartyBase2DI>(SR.ErrorIncorrectCounterpartyForIntercoTrn,
                            x => x.Participants.Counterparty);
                    }
                    
                    // With flow type Both, both the company and the counterparty structures are
                    // validated.
                    if (trn.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                        trn.Setup.IntercoFlowsType == IntercoFlowsType.Company)
                    {
                        TransactionValidationHelper.ValidateTransactionAccounts(
                            trn.Accounts.IntercoAccountsCmp, PropertyPathInfo.Create<TTrn, CommonAccountsStructure>(x => x.Accounts.IntercoAccountsCmp, null),
                            trn.Participants.Company,
                            hasTaxes, hasFees, hasPenalties, initialTransaction, initialAccounts,
                            validationContext, ref valid);
                    }

                    if (trn.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                        trn.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty)
                    {
                        TransactionValidationHelper.ValidateTransactionAccounts(
                            trn.Accounts.IntercoAccountsCntrp, PropertyPathInfo.Create<TTrn, CommonAccountsStructure>(x => x.Accounts.IntercoAccountsCntrp, null),
                            trn.Participants.Counterparty,
                            hasTaxes, hasFees, hasPenalties, initialTransaction, initialAccounts,
                            validationContext, ref valid);
                    }

                    // The chart lookup dereferences the counterparty, so it is skipped when there
                    // is none.
                    if (trn.Setup.IntercoChart && trn.Participants.Counterparty != null)
                    {
                        var companyFrom = trn.Participants.Company.Master;
                        // A missing counterparty is reported above, so the chart check is
                        // skipped in that case.
                        var companyToBase = trn.Participants.Counterparty.Master;
                        // Looks for a chart whose company list contains both participants; Any is
                        // used on both sides, so the chart may contain other companies as well.
                        var intercoChart =
                            IocContainer.Get<IIntercoChartRepository>().GetChartByExpressionEager(x =>
                                x.Companies.Any(c => c.Cmp.Id == companyFrom.Id)
                                && x.Companies.Any(c => c.Cmp.Id == companyToBase.Id));
                        // With no such chart, the error is keyed by the plain "Company" name
                        // rather than by an expression path.
                        if (intercoChart != null)
                        {
                            // FindPaths receives the counterparty as a Company entity loaded by
                            // id, while the company side passes its Master directly.
                            var companyTo = IocContainer
                                .Get<IRepository<BRADEREX.GeneralSetup.BL.Company, int>>().Get(companyToBase.Id);
                            var paths =
                                IocContainer.Get<IIntercoPaymentBL>().FindPaths(companyFrom, companyTo, intercoChart);

                            // Checks both interco account structures against the paths found
                            // between the two companies in the chart.
                            TransactionValidationHelper.ValidateChartAccounts(
                                trn.Accounts.IntercoAccountsCmp, trn.Accounts.IntercoAccountsCntrp, intercoChart, paths,
                                hasTaxes, hasFees, initialTransaction, initialAccounts,
                                validationContext, ref valid);
                        }
                        else
                        {
                            valid = false;
                            validationContext.AddInvalid(SR.IntercoChartDoesntExistForSelectedCompanies, "Company");
                        }
                        
                    }
                    
                }

                // Forbidden periodicities are looked up for the Term durability.
                var forbiddenPeriodicities =
                    TrnPeriodicitiesHelper.ForbiddenByDurability[DITransactionDurability.Term];

                // Either schedule using a forbidden periodicity fails, but the message is always
                // attached to the interest periodicity.
                if (forbiddenPeriodicities.Contains(trn.Interests.MaturityDates.Periodicity) ||
                    forbiddenPeriodicities.Contains(trn.Amortizations.MaturityDates.Periodicity))
                {
                    valid = false;
                    validationContext.AddInvalid<TTrn, TrnPeriodicity>(SR.ErrorInvalidPeriodicityForTermTrn,
                        x => x.Interests.MaturityDates.Periodicity);
                }

                // A null type makes the left side null rather than false, so no error is added
                // when the type is unset.
                if (trn.GeneralInfo.Type?.HasInterco == false && trn.Setup.IntercoAccounts)
                {
                    valid = false;
                    validationContext.AddInvalid<TTrn, DITransactionType>(SR.ErrorTrnTypeHasNotIntercoFlows,
                        x => x.GeneralInfo.Type);
                }

                if (!trn.IsWithoutInitials())
                {
                    // The earliest payment may fall on the start date but not before it.
                    DateTime? firstInitialPaymentDate =
                        trn.Setup.Payments.OrderBy(x => x.PayDate).FirstOrDefault()?.PayDate;
                    if (firstInitialPaymentDate < trn.Properties.StartDate)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, DateTime>(SR.ErrorInvalidFirstPaymentDate,
                            x => x.Properties.StartDate);
                    }

                    // The latest payment must be strictly before the end date.
                    DateTime? lastInitialPaymentDate = trn.Setup.Payments.OrderBy(x => x.PayDate).LastOrDefault()?.PayDate;
                    if (lastInitialPaymentDate >= trn.Properties.EndDate)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, DateTime>(SR.ErrorInvalidLastPaymentDate,
                            x => x.Properties.EndDate);
                    }
                    
                    // The sum must match exactly. For example, payments of 400 and 600 pass for an
                    // amount of 1000; an empty payment list sums to 0 and fails for any nonzero
                    // amount.
                    if (trn.Setup.Payments.Sum(x => x.Amount) != trn.Properties.TrnAmount)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, decimal>(SR.ErrorInvalidPaymentsSum,
                            x => x.Properties.TrnAmount);
                    }
                    
                    // Two payments on the same date fail. The message is not tied to any property.
                    if (trn.Setup.Payments.GroupBy(x => x.PayDate).Any(g => g.Count() > 1))
                    {
                        valid = false;
                        validationContext.AddInvalid(SR.ErrorPaymentsWithDuplicatedPayDate);
                    }
                }

                // The early-redemption and carry-forward branches read prevVersion.Schedule
                // directly, so they rely on a previous version being present.
                var prevVersion = trn.PrevVersion;
                var trnStartDate = trn.Properties.StartDate;
                
                // Early redemptions are exempt because their amount is checked against the
                // previous schedule below instead.
                if (trn.Properties.TrnAmount <= 0 && trn.RenegotiationType != RenegotiationType.EarlyRedemption)
                {
                    valid = false;
                    validationContext.AddInvalid<TTrn, decimal>(SR.ErrorTrnAmountLessZero, x => x.Properties.TrnAmount);
                }

                // The start date must equal the computed border exactly. A date before it gets the
                // min-border message, and any later date gets the max-border message.
                if (trn.RenegotiationType == RenegotiationType.ChangeOnDate || trn.RenegotiationType == RenegotiationType.EarlyRedemption)
                {
                    // Only the returned date is used; both out values are discarded.
                    var minBorder = LongTermTrnBL<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
                        .GetValidApplicationDate(prevVersion, trnStartDate, out _, out _);
                    if (trnStartDate < minBorder)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, DateTime>(SR.ErrorRenegotiationInvalidStartDateMinBorder, x => x.Properties.StartDate);
                    }
                    else if (trnStartDate != minBorder)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, DateTime>(SR.ErrorRenegotiationInvalidStartDateMaxBorder, x => x.Properties.StartDate);
                    }

                    if (trn.RenegotiationType == RenegotiationType.EarlyRedemption)
                    {
                        // The rolling calendar comes from the branch of the interest bank account;
                        // a null id is passed when that account is missing.
                        var rollingCalendar = IocContainer.Get<IBranchCalendarRepository>().GetMappedCalendarForRollingDate(trn.Accounts.BankAccounts.Interest?.GetAccount().Branch.Id, null);
                        // Applying the deferment to the start date gives the date the redemption
                        // takes effect.
                        var maturityApplicationDate = TrnCalculationHelper.ApplyDeferment(rollingCalendar, trn.Properties.StartDate, trn.Setup.Deferment);
                        // Takes the earliest previous-version row on or after that date if the
                        // previous amortizations were prepaid, and strictly after it otherwise.
                        var lastSchedule =
                            prevVersion.Schedule.OrderBy(x => x.MaturityDate).FirstOrDefault(x => prevVersion.Amortizations.MaturityDates.Prepaid
                                ? x.MaturityDate >= maturityApplicationDate
                                : x.MaturityDate > maturityApplicationDate);

                        // If no row is found, this comparison is false, so only the zero check can
                        // fire.
                        if (trn.Setup.RedemptionAmount > lastSchedule?.Principal)
                        {
                            valid = false;
                            validationContext.AddInvalid<TTrn, decimal>(SR.ErrorRedemptionAmountMustBeLessOrEqualToPrevOP, x => x.Setup.RedemptionAmount);
                        }
                        else if (trn.Setup.RedemptionAmount == decimal.Zero)
                        {
                            valid = false;
                            validationContext.AddInvalid<TTrn, decimal>(SR.ErrorRedemptionAmountCantBeZero, x => x.Setup.RedemptionAmount);
                        }

                        // For example, a principal of 1000 and a redemption of 300 give an
                        // expected amount of 700. If no row was found, the result is null, and the
                        // inequality below reports an error for any TrnAmount.
                        var expectedTrnAmount = lastSchedule?.Principal - trn.Setup.RedemptionAmount;

                        if (trn.Properties.TrnAmount != expectedTrnAmount)
                        {
                            valid = false;
                            validationContext.AddInvalid<TTrn, decimal>(SR.ErrorIncorrectCalculatedTrnAmount, x => x.Properties.TrnAmount);
                        }

                        var trnType = trn.GeneralInfo.Type;
                        if (trn.Setup.IntercoAccounts)
                        {
                            // Interco early redemptions need both redemption flow codes. A null
                            // type also fails, because both null-conditionals yield null.
                            if (trnType?.IntercoFlows.RedemptionCredit.Flw == null
                                || trnType?.IntercoFlows.RedemptionDebit.Flw == null)
                            {
                                valid = false;
                                validationContext.AddInvalid<TTrn, DITransactionType>(SR.ErrorRedemptionFlowCodeOfIntercoFlowsIsRequired, x => x.GeneralInfo.Type);
                            }
                        }

                        // Penalty flow codes are only required when penalties exist, which already
                        // implies an early redemption.
                        if (hasPenalties && trn.Setup.IntercoAccounts)
                        {
                            if (trnType?.IntercoFlows.PenaltyCredit.Flw == null
                                || trnType?.IntercoFlows.PenaltyDebit.Flw == null)
                            {
                                valid = false;
                                validationContext.AddInvalid<TTrn, DITransactionType>(SR.ErrorPenaltyFlowCodeOfIntercoFlowsIsRequired, x => x.GeneralInfo.Type);
                            }
                        }
                    }
                }
                else if (trn.RenegotiationType == RenegotiationType.CarryForward)
                {
                    // Takes the last previous-version row with a positive amortization; Last
                    // throws if there is none.
                    var lastSchedule = prevVersion.Schedule.OrderBy(x => x.MaturityDate).Last(x => x.Amortization > 0);
                    // A carry forward must start exactly on that row's maturity date.
                    if (trnStartDate != lastSchedule.MaturityDate)
                    {
                        valid = false;
                        validationContext.AddInvalid<TTrn, DateTime>(SR.ErrorCarryForwardInvalidApplicationDate, x => x.Properties.StartDate);
                    }

                    // For example, with an amortization of 500 and a carry-forward payment of 200,
                    // TrnAmount must be 700.
                    if (trn.Properties.TrnAmount - trn.Setup.CarryForwardPayment != lastSchedule.Amortization)
                    {
                        var message = "";
                        
                        message = SR.ErrorCarryForwardTrnAmountMismatch;
                        validationContext.AddInvalid<TTrn, decimal>(message, x => x.Properties.TrnAmount);
                        valid = false;
                    }
                }

                // False if any check failed; every failure has already been added to the context.
                return valid;
            });

            // Runs only in business-logic validation and only for the DeleteArr scope.
            ValidateInstance.ByForBusinessLogicOnly((trn, validationContext) =>
                {
                    var valid = true;
                    
                    // Any existing next version blocks deletion. The message here is a literal
                    // string rather than a resource.
                    if (IocContainer.Get <IDITransactionBaseRepository<TTrn>>().GetNextVersion(trn) != null)
                    {
                        valid = false;
                        validationContext.AddInvalid("Transaction can't be deleted because it has Renegotiation.");
                    }
                    
                    return valid;
                }, ValidationScopeBoxed.DeleteArr);
        }

    }
}
