/*
 * Provides the shared base for manual reconciliations that match bank transactions to cash flows
 * under an optional copy scheme. The constructor resolves repositories from the IoC container and,
 * when a builder is given, takes the copy scheme id, the confirmation flags and the checks a
 * subclass returns from GetCopySchemeChecks. The validation methods do not throw; they fill the
 * shared CriticalErrors and ConfirmationActions lists for the caller to act on.
 * UpdateCfByCopySchemeAndChangeStatus marks the cash flows actual and runs the scheme's checks and
 * updaters. It copies fields, user-defined fields and SEPA details from the first bank transaction
 * onto every cash flow, then saves the cash flows.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BRADEREX.Cash.BL.RecEngine
{
    public abstract class ManualBaseRcnProcessWithCopyScheme : IManualRcnProcess, IManualRcnProcessWithCopyScheme
    {
        protected readonly IRepository<CopyScheme, long> _copySchemeRepo;
        /// <summary>
        /// Stays null when no builder is passed; it is only read inside the copy-scheme branch,
        /// which a zero CopySchemeId skips.
        /// </summary>
        private readonly IEnumerable<IReconciliationBase> _allChecks;
        protected readonly IBudgetCodeSubstitutionRuleRepository _substitutionRepo;

        /// <summary>
        /// Возвращает список класов-проверок, выбранных в выбранной схеме копирования
        /// </summary>
        /// <returns></returns>
        protected abstract IEnumerable<IReconciliationBase> GetCopySchemeChecks();

        public ManRecMode Mode { get; }
        public IList<string> CriticalErrors { get; }
        public IList<ConfirmationAction> ConfirmationActions { get; }
        /// <summary>
        /// Keeps the enum's default value when no builder is passed, so no confirmation counts as
        /// already given.
        /// </summary>
        public ManRecConfirmations ConfirmationFlags { get; }

        private ICashDiscrepancyLimitRepository _discrLimitRepo { get; }
        /// <summary>
        /// Zero means no copy scheme. Copying and budget-code defaulting are then skipped in
        /// UpdateCfByCopySchemeAndChangeStatus.
        /// </summary>
        protected long CopySchemeId { get; set; }

        protected ManualBaseRcnProcessWithCopyScheme(IManualRcnProcessBaseBuilderWithCopyScheme builder, ManRecMode mode)
        {
            Mode = mode;
            CriticalErrors = new List<string>();
            ConfirmationActions = new List<ConfirmationAction>();
            // The repositories are resolved before the builder check, so they exist even on an
            // instance built without a builder.
            _discrLimitRepo = IocContainer.Get<ICashDiscrepancyLimitRepository>();
            _copySchemeRepo = IocContainer.Get<ICopySchemeRepository>();
            _substitutionRepo = IocContainer.Get<IBudgetCodeSubstitutionRuleRepository>();
            if (builder == null)
                return;

            CopySchemeId = builder.CopySchemeId;
            ConfirmationFlags = builder.ConfirmationFlags;
            // GetCopySchemeChecks is a virtual call made from the base constructor, so an override
            // runs before the derived constructor body and must not rely on fields that body sets.
            _allChecks = GetCopySchemeChecks();
        }

        /// <summary>
        /// Compares every bank transaction with the first one. Each differing field (transaction
        /// date, value date, currency) adds one error, so at most three are added per call.
        /// </summary>
        public virtual void DoPrerecValidation(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow> ent2List)
        {
            string BankTransactionCaption()
            {
                return LocalizationHelper.GetEntityCaption(typeof(BankTransaction));
            }

            // First throws on an empty list, so callers must pass at least one bank transaction.
            var firstBt = ent1List.First();

            if (ent1List.Any(t => t.TrnDate != firstBt.TrnDate))
                CriticalErrors.Add(SR.Val_TranDateMustBeSame(BankTransactionCaption()));

            if (ent1List.Any(t => t.ValueDate != firstBt.ValueDate))
                CriticalErrors.Add(SR.Val_FieldOfEntityMustBeSame(LocalizationHelper.GetPropertyCaption(typeof(BankTransaction), "ValueDate"), BankTransactionCaption()));

            // The static Equals treats two null currencies as equal and does not throw on a null.
            if (ent1List.Any(t => !Equals(t.TrnCurrency, firstBt.TrnCurrency)))
                CriticalErrors.Add(SR.Val_FieldOfEntityMustBeSame(LocalizationHelper.GetPropertyCaption(typeof(BankTransaction), "TrnCurrency"), BankTransactionCaption()));
        }

        //для одностороннего кэшфлоу - только перевод валюты
        protected virtual void UpdateTransactionAmountsAndCurrency(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow> ent2List)
        {
            if (ent1List == null)
            {
                throw new ArgumentNullException(nameof(ent1List));
            }
            if (ent2List == null)
            {
                throw new ArgumentNullException(nameof(ent2List));
            }
            // The ratio of total transaction-currency amount to total amount is applied to each
            // cash flow. Example: amounts 100 and 50 with TrnAmount 120 and 60 give rnd 180/150 =
            // 1.2, so a cash flow of 75 gets TrnAmount 90. A zero total returns early, leaving the
            // cash flows unchanged and avoiding a division by zero.
            var sum1 = ent1List.Sum(t => Math.Abs(t.Amount));
            if (sum1 == 0)
                return;

            // DoPrerecValidation reports bank transactions with differing currencies, so the first
            // transaction's currency stands for all of them.
            var cur1 = ent1List.First().TrnCurrency;
            var rnd = ent1List.Sum(t => Math.Abs(t.TrnAmount)) / sum1;

            foreach (var cf in ent2List)
            {
                cf.TrnAmount = Math.Round(rnd * cf.Amount, 4, MidpointRounding.AwayFromZero);
                cf.TrnCurrency = cur1;
                // When the account already holds the transaction currency, no conversion is
                // needed, so the quotation place is cleared.
                if (cf.Account.Master.Currency == cf.TrnCurrency)
                {
                    cf.QuotationPlace = null;
                }
            }
        }

        /// <summary>
        /// Rounds to two decimals away from zero, for example 10.005 at rate 1 gives 10.01. A
        /// missing quote yields 0 instead of an exception.
        /// </summary>
        protected static decimal CalcTrnAmountInOtherCurrency(CurrencyRateQuote quote, decimal amount)
        {
            return quote != null
                        ? Math.Round(amount * quote.CalcRate, 2, MidpointRounding.AwayFromZero)
                        : 0;
        }

        protected static QuotationPlace GetQuotationPlaceRec(AccountBaseCompany acc, string currencyTo, bool isDebitCf, DateTime trnDate, out CurrencyRateQuote quote)
        {
            var direct = isDebitCf
                            ? RateDirection.Debit
                            : RateDirection.Credit;
            quote = CurrencyRateQuoteHelper.GetQuote(acc, acc?.Currency.Id, currencyTo, direct, trnDate, null);
            var quoteCode = quote.qpCode;
            // Without a quotation place code the method returns null, but the out quote is still
            // set for the caller.
            if (String.IsNullOrEmpty(quoteCode))
            {
                return null;
            }
            var qpRepo = IocContainer.Get<IRepository<QuotationPlace, int>>();
            // Looks up the quotation place by code and returns null when none matches.
            var res = qpRepo.Queryable.FirstOrDefault(q => q.Code == quoteCode);

            return res;
        }

        public void UpdateCfByCopySchemeAndChangeStatus(IStatementRepository<BankTransaction, long> ent1Repository, IStatementRepository<CashFlow, long> ent2Repository, RcnBnkFlowResult res)
        {
            if (ent1Repository == null)
            {
                throw new ArgumentNullException(nameof(ent1Repository));
            }
            if (ent2Repository == null)
            {
                throw new ArgumentNullException(nameof(ent2Repository));
            }
            if (res == null)
            {
                throw new ArgumentNullException(nameof(res));
            }

            var ent1Tp = typeof(BankTransaction);
            var cftp = typeof(CashFlow);
            // Unwraps the reconciliation result. Entities1 must be non-empty, because the first
            // bank transaction is the source for every copied value.
            var ent1List = res.Entities1.Select(t => t.Ent).ToList();
            var ent2List = res.Entities2.Select(t => t.Ent).ToList();

            List<EntityWithExtenders<CashFlow, long>> ewe2List = null;

            var curBankTransaction = ent1List.First();
            // Loads the first bank transaction together with its extenders, because its UDFs are
            // read from here.
            var bnkItemFull = ent1Repository.GetWithExtenders(curBankTransaction.Id, EagerLoadingMode.None);

            // Status is set before any scheme work, so cash flows become Actual even when there is
            // no copy scheme.
            foreach (var cashFlow in ent2List)
            {
                cashFlow.Status = CashFlowStatus.Actual;
            }

            if (CopySchemeId != 0)
            {
                var copySchemeObj = _copySchemeRepo.Get(CopySchemeId, EagerLoadingMode.None);
                // && binds tighter than ||. Extender-loaded cash flows are fetched only when SEPA
                // copying applies to a transaction that has entry details, or when UDF copying
                // applies and the bank item has UDFs. Otherwise the UDF and SEPA steps below are
                // skipped.
                if (copySchemeObj.CopySepaInfo && ent1List.Any(b => b.BnkFileEntryDetails != null) || copySchemeObj.CopyUDFsWithSameName && bnkItemFull.UDFs != null)
                {
                    ewe2List = new List<EntityWithExtenders<CashFlow, long>>(ent2List.Count);
                    ewe2List.AddRange(ent2List.Select((item) => ent2Repository.GetWithExtenders(item.Id, EagerLoadingMode.None)));
                }

                var bnkEntryDetails = curBankTransaction.BnkFileEntryDetails;

                // The null-conditional chain makes the entry and the file null whenever the entry
                // details are missing.
                var bnkEntry = curBankTransaction.BnkFileEntryDetails?.Owner;
                var bnkFile = curBankTransaction.BnkFileEntryDetails?.Owner?.ParentStatement;

                foreach (var curCashFlow in ent2List)
                {
                    // Reset for each cash flow. It keeps a single-call check from running twice
                    // for the same cash flow when field matches or scheme flags name it again. A
                    // check whose IsSingleCall is false is never run in these branches.
                    var reconCheckUpdaterList = new List<IReconciliationBase>();

                    foreach (var field in copySchemeObj.FieldMatches)
                    {
                        if (!string.IsNullOrEmpty(field.UpdaterCode))
                        {
                            // Unknown updater codes are ignored. Single throws if two checks share
                            // a key.
                            if (_allChecks.Any(t => t.Key.Equals(field.UpdaterCode, StringComparison.InvariantCulture)))
                            {
                                var chk = _allChecks.Single(t => t.Key.Equals(field.UpdaterCode, StringComparison.InvariantCulture));
                                if (chk.IsSingleCall && !reconCheckUpdaterList.Any(t => t.Key == chk.Key))
                                {
                                    if (chk is IReconciliationCheck coUp)
                                    {
                                        // The check sees the whole lists. A failure throws
                                        // ValidationException before either repository update
                                        // runs, so nothing is saved.
                                        var coUpRes = coUp.Check(ent1List, ent2List);
                                        if (!coUpRes.IsPassed)
                                        {
                                            throw new ValidationException(coUpRes.Message);
                                        }
                                    }
                                    if (chk is IReconciliationUpdate upc)
                                    {
                                        // The update receives the whole result, but only the first
                                        // bank transaction and the current cash flow.
                                        var upcRes = upc.Update(res, curBankTransaction, curCashFlow);
                                        if (!upcRes.IsPassed)
                                        {
                                            throw new ValidationException(upcRes.Message);
                                        }
                                    }
                                    reconCheckUpdaterList.Add(chk);
                                }
                            }
                        }
                        // маппинг настроенный копированием между банковским и денежным потоком
                        else if (field.UpdaterCode == null)
                        {
                            // A field match with a null updater code is a direct property copy. An
                            // empty-string code matches neither branch and is ignored. Property
                            // types must be assignable, or SetValue throws.
                            var sourceProp = ent1Tp.GetPropertyOrRaise(field.SourceField);
                            var targetProp = cftp.GetPropertyOrRaise(field.TargetField);
                            var sourceValue = sourceProp.GetValue(curBankTransaction);

                            targetProp.SetValue(curCashFlow, sourceValue);
                        }
                    }

                    //копирование номера внешней операции банковского потока
                    if (copySchemeObj.CopyNumber)
                    {
                        // Found by exact type rather than key. Single throws unless exactly one
                        // such check is registered.
                        var chk = _allChecks.Single(t => t.GetType() == typeof(NumberReconciliationUpdateWithCheck));

                        if (chk.IsSingleCall && reconCheckUpdaterList.All(t => t.Key != chk.Key))
                        {
                            if (chk is IReconciliationCheck coUp)
                            {
                                var coUpRes = coUp.Check(ent1List, ent2List);
                                if (!coUpRes.IsPassed)
                                {
                                    throw new ValidationException(coUpRes.Message);
                                }
                            }
                            if (chk is IReconciliationUpdate upc)
                            {
                                var upcRes = upc.Update(res, curBankTransaction, curCashFlow);
                                if (!upcRes.IsPassed)
                                {
                                    throw new ValidationException(upcRes.Message);
                                }
                            }
                            reconCheckUpdaterList.Add(chk);
                        }
                    }

                    if (ewe2List == null)
                    {
                        // Without extenders only a missing budget code is filled, from the plain
                        // cash flow, and the UDF and SEPA steps are skipped.
                        curCashFlow.BudgetCode = curCashFlow.BudgetCode ?? _substitutionRepo.GetDefaultBudgetCode(curCashFlow);
                        continue;
                    }

                    // Reloads every bank transaction with extenders to see whether any has UDFs.
                    // Values are still copied only from the first transaction's UDFs.
                    bool isTranShouldCopyUDF = ent1List.Any(bt => ent1Repository.GetWithExtenders(bt.Id, EagerLoadingMode.None)?.UDFs != null);

                    // Always found, since ewe2List was built from the same cash flow list.
                    var curCfw = ewe2List.First(x => x.Entity.Id == curCashFlow.Id);
                    if (copySchemeObj.CopyUDFsWithSameName && curCfw.UDFs != null && isTranShouldCopyUDF)
                    {
                        // The UDF check only validates. The copying itself is the loop below.
                        var chk = _allChecks.Single(t => t.Key.Equals("UDFsReconciliationCheck", StringComparison.InvariantCulture));

                        if (chk.IsSingleCall && reconCheckUpdaterList.All(t => t.Key != chk.Key))
                        {
                            if (chk is IReconciliationCheck sCoUp)
                            {
                                var sCoUpRes = sCoUp.Check(ent1List, ent2List);
                                if (!sCoUpRes.IsPassed)
                                {
                                    throw new ValidationException(sCoUpRes.Message);
                                }
                            }
                            reconCheckUpdaterList.Add(chk);
                        }

                        // UDFs are matched by code. Codes missing on the cash flow are skipped,
                        // and with duplicate codes only the first match is updated.
                        foreach (var udf in bnkItemFull.UDFs)
                        {
                            var curUdf = curCfw.UDFs.FirstOrDefault(t => t.Code == udf.Code);
                            if (curUdf != null)
                            { 
                                curUdf.Value = udf.Value;
                            }
                        }
                    }

                    var targetCashFlow = curCfw.Entity;

                    // Runs whether or not the bank transaction has entry details. Without details
                    // every copied SEPA value is null.
                    if (copySchemeObj.CopySepaInfo)
                    {
                        var chk = _allChecks.Single(t => t.Key.Equals("SepaReconciliationCheck", StringComparison.InvariantCulture));

                        if (chk.IsSingleCall && reconCheckUpdaterList.All(t => t.Key != chk.Key))
                        {
                            if (chk is IReconciliationCheck upChk)
                            {
                                var sepaRes = upChk.Check(ent1List, ent2List);
                                if (!sepaRes.IsPassed)
                                {
                                    throw new ValidationException(sepaRes.Message);
                                }
                            }
                            reconCheckUpdaterList.Add(chk);
                        }

                        var sepaType = typeof(CashFlowWithSepa);
                        // There are three cases. With no extender entry, a new one is added. A
                        // null entry is replaced by a new instance. An existing instance is reused
                        // and overwritten.
                        var sepaExists = curCfw.Extenders.TryGetValue(sepaType, out var oldInstance);
                        CashFlowWithSepa sepaInfo;
                        if (!sepaExists)
                        {
                            sepaInfo = new CashFlowWithSepa { Master = targetCashFlow };
                            curCfw.AddExtender(sepaInfo);
                        }
                        else 
                        { 
                            if (oldInstance == null)
                            {
                                sepaInfo = new CashFlowWithSepa { Master = targetCashFlow };
                                curCfw.Extenders[sepaType] = sepaInfo;
                            }
                            else
                            {
                                sepaInfo = (CashFlowWithSepa)oldInstance;
                            }
                        }

                        var sepaProperties = sepaInfo.GetType()?.GetProperties();

                        // Collects the properties of the details, entry and file types whose names
                        // also exist on the SEPA extender, except Id.
                        foreach (var sourceProp in typeof(BnkFileStatementEntryDetails).GetProperties().Union(typeof(BnkFileStatementEntry).GetProperties()).Union(typeof(BnkFileStatement).GetProperties())
                            .Where(prop => sepaProperties.Any(p => p.Name == prop.Name && p.Name != "Id")))
                        {
                            var prop = Array.Find(sepaInfo.GetType().GetProperties(), p => p.Name == sourceProp.Name);

                            object value = null;
                            if (bnkEntryDetails != null)
                            {
                                // A name is read from the details if that type declares it,
                                // otherwise from the entry, otherwise from the file.
                                value = typeof(BnkFileStatementEntryDetails).GetProperties().Any(p => p.Name == sourceProp.Name) ? sourceProp.GetValue(bnkEntryDetails) :
                                    typeof(BnkFileStatementEntry).GetProperties().Any(p => p.Name == sourceProp.Name) ? sourceProp.GetValue(bnkEntry) :
                                    sourceProp.GetValue(bnkFile);
                            }

                            // A null value is written too, so existing SEPA values are cleared
                            // when the transaction has no details.
                            prop.SetValue(sepaInfo, value);
                        }

                        // If every ISepaInfo property ends up null and the extender was created
                        // here, its slot is set back to null so no empty record is kept. An
                        // extender that already existed is left in place even when empty.
                        if (typeof(ISepaInfo).GetProperties().All(p => p.GetValue(sepaInfo, null) == null))
                        {
                            if (!sepaExists || oldInstance == null)
                            {
                                curCfw.Extenders[sepaType] = null;
                            }
                        }
                    }
                    // Fills a missing budget code using the extender-wrapped cash flow.
                    curCashFlow.BudgetCode = curCashFlow.BudgetCode ?? _substitutionRepo.GetDefaultBudgetCode(curCfw);
                }
            }

            // Saves the extender-loaded versions when they were fetched, so UDF and SEPA changes
            // are persisted with them.
            if (ewe2List != null)
            {
                ent2Repository.Update(ewe2List);
            }
            else
            {
                ent2Repository.Update(ent2List);
            }
        }

        // Проверки и подтверждения, но не обязательно для всех ручек
        public void DoDiscrValidationWithConfirm(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow> ent2List)
        {
            // When reconciliation is already confirmed, no new confirmation is requested.
            var isReconConfirmationMark = (ConfirmationFlags & ManRecConfirmations.Reconciliation) == ManRecConfirmations.Reconciliation;

            // Signed totals count debits as negative. Example: a credit of 100 against credits of
            // 60 and 39.5 gives 100 and 99.5, a discrepancy of 0.5.
            var sum1 = ent1List.Sum(st => (st.IsDebit ? -1 : 1) * st.Amount);
            var sum2 = ent2List.Sum(st => (st.IsDebit ? -1 : 1) * st.Amount);

            // Equal totals need no confirmation. The sums are exact decimals, so any difference at
            // all continues to the limit check.
            if (ent1List.IsNullOrEmpty() || ent2List.IsNullOrEmpty() || sum1 == sum2 || isReconConfirmationMark)
                return;

            // The discrepancy limit is looked up for the first bank transaction's account. A
            // discrepancy within the limit passes silently.
            if (_discrLimitRepo.IsSumDiscrepancyInLimit(ent1List.First().Account, sum1, sum2))
                return;

            // A discrepancy beyond the limit adds a confirmation rather than an error, so the
            // caller must ask for approval and retry with the flag set.
            ConfirmationActions.Add(new ConfirmationAction(ManRecConfirmations.Reconciliation, SR.Conf_DiscrExceeds));
        }

        /// <summary>
        /// An empty hook that derived processes override to act after reconciliation.
        /// </summary>
        public virtual void OnReconciled(ICashDiscrepancyLimitRepository discLimitRepo, RcnBnkFlowResult res,
            DateTime? rcnDate, bool acceptPreReconciled)
        {
        }

        public void AddMultiAccountConfirmation(long[] ent1Ids, long[] ent2Ids)
        {
            // Ids with no matching record are dropped, so the lists may be shorter than the
            // arrays.
            var ent1List =
                IocContainer.Get<IStatementRepository<BankTransaction, long>>()
                            .Queryable
                            .Where(e => ent1Ids.Contains(e.Id))
                            .ToList();

            var ent2List =
                IocContainer.Get<IStatementRepository<CashFlow, long>>()
                            .Queryable
                            .Where(e => ent2Ids.Contains(e.Id))
                            .ToList();

            AddMultiAccountConfirmation(ent1List, ent2List);
        }

        public void AddMultiAccountConfirmation(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow> ent2List)
        {
            // Skipped when reconciliation is already confirmed, which matches the flag checked in
            // DoDiscrValidationWithConfirm.
            if ((ConfirmationFlags & ManRecConfirmations.Reconciliation) == ManRecConfirmations.Reconciliation)
                return;

            if (ent1List.IsNullOrEmpty() || ent2List.IsNullOrEmpty())
                return;

            // Every bank transaction and cash flow must share the first transaction's account.
            // Example: bank transactions on account 5 and one cash flow on account 7 add one
            // confirmation, however many items differ.
            var firstBtAccId = ent1List.FirstOrDefault().Account.Id;

            if (ent1List.Any(e => e.Account.Id != firstBtAccId) || ent2List.Any(e => e.Account.Id != firstBtAccId))
            {
                var confirmation =
                    new ConfirmationAction(ManRecConfirmations.Reconciliation,
                        SR.Conf_MultiAccRec);
                ConfirmationActions.Add(confirmation);
            }
        }
    }
}
