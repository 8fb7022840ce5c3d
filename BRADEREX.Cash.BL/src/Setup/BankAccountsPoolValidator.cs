using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// The validators perform the business logic checks and each must not hit the database more than once.
    /// The validators should use their own DB queries instead of lazyloads
    /// </summary>
    public class BankAccountsPoolValidator : ValidationDefEx<BankAccountsPool>
    {
        public BankAccountsPoolValidator()
        {
            DefineUniqueIndex(x =>
                    x.Code);
            // Code is mandatory
            Define(x => x.Code).
                NotNullableAndNotEmpty();
            // PivotAccount is mandatory
            Define(x => x.PivotAccount).
                NotNullable();
            // Accounts is mandatory
            Define(x => x.Accounts).
                NotNullable();
            // ZbaSettings
            Define(x => x.ZbaSettings).HasValidElements();

            // Pivot account must belong to the accounts selection
            ValidateInstance.By(CheckPivotAccountInSelection);

            // All accounts should have the same currency
            ValidateInstance.By(CheckSameCurrency);

            // Real accounts only. Intercompany accounts not allowed
            ValidateInstance.By(CheckThatOnlyRealAccounsSelected);

            // Combination of account + string to search must be unique across pools
            ValidateInstance.ByForBusinessLogicOnly((accPool, context) => CheckThatCombinationOfAccAndStrToSrchUnique(accPool, context));

            // Accounts must belong to the chart companies (when chart is selected)
            ValidateInstance.By(CheckThatAccountsBelongToChartCompanies);

            // Accounts must belong to bank (when bank is selected)
            ValidateInstance.By(CheckThatAccountsBelongToBank);

            // PivotStringToSearch required
            ValidateInstance.By(CheckThatPivotStringToSearchIsNotEmpty);

            // Debit and credit rule required
            ValidateInstance.By(CheckRules);

            // Transaction type required
            ValidateInstance.By(CheckTransaction);
        }

        private bool CheckPivotAccountInSelection(BankAccountsPool accPool, IConstraintValidatorContext context)
        {
            // Matches by Id, not by reference, so a different instance of the same account still
            // counts as selected.
            bool result = accPool.Accounts.Select(x => x.Id).Contains(accPool.PivotAccount.Id);
            if (!result)
            {
                context.AddInvalid<BankAccountsPool, Account2Cash>(SR.ValidationErrPivotAccountMustBePartOfAccountSelection,
                               p => p.PivotAccount);
            }

            return result;
        }

        private bool CheckSameCurrency(BankAccountsPool accPool, IConstraintValidatorContext context)
        {
            // Every account, the pivot included, is compared with the pivot's currency; an empty
            // Accounts list passes.
            bool result = accPool.Accounts.All(x => x.Master.Currency.Id == accPool.PivotAccount.Master.Currency.Id);
            if (!result)
            {
                context.AddInvalid(SR.ValidationErrSelectedAccountsMustHaveTheSameCurrency);
            }

            return result;
        }

        private bool CheckThatOnlyRealAccounsSelected(BankAccountsPool accPool, IConstraintValidatorContext context)
        {
            bool result = false;
            // Neither the pivot nor the rest may be an intercompany account
            if (accPool.PivotAccount.Master.GetTypeUnproxied() == typeof(Account))
            {
                // GetTypeUnproxied is compared rather than GetType, so an NHibernate proxy of
                // Account still counts as a real account.
                result = accPool.Accounts.All(x => x.Master.GetTypeUnproxied() == typeof(Account));
            }
            if (!result)
            {
                context.AddInvalid(
                    SR.ValidationErrCannotContainIntercompanyAccounts);
            }

            return result;
        }

        /// <summary>
        /// A combination of account + string to search must be unique across pools
        /// </summary>
        private bool CheckThatCombinationOfAccAndStrToSrchUnique(BankAccountsPool accPool, IConstraintValidatorContext context)
        {
            // Loads every other pool in one query, so the loop below only reads memory; the Id
            // filter keeps the pool being saved out of the comparison.
            IList<BankAccountsPool> otherPools = IocContainer.Get<IRepository<BankAccountsPool, long>>()
                .Queryable.Where(x => x.Id != accPool.Id).ToList();

            foreach (ZBASetting zbaSetting in accPool.ZbaSettings)
            {
                // Same counterpart account with the same search string in another pool's ZBA
                // settings is rejected; the first clash found stops the check with one message.
                if (otherPools.Any(x => x.ZbaSettings.Any(y => y.CptAccount.Id == zbaSetting.CptAccount.Id && y.StringToSearch == zbaSetting.StringToSearch)))
                {
                    context.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrCombOfAccAndStrToSrchShouldBeUniqueAmongPools,
                        zbaSetting.CptAccount.Master.Code, zbaSetting.StringToSearch));
                    return false;
                }
                // Compares the pivot search string of the other pool with this pool's pivot search
                // string, for every setting that shares the counterpart account.
                if (otherPools.Any(x => x.ZbaSettings.Any(y => y.CptAccount.Id == zbaSetting.CptAccount.Id && y.Owner.PivotStringToSearch == zbaSetting.Owner.PivotStringToSearch)))
                {
                    context.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrCombOfCptAccAndPivotStrToSrchShouldBeUniqueAmongPools,
                        zbaSetting.CptAccount.Master.Code, zbaSetting.Owner.PivotStringToSearch));
                    return false;
                }
            }

            // Other pools without a pivot search string are skipped, so two pools on one pivot
            // account only clash when both have the same non-empty string.
            if (otherPools.Any(x => !string.IsNullOrEmpty(x.PivotStringToSearch) && x.PivotAccount.Id == accPool.PivotAccount.Id && x.PivotStringToSearch == accPool.PivotStringToSearch))
            {
                context.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrCombOfAccAndStrToSrchShouldBeUniqueAmongPools,
                accPool.PivotAccount.Master.Code, accPool.PivotStringToSearch));
                return false;
            }

            return true;
        }

        /// <summary>
        /// When Interco chart defined bank accounts belog to chart companies
        /// </summary>
        private bool CheckThatAccountsBelongToChartCompanies(BankAccountsPool accPool, IConstraintValidatorContext context)
        {
            if (accPool.IntercoChart == null)
            {
                return true;
            }

            foreach (Account2Cash account in accPool.Accounts)
            {
                // The account owner company must be one of the chart's companies; the message
                // lists all chart company codes joined by "; ".
                bool result = accPool.IntercoChart.Companies.Select(x => x.Cmp.Id).Contains(account.Master.AccOwner.Id);

                if (!result)
                {
                    string compList = string.Join("; ", accPool.IntercoChart.Companies.Select(x => x.Cmp.Code));
                    context.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrAccountsMustBelongToChartCompanies,
                                                     compList));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// When bank is specified bank accounts belog to the bank
        /// </summary>
        private bool CheckThatAccountsBelongToBank(BankAccountsPool accPool, IConstraintValidatorContext context)
        {
            if (accPool.Bank == null)
            {
                return true;
            }

            foreach (Account2Cash account in accPool.Accounts)
            {
                // The master is unproxied and cast to Account so Branch can be read; a master of
                // another type is skipped here and reported by the intercompany check.
                Account realAccount = account.Master.GetUnproxied() as Account;
                if (realAccount != null && realAccount.Branch.Bank.Id != accPool.Bank.Id)
                {
                    context.AddInvalid(string.Format(Cult.Inv(), SR.ValidationErrAccountsMustBelongToBank,
                                                     accPool.Bank.Code));
                    return false;
                }
            }

            return true;
        }

        private bool CheckThatPivotStringToSearchIsNotEmpty(BankAccountsPool accPool, IConstraintValidatorContext context)
        {
            // Pools with no ZBA settings need no pivot search string.
            if (accPool.ZbaSettings.Count == 0)
            {
                return true;
            }

            // Whitespace alone counts as empty here, stricter than the Code check.
            if (String.IsNullOrWhiteSpace(accPool.PivotStringToSearch))
            {
                context.AddInvalid<BankAccountsPool, string>(
                    string.Format(Cult.Inv(), MiroLin.BL.SR.ValidationErrPropRequired, SR.PivotStringToSearch),
                    x => x.PivotStringToSearch);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Debit Rule and Credit Rule Should be specified if at least one ZBA is specified
        /// </summary>
        private bool CheckRules(BankAccountsPool accPool, IConstraintValidatorContext context)
        {
            bool result = true;
            // Without ZBA settings no sweep is generated, so both rules may stay empty.
            if (accPool.ZbaSettings.Count == 0)
            {
                return true;
            }

            // Both rules are checked before returning, so a missing debit and credit rule each
            // give their own message.
            if (accPool.DebitRule == null)
            {
                context.AddInvalid<BankAccountsPool, Setup.AutoRec.CashRcnRule>(
                    string.Format(Cult.Inv(), MiroLin.BL.SR.ValidationErrPropRequired, SR.DebitRule),
                    x => x.DebitRule);
                result = false;
            }

            if (accPool.CreditRule == null)
            {
                context.AddInvalid<BankAccountsPool, Setup.AutoRec.CashRcnRule>(
                    string.Format(Cult.Inv(), MiroLin.BL.SR.ValidationErrPropRequired, SR.CreditRule),
                    x => x.CreditRule);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Transaction Type Should be specified if at least one ZBA is specified
        /// </summary>
        private bool CheckTransaction(BankAccountsPool accPool, IConstraintValidatorContext context)
        {
            bool result = true;
            if (accPool.ZbaSettings.Count == 0)
            {
                return true;
            }

            if (accPool.TransactionType == null)
            {
                context.AddInvalid<BankAccountsPool, Transaction.CashTransactionType>(
                    string.Format(Cult.Inv(), MiroLin.BL.SR.ValidationErrPropRequired, SR.TrnCode),
                    x => x.TransactionType);
                result = false;
            }
            // Applicable for all trn types including system one - Proceeds Transfer
            else if (accPool.CreditRule != null && accPool.DebitRule != null)
            {
                Transaction.CashTransactionType trnType = accPool.TransactionType;
                IReadOnlyCollection<FlowCode> flowCodeCr = accPool.CreditRule.GetGenerationFlowCodes();
                IReadOnlyCollection<FlowCode> flowCodeDb = accPool.DebitRule.GetGenerationFlowCodes();

                // A rule must generate exactly one flow code, and it must equal the transaction
                // type's credit flow; e.g. two codes fail even when one of them matches.
                if (flowCodeCr.Count != 1 || flowCodeCr.Single().Id != trnType.CrFlow.Id)
                {
                    context.AddInvalid<BankAccountsPool, Setup.AutoRec.CashRcnRule>(
                        string.Format(Cult.Inv(), SR.ValidationErrRuleMustContainOneFlowCode, SR.CreditFlowCode),
                        x => x.CreditRule);
                    result = false;
                }

                // Same rule for the debit side against the transaction type's debit flow.
                if (flowCodeDb.Count != 1 || flowCodeDb.Single().Id != trnType.DbFlow.Id)
                {
                    context.AddInvalid<BankAccountsPool, Setup.AutoRec.CashRcnRule>(
                        string.Format(Cult.Inv(), SR.ValidationErrRuleMustContainOneFlowCode, SR.DebitFlowCode),
                        x => x.DebitRule);
                    result = false;
                }
            }

            return result;
        }
    }
}
