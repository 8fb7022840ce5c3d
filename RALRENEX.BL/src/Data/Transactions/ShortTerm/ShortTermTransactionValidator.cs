/*
 * Validates short-term transactions by registering two rules in the constructor: a general rule
 * and a rule limited to business logic with the DeleteArr scope. The general rule runs every check
 * in turn and does not stop at the first failure. Each failed check adds a message bound to the
 * offending property and clears a shared result flag. Some checks are delegated to
 * TransactionValidationHelper, which receives that flag by ref. Flags computed once from taxes,
 * schedule, penalties and transaction kind are passed to every account and chart check. The second
 * rule rejects a transaction that already has a next version.
 */
using System;
using System.Linq;
using Castle.Core.Internal;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using NHibernate.Validator.Event;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.Validators;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using DITransactionType = RALRENEX.BL.Setup.Transaction.DITransactionType;
using MiroLin.BL.SlidingDate;
using RALRENEX.BL.Schedule;
using PropertyPathInfo = MiroLin.BL.PropertyPathInfo;
namespace RALRENEX.BL.Data.Transactions.ShortTerm
{
    /// <summary>
    /// Generic over the transaction and its schedule, tax, fee and penalty types, so one validator
    /// serves every short-term transaction family that satisfies these constraints.
    /// </summary>
    public class ShortTermTransactionValidator<TTrn, TSchedule, TTax, TFee, TPenalty> : BaseTransactionDIValidator<TTrn>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
    {
        public ShortTermTransactionValidator()
        {
            ValidateInstance.By((trn, validationContext) =>
            {

                // Starts true and is only ever set to false. Because no check returns early, all
                // messages for one transaction are collected in a single pass.
                bool result = true;
               
              
                // An early redemption with a zero amount skips the date, interest and
                // broken-period checks; it only requires that the start date is not after the end
                // date. For example, start and end both on the same day pass, but a start one day
                // after the end fails.
                if (!(trn.RenegotiationType == RenegotiationType.EarlyRedemption && trn.Properties.TrnAmount == 0))
                {
                    if (trn.Properties.StartDate >= trn.Properties.EndDate)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.ErrorEndDateMustBeLaterThanStartDate, (TTrn a) => a.Properties.EndDate);
                    }

                    // Together with the next check, the first interest maturity date must fall
                    // strictly after the start date and no later than the end date.
                    if (trn.Interests.MaturityDates.FirstDate <= trn.Properties.StartDate)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.ErrorFirstDateLessThanStartDate, (TTrn a) => a.Interests.MaturityDates.FirstDate);
                    }

