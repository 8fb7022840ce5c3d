/*
 * Builds the fee (retention) cash flows owed on a transaction cash flow. The ID-based GetFees
 * loads the entities, builds a cash flow and hands it to GetFees(CashFlow). For every general fee
 * rule matched by flow code, account and date, that method prices one retention flow through
 * GetRetentionCashFlow, then attaches any fee-on-fee flows from GetFeesOnFee. GetRetentionCashFlow
 * clones the base flow onto the fee account and retention flow code, then sums the fixed, unit and
 * stepped costs and clamps the total. It then converts the total into the account currency and, if
 * needed, the fee account currency. Most repositories and the current user are held in Lazy
 * wrappers, so they are resolved only on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.CurrencyRateBL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Helpers;

namespace BRADEREX.Cash.BL.Setup
{
    public sealed class FeeBL : IFeeBL
    {
        #region Fields

        private readonly IGeneralFeeIdentificationRuleRepository _feeRepository;
        private readonly IFeeOnFeeIdentificationRuleRepository _feeOnFeeRepository;
        private readonly IBudgetCodeSubstitutionRuleRepository _budgetCodeRepo;
        private readonly IAvailabilityConditionRepository _availConditionRepo;
        /// <summary>
        /// Computes the stepped part of a fee from the fee's steps, a transaction amount and the
        /// fee's calculation type.
        /// </summary>
        private readonly FeeStepCalculator<GeneralFee, int, FeeStepGF> _feeStepCalculator;
        private readonly Lazy<ICurrencyRateBL> _currencyRateBLLazy;
        private readonly Lazy<IQuotationPlaceIdentificationRuleRepository> _qpRulesRepositoryLazy;
        private readonly Lazy<IRepository<Account2Cash, long>> _accountRepoLazy;
        private readonly Lazy<IRepository<FlowCode, int>> _flowCodeRepoLazy;
        private readonly Lazy<IRepository<Currency, string>> _currencyRepoLazy;
        private readonly Lazy<IRepository<QuotationPlace, int>> _quotPlaceRepoLazy;
        private readonly Lazy<IUserSession> _userSessionLazy;
        /// <summary>
        /// Current user stamped as ModifiedBy on every cloned flow.
        /// </summary>
        private readonly Lazy<User> _currentUserLazy;

        private ICurrencyRateBL _currencyRateBL => _currencyRateBLLazy.Value;
        private IQuotationPlaceIdentificationRuleRepository _qpRulesRepository => _qpRulesRepositoryLazy.Value;
        private IRepository<Account2Cash, long> _accountRepo => _accountRepoLazy.Value;
        private IRepository<FlowCode, int> _flowCodeRepo => _flowCodeRepoLazy.Value;
        private IRepository<Currency, string> _currencyRepo => _currencyRepoLazy.Value;
        private IRepository<QuotationPlace, int> _quotPlaceRepo => _quotPlaceRepoLazy.Value;
        private IUserSession _userSession => _userSessionLazy.Value;
        private User _currentUser => _currentUserLazy.Value;

        #endregion

        #region Constructors

        public FeeBL(IGeneralFeeIdentificationRuleRepository feeRepo,
                     IFeeOnFeeIdentificationRuleRepository feeOnFeeRepo,
                     IBudgetCodeSubstitutionRuleRepository budgetCodeRepo,
                     IAvailabilityConditionRepository availConditionRepo,
                     FeeStepCalculator<GeneralFee, int, FeeStepGF> feeStepCalculator,
                     Lazy<IRepository<Account2Cash, long>> accountRepo,
                     Lazy<IRepository<Currency, string>> currencyRepo,
                     Lazy<IRepository<FlowCode, int>> flowCodeRepo,
                     Lazy<IRepository<QuotationPlace, int>> quotationPlaceRepo,
                     Lazy<ICurrencyRateBL> currencyRateBL,
                     Lazy<IQuotationPlaceIdentificationRuleRepository> qpRulesRepo,
                     Lazy<IUserSession> userSession)
        {
            _feeRepository = feeRepo;
            _feeOnFeeRepository = feeOnFeeRepo;
            _budgetCodeRepo = budgetCodeRepo;
            _availConditionRepo = availConditionRepo;
            _feeStepCalculator = feeStepCalculator;
            _accountRepoLazy = accountRepo;
            _currencyRepoLazy = currencyRepo;
            _flowCodeRepoLazy = flowCodeRepo;
            _quotPlaceRepoLazy = quotationPlaceRepo;
            _currencyRateBLLazy = currencyRateBL;
            _qpRulesRepositoryLazy = qpRulesRepo;
            _userSessionLazy = userSession;
            // Deferred so the session's CurrentUser is read only when the first flow is cloned,
            // not when FeeBL is constructed.
            _currentUserLazy = new Lazy<User>(() => _userSession.CurrentUser.Entity);
        }

        #endregion

        #region Methods: Public
        
        [NotNull]
        public IReadOnlyCollection<CashFlow> GetFees(long accountId, int flowCodeId, decimal trnAmount, string trnCurrencyId,
            bool isDebit, int quotPlaceId)
        {
            var account = _accountRepo.Get(accountId, EagerLoadingMode.CascadeDetails);
            var flowCode = _flowCodeRepo.Get(flowCodeId, EagerLoadingMode.CascadeDetails);
            var currency = _currencyRepo.Get(trnCurrencyId, EagerLoadingMode.CascadeDetails);
            var quotationPlace = _quotPlaceRepo.Get(quotPlaceId, EagerLoadingMode.CascadeDetails);

            // Any lookup that returns null aborts before any rule is read, so callers get an
            // ArgumentException rather than a partial fee set.
            if(flowCode == null || account == null || currency == null || quotationPlace == null)
                throw new ArgumentException("Could not find flow code/account/transaction currency/quotation place for fees calculation");

            // The built flow carries today's date as TrnDate and the requested side as IsDebit for
            // rule matching and rate lookups.
            return GetFees(new CashFlow {Account = account,
                                         TrnDate = DateTimeHelper.UtcToday,
                                         IsDebit = isDebit,
                                         FlowCode = flowCode,
                                         TrnAmount = trnAmount,
                                         TrnCurrency = currency,
                                         QuotationPlace = quotationPlace});
        }

        [NotNull]
        public IReadOnlyCollection<CashFlow> GetFees(CashFlow cashFlow)
        {
            if(cashFlow == null)
                throw new ArgumentNullException(nameof(cashFlow));

            var feeRules = _feeRepository.GetGeneralFeeRule(cashFlow.FlowCode, cashFlow.Account, cashFlow.TrnDate);
            
            // With no matching rules, the shared empty array is returned rather than a new list.
            if(feeRules.Count == 0)
                return Array.Empty<CashFlow>();

            var result = new List<CashFlow>();

            foreach(var feeRule in feeRules)
            {
                var fee = feeRule.Fee;
                // The parent fee is priced against the transaction currency, because that is the
                // currency TrnAmount is expressed in.
                var feeCf = GetRetentionCashFlow(fee, cashFlow, feeRule.RetCode, feeRule.FeeAccount, cashFlow.TrnCurrency,
                    cashFlow.QuotationPlace, cashFlow.TrnDate, cashFlow.IsDebit);

                // Fees-on-fee are priced from the retention flow just built, so their base amount
                // is this fee, not the original transaction.
                var feesOnFee = GetFeesOnFee(cashFlow, feeCf, fee, feeRule.RetCode, feeRule.FeeAccount);
                // Fee-on-fee flows are nested inside the parent fee flow's Fees, not added to the
                // result, so the returned collection holds one flow per general fee rule.
                if(feesOnFee.Count > 0)
                    feeCf.Fees.UnionWith(feesOnFee);

                result.Add(feeCf);
            }

            return result;
        }

        [NotNull]
        public IReadOnlyCollection<CashFlow> GetFeesOnFee([NotNull] CashFlow cashFlow,
            [NotNull] CashFlow retentionCashFlow, [NotNull] GeneralFee fee, FlowCode retentionFlowCode,
            Account2Cash feeAcc)
        {
            if(cashFlow == null)
                throw new ArgumentNullException(nameof(cashFlow));
            if(fee == null)
                throw new ArgumentNullException(nameof(fee));

            // Fee-on-fee rules are matched by the parent fee rather than by flow code.
            var foFRuleList = _feeOnFeeRepository.GetFeeOnFeeRule(fee, cashFlow.Account, cashFlow.TrnDate);
            var feeOnFee = foFRuleList?.Select(e => e.FeeOnFee)
                                       .ToList();

            // A null rule list from the repository is treated the same as an empty one.
            if(feeOnFee == null || feeOnFee.Count == 0)
                return Array.Empty<CashFlow>();

            var result = new List<CashFlow>();

            // Each fee-on-fee uses the parent fee's currency as its transaction currency. It is
            // capped at the retention flow's Amount, so it can never exceed the fee it is charged
            // on. A null retentionCashFlow is rejected by GetRetentionCashFlow, but only once at
            // least one rule exists.
            foreach(var feeOF in feeOnFee)
                result.Add(GetRetentionCashFlow(feeOF, retentionCashFlow, retentionFlowCode, feeAcc, fee.Currency,
                    cashFlow.QuotationPlace, cashFlow.TrnDate, cashFlow.IsDebit, restrictAmountToBaseCashFlow: true));

            return result;
        }
        #endregion

        private CashFlow GetRetentionCashFlow(GeneralFee fee, 
            [NotNull] CashFlow baseCashFlow, 
            FlowCode retentionFlowCode, 
            Account2Cash feeAccount,
            Currency trnCurrency,
            QuotationPlace quotationPlace,
            DateTime transactionDate,
            bool isDebit,
            bool restrictAmountToBaseCashFlow = false
            )
        {
            if(baseCashFlow == null)
                throw new ArgumentNullException(nameof(baseCashFlow));

            // The clone supplies the account, flow code, dates and budget code. Only the amounts
            // are set below.
            var cashFlow = CloneCashFlow(baseCashFlow, feeAccount, retentionFlowCode);

            var feeValue = 0m;
            // Stays 0 unless the fee-account conversion below runs. At the end, 0 means TrnAmount
            // equals Amount.
            var originalValue = 0m;

            if(fee.FixedCost != null)
                feeValue += fee.FixedCost.Value;

            // Example: FixedCost 2, UnitCost 0.5 and Number 4 give 2 + 0.5*4 = 4 before steps.
            if(fee.UnitCost != null)
                feeValue += fee.UnitCost.Value*baseCashFlow.Number;

            // Read from the cloned flow's account, which is the fee account when one is given. The
            // owner's reference currency serves as the cross currency in every rate lookup below.
            var company = cashFlow.Account.Master.AccOwner;

            var transactionAmount = baseCashFlow.TrnAmount;

            // Only the amount fed to the step calculator is converted into the fee currency here.
            // Debits use Bid and credits use Ask. If no rate is found, the amount is used
            // unconverted.
            if(fee.Currency.Id != trnCurrency.Id)
            {
                var rate = _currencyRateBL.GetRate(quotationPlace ?? _qpRulesRepository.GetQuotationPlaceFromRules(baseCashFlow.Account.Master)?.QuotationPlace,
                    trnCurrency,
                    fee.Currency,
                    company.CountryRegion.RefCurrency,
                    transactionDate);
                if(rate != null) transactionAmount *= isDebit ? rate.Bid : rate.Ask;
            }

            // Steps run on the possibly converted transaction amount. Fixed and unit costs are
            // added without any conversion.
            if(fee.FeeSteps?.Count > 0)
                feeValue += _feeStepCalculator.Calculate(fee.FeeSteps, transactionAmount, fee.CalculationType);

            // The minimum and maximum apply in the fee currency, before any conversion into
            // account currencies.
            feeValue = feeValue.Clamp(fee.MinimumCost, fee.MaximumCost);

            if(fee.Currency.Id != baseCashFlow.Account.Master.Currency.Id) //перевод комиссии в валюту счета (при необходимости)
            {
                // Unlike the step conversion, this step needs a quotation place. If none was
                // passed and the base account's rules give none, it throws. The value assigned
                // here persists into the later code.
                quotationPlace = quotationPlace ?? _qpRulesRepository.GetQuotationPlaceFromRules(baseCashFlow.Account.Master)?.QuotationPlace;
                if(quotationPlace == null)
                    throw new InvalidOperationException(
                        $"Quotation place for acc '{baseCashFlow.Account.Master.Code}' not found");

                var rate = _currencyRateBL.GetRate(quotationPlace, fee.Currency,
                    baseCashFlow.Account.Master.Currency,
                    company.CountryRegion.RefCurrency,
                    transactionDate);
                // This conversion always uses Bid, whichever side the flow is on.
                if(rate != null)
                    feeValue *= rate.Bid;
            }

            if(feeAccount != null && feeAccount.Master.Currency.Id != baseCashFlow.Account.Master.Currency.Id) //при необходимости перевод основной валюты комиссии в валюту отчисления
            {
                // The quotation place always comes from the fee account's rules here, replacing
                // any passed or earlier value.
                quotationPlace = _qpRulesRepository.GetQuotationPlaceFromRules(feeAccount.Master)?.QuotationPlace;
                if(quotationPlace == null)
                    throw new InvalidOperationException(
                        $"Quotation place for acc '{baseCashFlow.Account.Master.Code}' not found");

                var rate = _currencyRateBL.GetRate(quotationPlace,
                    baseCashFlow.Account.Master.Currency, feeAccount.Master.Currency,
                    company.CountryRegion.RefCurrency,
                    transactionDate);
                if(rate != null)
                {
                    // Keeps the amount in the base account currency. Example: a fee of 10 and a
                    // Bid of 0.9 give TrnAmount 10 and Amount 9.
                    originalValue = feeValue;
                    feeValue *= rate.Bid;
                }
            }

            // Applied after all conversions, so the cap compares against the base flow's Amount in
            // the final currency.
            if(restrictAmountToBaseCashFlow)
                feeValue = feeValue.Clamp(null, baseCashFlow.Amount);

            // TrnAmount matches the clone's TrnCurrency, which is the base account currency.
            // Amount is in the fee account currency when that conversion ran.
            cashFlow.TrnAmount = originalValue != 0 ? originalValue : feeValue;
            cashFlow.Amount = feeValue;

            return cashFlow;
        }

        private CashFlow CloneCashFlow(CashFlow cashFlow, Account2Cash feeAccount, FlowCode retentionFlowCode = null)
        {
            // A missing retention flow code or fee account falls back to the base flow's own flow
            // code or account.
            var flowCode = retentionFlowCode ?? cashFlow.FlowCode;
            var account = feeAccount ?? cashFlow.Account;

            // The new flow is always a debit with Number 1 and status Original. It uses the base
            // account's currency even when posted to a fee account. Its value date comes from the
            // availability conditions and is never earlier than TrnDate.
            var newCf = new CashFlow
                            {
                                Account = account,
                                Status = CashFlowStatus.Original,
                                RecState = 0,
                                TrnCurrency = cashFlow.Account.Master.Currency,
                                FlowCode = flowCode,
                                ValueDate = _availConditionRepo.GetValueDate(cashFlow.TrnDate, flowCode.Id, cashFlow.Account.Id)
                                                               .Clamp(cashFlow.TrnDate, null),
                                TrnDate = cashFlow.TrnDate,
                                Number = 1,
                                IsDebit = true,
                                Description = cashFlow.Description,
                                Reference = cashFlow.Reference,
                                Origin = new CashFlowOrigin(20),
                                CreationDateTime = DateTimeHelper.UtcNow,
                                ModificationDateTime = DateTimeHelper.UtcNow,
                                ModifiedBy = _currentUser
                            };
            // Resolved only after the flow is fully populated, because the default budget code
            // lookup receives the new flow itself.
            newCf.BudgetCode = _budgetCodeRepo.GetDefaultBudgetCode(newCf);

            return newCf;
        }
    }
}