                    if (trn.Interests.MaturityDates.FirstDate > trn.Properties.EndDate)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.ErrorFirstInterestsDateLaterThanEndDate, (TTrn a) => a.Interests.MaturityDates.FirstDate);
                    }

                    // Global and capitalized interest are mutually exclusive, and either one on
                    // its own is rejected when interest is prepaid.
                    if (trn.Interests.IsGlobal && trn.Interests.IsCapitalized)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.ErrorSingleTypeOfInterestsCapitalizationMustBeSelected, (TTrn a) => a.Interests.IsGlobal);
                    }

                    if (trn.Interests.IsCapitalized || trn.Interests.IsGlobal)
                    {
                        if (trn.Interests.MaturityDates.Prepaid)
                        {
                            result = false;
                            validationContext.AddInvalid(SR.ErrorCapitalizationCantBeUsedForPrepaidTransactions, (TTrn a) => a.Interests.MaturityDates.Prepaid);
                        }
                    }

                    // A bullet transaction has a single interest payment, so its first maturity
                    // date must coincide with the end date.
                    if (trn.Interests.MaturityDates.Periodicity == TrnPeriodicity.Bullet && trn.Interests.MaturityDates.FirstDate != trn.Properties.EndDate)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.ErrorFirstDateNotEqualToEndDateForBullet, (TTrn a) => a.Interests.MaturityDates.FirstDate);
                    }

                    // The helper may set result to false through the ref parameter and adds its
                    // own messages.
                    TransactionValidationHelper.ValidateBrokenPeriods(trn.Interests, trn.Properties.StartDate, trn.Properties.EndDate, validationContext, ref result);
                }
                else if (trn.Properties.StartDate > trn.Properties.EndDate)
                {
                    result = false;
                    validationContext.AddInvalid(SR.ErrorEndDateMustBeEqualToStartDate, (TTrn a) => a.Properties.EndDate);
                }

                TransactionValidationHelper.ValidateFinancialLine<TTrn, ShortTermTransactionSetup>(trn, validationContext, ref result);

                if (trn.FinancialLine != null)
                {
                    var fin = trn.FinancialLine.FinancialLine;
                    // Picks the account to check against the financial line. Bank accounts are
                    // used when the setup enables them. Otherwise the company-side interco
                    // accounts are used for the Company or Both flow types, and the counterparty
                    // side for any other type. GetDefaultAccount then chooses the Amortization or
                    // Initial slot.
                    var selectedAccount = trn.Setup.BankAccounts
                                              ? GetDefaultAccount(trn.Accounts.BankAccounts, trn)
                                              : trn.Setup.IntercoFlowsType == IntercoFlowsType.Company ||
                                                trn.Setup.IntercoFlowsType == IntercoFlowsType.Both
                                                  ? GetDefaultAccount(trn.Accounts.IntercoAccountsCmp, trn)
                                                  : GetDefaultAccount(trn.Accounts.IntercoAccountsCntrp, trn);

                    // The check only applies when the financial line is restricted to a list of
                    // accounts and an account was actually selected. A null selected account
                    // passes.
                    if (!fin.AllAccounts && selectedAccount != null && !fin.Accounts.Select(x => x.Id).Contains(selectedAccount.Id))
                    {
                        result = false;
                        validationContext.AddInvalid(string.Format(SR.ErrorAccountNotCorrespondToFinLine, selectedAccount.Master.Code), (TTrn a) => a.Accounts.BankAccounts.Initial.Id);
                    }
                }

                // Rows flagged Tax count as taxes and all others as fees. Either a tax/fee entry
                // or a positive schedule amount turns the corresponding account check on.
                var taxFeeTaxesCheck = trn.Taxes.Any(x => x.Tax) || trn.Schedule.Any(x => x.Taxes > 0);
                var taxFeeFeesCheck = trn.Taxes.Any(x => !x.Tax) || trn.Schedule.Any(x => x.Fees > 0);
                // Penalty accounts are only relevant when penalties exist on an early redemption.
                var partialPenaltyCheck = trn.Penalties.Count > 0 && trn.RenegotiationType == RenegotiationType.EarlyRedemption;
                // Bond credits are never treated as initial transactions for the account checks,
                // even when IsInitialTransaction is true.
                var isInitialTrn = trn.IsInitialTransaction() && !(trn is BondCredit);
                var isNotDiscount = !(trn is Discount);

                if (trn.Setup.BankAccounts)
                {
                    // The path points messages from the helper at the bank accounts structure of
                    // the transaction.
                    var bankAccountsPath = PropertyPathInfo.Create<TTrn, CommonAccountsStructure>(t => t.Accounts.BankAccounts, null);
                    TransactionValidationHelper.ValidateTransactionAccounts(trn.Accounts.BankAccounts, bankAccountsPath, trn.Participants.Company, taxFeeTaxesCheck, taxFeeFeesCheck, partialPenaltyCheck, isInitialTrn, isNotDiscount, validationContext, ref result);
                }

                if (trn.Setup.IntercoAccounts)
                {
                    var party2Di = trn.Participants.Counterparty;
                    // Interco flows need a counterparty that is itself a company, and a missing
                    // counterparty fails here too.
                    if (party2Di == null || party2Di.Master.PartyType != PartyType.Company)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.ErrorIncorrectCounterpartyForIntercoTrn, (TTrn a) => (long)a.Participants.Counterparty.Id);
                    }

                    // With the Both flow type, both this block and the next one run, so the
                    // company and counterparty account sets are each validated against their own
                    // participant.
                    if (trn.Setup.IntercoFlowsType == IntercoFlowsType.Company || trn.Setup.IntercoFlowsType == IntercoFlowsType.Both)
                    {
                        var intercoCmpPath = PropertyPathInfo.Create<TTrn, CommonAccountsStructure>(t => t.Accounts.IntercoAccountsCmp, null);
                        TransactionValidationHelper.ValidateTransactionAccounts(trn.Accounts.IntercoAccountsCmp, intercoCmpPath, trn.Participants.Company, taxFeeTaxesCheck, taxFeeFeesCheck, partialPenaltyCheck, isInitialTrn, isNotDiscount, validationContext, ref result);
                    }

                    if (trn.Setup.IntercoFlowsType == IntercoFlowsType.Both || trn.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty)
                    {
                        var intercoCntrpPath = PropertyPathInfo.Create<TTrn, CommonAccountsStructure>(t => t.Accounts.IntercoAccountsCntrp, null);
                        TransactionValidationHelper.ValidateTransactionAccounts(trn.Accounts.IntercoAccountsCntrp, intercoCntrpPath, trn.Participants.Counterparty, taxFeeTaxesCheck, taxFeeFeesCheck, partialPenaltyCheck, isInitialTrn, isNotDiscount, validationContext, ref result);
                    }

                    // The chart must contain both companies; the counterparty company is reloaded
                    // eagerly so its paths through the chart can be found. A missing counterparty
                    // is reported above, so the chart check is skipped in that case.
                    if (trn.Setup.IntercoChart && party2Di != null)
                    {
                        var companyFrom = trn.Participants.Company.Master;
                        var companyToBase = trn.Participants.Counterparty.Master;

                        // Finds a chart whose company list contains both the company and the
                        // counterparty. If none matches, the else branch reports it against the
                        // "Company" key.
                        var chart = IocContainer.Get<IIntercoChartRepository>().GetChartByExpressionEager(x =>
                                                     x.Companies.Any(c => c.Cmp.Id == companyFrom.Id) &&
                                                     x.Companies.Any(c => c.Cmp.Id == companyToBase.Id));

                        if (chart != null)
                        {
                            var companyTo = IocContainer.Get<IRepository<Company, int>>().Get(companyToBase.Id, EagerLoadingMode.FirstLevelRelations);

                            // The paths found between the two companies in this chart are what
                            // ValidateChartAccounts checks the two interco account sets against.
                            var companyPath = IocContainer.Get<IIntercoPaymentBL>().FindPaths(companyFrom, companyTo, chart);

                            TransactionValidationHelper.ValidateChartAccounts(trn.Accounts.IntercoAccountsCmp, trn.Accounts.IntercoAccountsCntrp, chart, companyPath,
                                                                           taxFeeTaxesCheck, taxFeeFeesCheck, isInitialTrn, isNotDiscount, validationContext, ref result);
                        }
                        else
                        {
                            result = false;
                            validationContext.AddInvalid(SR.IntercoChartDoesntExistForSelectedCompanies, "Company");
                        }
                    }
                }

                // Comparing with false means that a missing transaction type yields null and skips
                // this check; only a type that explicitly lacks interco flows conflicts with
                // enabled interco accounts.
                if (trn.GeneralInfo.Type?.HasInterco == false && trn.Setup.IntercoAccounts)
                {
                    result = false;
                    validationContext.AddInvalid(SR.ErrorTrnTypeHasNotIntercoFlows, (TTrn a) => a.GeneralInfo.Type);
                }

                var prevVersion = trn.PrevVersion;
                var startdt = trn.Properties.StartDate;

                // A zero or negative amount is allowed only for early redemption; there the amount
                // is instead checked against the remaining principal below.
                if (trn.Properties.TrnAmount <= 0 && trn.RenegotiationType != RenegotiationType.EarlyRedemption)
                {
                    result = false;
                    validationContext.AddInvalid(SR.ErrorTrnAmountLessZero, (TTrn a) => a.Properties.TrnAmount);
                }

                // Both renegotiation types read PrevVersion without a null check, so they rely on
                // it being set.
                if (trn.RenegotiationType == RenegotiationType.ChangeOnDate || trn.RenegotiationType == RenegotiationType.EarlyRedemption)
                {
                    // The start date must equal the computed application date exactly. An earlier
                    // date reports the minimum-border message and a later one the maximum-border
                    // message. The two out values are not used.
                    var applicationDate = ShortTermTrnBL<TTrn, TSchedule, TTax, TFee, TPenalty>.GetValidApplicationDate(prevVersion, startdt, out _, out _);
                    if (startdt < applicationDate)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.ErrorRenegotiationInvalidStartDateMinBorder, (TTrn a) => a.Properties.StartDate);
                    }
                    else if (startdt != applicationDate)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.ErrorRenegotiationInvalidStartDateMaxBorder, (TTrn a) => a.Properties.StartDate);
                    }

                    if (trn.RenegotiationType == RenegotiationType.EarlyRedemption)
                    {
                        // The calendar is chosen by the branch of the interest bank account. When
                        // there is no interest account the branch id passed is null. The deferment
                        // is applied to the start date to get the date from which the remaining
                        // principal is read.
                        var calendar = IocContainer.Get<IBranchCalendarRepository>()
                            .GetMappedCalendarForRollingDate(trn.Accounts.BankAccounts.Interest?.GetAccount().Branch.Id, null);
                        var maturityApplicationDate = TrnCalculationHelper.ApplyDeferment(calendar, trn.Properties.StartDate,
                            trn.Setup.Deferment, null);

                        // Takes the earliest previous schedule row maturing strictly after that
                        // date. For example, with rows on 1 Apr (principal 1000) and 1 May
                        // (principal 800) and a date of 15 Apr, the 1 May row is chosen and its
                        // principal of 800 is used.
                        var prevPrincipalDate = prevVersion.Schedule.OrderBy(x => x.MaturityDate).FirstOrDefault(x => x.MaturityDate > maturityApplicationDate);

                        decimal? remainingPrincipal;

                        // When no row is found, the lifted comparison with null is false, so only
                        // the zero check can fire here.
                        if (trn.Setup.RedemptionAmount > prevPrincipalDate?.Principal)
                        {
                            result = false;
                            validationContext.AddInvalid(SR.ErrorRedemptionAmountMustBeLessOrEqualToPrevOP, (TTrn x) => x.Setup.RedemptionAmount);
                        }
                        else if (trn.Setup.RedemptionAmount == 0)
                        {
                            result = false;
                            validationContext.AddInvalid(SR.ErrorRedemptionAmountCantBeZero, (TTrn x) => x.Setup.RedemptionAmount);
                        }

                        // Continuing the example, a redemption of 300 leaves 500, and TrnAmount
                        // must then be exactly 500. If no schedule row was found this is null, so
                        // the inequality below is always true and the amount is reported.
                        remainingPrincipal = prevPrincipalDate?.Principal - trn.Setup.RedemptionAmount;

                        if (trn.Properties.TrnAmount != remainingPrincipal)
                        {
                            result = false;
                            validationContext.AddInvalid(SR.ErrorIncorrectCalculatedTrnAmount, (TTrn x) => x.Properties.TrnAmount);
                        }

                        var type = trn.GeneralInfo.Type;

                        if (trn.Setup.IntercoAccounts)
                        {
                            // A null type short-circuits to true, so a missing type is reported as
                            // missing flow codes. Both the credit and the debit flow must be set.
                            if (type?.IntercoFlows.RedemptionCredit.Flw == null ||
                                type.IntercoFlows.RedemptionDebit.Flw == null)
                            {
                                result = false;
                                validationContext.AddInvalid(SR.ErrorRedemptionFlowCodeOfIntercoFlowsIsRequired, (TTrn x) => x.GeneralInfo.Type);
                            }
                        }

                        // Penalty flow codes are required only when the penalty check is active
                        // and interco accounts are used.
                        if (partialPenaltyCheck && trn.Setup.IntercoAccounts)
                        {
                            if (type?.IntercoFlows.PenaltyCredit.Flw == null ||
                                type.IntercoFlows.PenaltyDebit.Flw == null)
                            {
                                result = false;
                                validationContext.AddInvalid(SR.ErrorPenaltyFlowCodeOfIntercoFlowsIsRequired, (TTrn x) => x.GeneralInfo.Type);
                            }
                        }
                    }
                  
                    
                }
                else if (trn.RenegotiationType == RenegotiationType.CarryForward)
                {
                    // A carry forward must start on the last previous maturity date that had a
                    // positive amortization.
                    var prevRenegotDate = prevVersion.Schedule.Where(x => x.Amortization > 0).Max(x => x.MaturityDate);

                    if (startdt != prevRenegotDate)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.ErrorCarryForwardInvalidApplicationDate, (TTrn a) => a.Properties.StartDate);
                    }

                    // The new amount must equal the previous amount plus the carry forward
                    // payment. For example, a previous 1000 with a payment of 200 requires 1200.
                    if (trn.Properties.TrnAmount - trn.Setup.CarryForwardPayment != prevVersion.Properties.TrnAmount)
                    {
                        string errorMsg = "";

                        errorMsg = SR.ErrorCarryForwardTrnAmountMismatch;

                        validationContext.AddInvalid(errorMsg, (TTrn a) => a.Properties.TrnAmount);
                        result = false;
                    }

                    // For bond credits, any positive carry forward payment is rejected.
                    if (trn is BondCredit && trn.Setup.CarryForwardPayment > 0)
                    {
                        validationContext.AddInvalid(SR.ErrorCarryForwardAmountMustBeLessOrEqualToPrevVersion, (TTrn a) => a.Setup.CarryForwardPayment);
                        result = false;
                    }
                }

                return result;


            });

            ValidateInstance.ByForBusinessLogicOnly((trn, validationContext) =>
            {
                var result = true;


                // An existing next version, meaning a renegotiation built on this transaction,
                // blocks the operation.
                var nextVersion = IocContainer.Get<IDITransactionBaseRepository<TTrn>>().GetNextVersion(trn);

                if (nextVersion != null)
                {
                    result = false;
                    validationContext.AddInvalid("Transaction can't be deleted because it has Renegotiation.");
                }

                return result;


            }, ValidationScopeBoxed.DeleteArr);

        }

        /// <summary>
        /// Bond credits are checked against the Amortization account and all other transactions
        /// against the Initial account.
        /// </summary>
        private static Account2DI GetDefaultAccount(CommonAccountsStructure trnAccounts, TTrn trn)
        {
            return trn is BondCredit ? trnAccounts.Amortization : trnAccounts.Initial;
        }
    }
}
