/*
 * Converts one bank-file statement entry into a Cash module BankTransaction, recording each
 * problem it finds as an import error on the entry's link instead of throwing. The class supplies
 * Cash-specific settings, property paths, account lookups, cache eviction, unreconciliation and
 * statistics to the generic bank-file import base class. CreateImportedEntry checks the account
 * type, the reversal settings, the dates, the amount, the credit indicator and the entry details
 * in turn. It builds the transaction only when the link holds no error above warning level. Any
 * exception inside it becomes a fatal error and a null result.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using System;
using System.Linq;
using System.Linq.Expressions;
using GeneralSetupSR = BRADEREX.GeneralSetup.BL.SR;
using TechSR = MiroLin.Tech.BL.SR;

#nullable enable

namespace BRADEREX.Cash.BL.Helpers
{
    public class BnkFileEntry2CashImportHelper : BnkFileEntryImportHelper<BnkFileStatementLink2Cash, BnkFileEntryLink2Cash, BankTransaction>
    {
        #region overriden members
        public override ModuleID ModuleID => ModuleID.Cash;

        public override bool IsBalancesAmountsContinuityCheckEnabled => IocContainer.Get<CashBalancesAmountsContinuityCheckSetting>().Value;

        public override BalancesDatesContinuityCheck BalancesDatesContinuityCheckMethod => IocContainer.Get<CashBalancesDatesContinuityCheckSetting>().Value;

        /// <summary>
        /// The setting is stored negated, so automatic posting is enabled exactly when
        /// CashAutomaticPostingDisabledSetting is false.
        /// </summary>
        public override bool IsAutomaticPostingEnabled => !IocContainer.Get<CashAutomaticPostingDisabledSetting>().Value;

        /// <summary>
        /// The path string is built from an expression tree that walks from a transaction through
        /// its entry details, their owner entry, the statement and the file to the file's Id. The
        /// null-forgiving operators only affect compile-time nullability checks.
        /// </summary>
        public override string ImportedEntry2FilePath => new PropertyPathInfo((LambdaExpression)(Expression<Func<BankTransaction, object>>)(t => t.BnkFileEntryDetails!.Owner!.ParentStatement!.ParentFile!.Id)).ToString();

        public override string StatementLink2ErrorsPath => new PropertyPathInfo((LambdaExpression)(Expression<Func<BnkFileStatementLink2Cash, object>>)(l => l.ImportErrors)).ToString();

        public override string EntryLink2ErrorsPath => new PropertyPathInfo((LambdaExpression)(Expression<Func<BnkFileEntryLink2Cash, object>>)(l => l.ImportErrors)).ToString();

        public override IEntityExtender GetAccountExtender(BankTransaction entry)
        {
            if (entry == null)
                throw new ArgumentNullException(nameof(entry));

            return entry.Account!;
        }

        /// <summary>
        /// Unlike the overload taking a BankTransaction, which returns the transaction's own
        /// account, this loads the Cash extension of a general Account from the repository by the
        /// same Id, with first-level relations.
        /// </summary>
        protected override IEntityExtender GetAccountExtender(Account account)
        {
            if (account == null)
                throw new ArgumentNullException(nameof(account));

            return IocContainer.Get<IRepository<Account2Cash, long>>().Get(account.Id, EagerLoadingMode.FirstLevelRelations)!;
        }

        /// <summary>
        /// acc is expected to be the statement's Account2Cash. hasImpactOnBC starts true and is
        /// cleared only for a zero amount. The result is null when acc is null or of another type,
        /// or when the link holds any Error or Fatal entry, including ones added before this call.
        /// It is also null when an exception is caught.
        /// </summary>
        public override BankTransaction? CreateImportedEntry(BnkFileStatementEntry fileEntry, BnkFileEntryLink2Cash fileEntryLnk, object? acc, out bool hasImpactOnBC)
        {
            if (fileEntry == null)
                throw new ArgumentNullException(nameof(fileEntry));

            if (fileEntryLnk == null)
                throw new ArgumentNullException(nameof(fileEntryLnk));

            hasImpactOnBC = true;

            try
            {
                if (acc is not Account2Cash a)
                {
                    // A null account returns null without an error. Only a non-null object of the
                    // wrong type is reported, as a fatal error naming its runtime type.
                    if (acc != null)
                        fileEntryLnk.ImportErrors.Add(new BnkFileEntryLink2CashImportError()
                        {
                            Level = ImportErrorLevel.Fatal,
                            Description = new LocalizationHelper.CalculatedLocalizedString(typeof(GeneralSetupSR), nameof(GeneralSetupSR.InvalidParentAccountEntityType), acc.GetType().Name).Serialize()
                        });

                    return default!;
                }

                // reversing from the file?
                // 1.1. reversal = true + impact mandate impl => reverse amounts w/o getting the BTC from the entry
                // 1.2. reversal = true + reverse new => take the BTC from the cancellation setting and reverse

                // 2.1. reversal = false => ignore 'impact mandate impl' and take BTC from entry data
                // 2.2. reversal = null  => just take BTC from entry data

                int amount_multiplier = 1;
                // When reverseBTC is set, the cancellation BTC replaces the looked-up one in the
                // result, and the debit side derived from the credit indicator is inverted.
                bool reverseBTC = false;
                BnkStatementType? reversalBTC = null;

                if (fileEntry.ReversalIndicator == true) // reversing
                {
                    // With Negative, the BTC is kept and both amounts are multiplied by -1, so a
                    // reversed 100.00 gives Amount -100.00 and TrnAmount -100.00. With
                    // InvertDirection, the sign is kept and the cancellation BTC from settings is
                    // used. Any other setting value leaves the reversal without effect.
                    if (IocContainer.Get<CashReversAmountsPostSetting>().Value == ReversAmountsPost.Negative) // 1.1
                        amount_multiplier = -1;
                    else if (IocContainer.Get<CashReversAmountsPostSetting>().Value == ReversAmountsPost.InvertDirection) // 1.2
                    {
                        reverseBTC = true;
                        // The ?. gives null when the setting holds no value. A value of another
                        // type makes the explicit cast throw, which ends in the catch as a fatal
                        // error.
                        reversalBTC = ((BaseDropDownListSettingType<BnkStatementType>)IocContainer.Get<CashReversAmountsCancelationBTCSetting>().Value!)?.Item;

                        // The cancellation BTC must exist and have an Undefined direction, because
                        // only then is IsDebit derived from the credit indicator and inverted at
                        // the end. A BTC with a fixed direction is rejected as an error.
                        if (reversalBTC == null)
                            fileEntryLnk.ImportErrors.Add(new BnkFileEntryLink2CashImportError()
                            {
                                Level = ImportErrorLevel.Error,
                                Description = new LocalizationHelper.CalculatedLocalizedString((Type?)null, "{0} {1}.").AddSRStringParam(typeof(TechSR), TechSR.SettingReversAmountsCancelationBTC).AddSRStringParam(typeof(GeneralSetupSR), GeneralSetupSR.IsUndefined).Serialize(),
                                PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.ReversalIndicator)).Serialize()
                            });
                        else if (reversalBTC.Direction != TrxDirection.Undefined)
                            fileEntryLnk.ImportErrors.Add(new BnkFileEntryLink2CashImportError()
                            {
                                Level = ImportErrorLevel.Error,
                                Description = new LocalizationHelper.CalculatedLocalizedString((Type?)null, "{0}: {1} {2} {3}.").AddSRStringParam(typeof(TechSR), TechSR.SettingReversAmountsCancelationBTC).AddPropertyCaptionParam(reversalBTC.GetType(), nameof(BnkStatementType.Direction)).AddSRStringParam(typeof(GeneralSetupSR), GeneralSetupSR.IsNot).AddEnumCaptionParam(typeof(TrxDirection), nameof(TrxDirection.Undefined)).Serialize(),
                                PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.ReversalIndicator)).Serialize()
                            });
                    }
                }

                // Both lookups are passed the link, and any errors they add to it are counted by
                // the check before the transaction is built.
                var bnk_ccy = LookupCurrency(fileEntry, fileEntryLnk, a?.Master!.Currency);

                var bt_ccy = LookupBnkStatementType(fileEntry, fileEntryLnk);

                var booking_date = fileEntry.BookingDateTime;

                // A missing value date is an error. A missing booking date with a value date
                // present only warns and falls back to the value date, so TrnDate is still filled.
                // When both are missing, only the value-date error is recorded, and that is enough
                // to stop creation.
                if (fileEntry.ValueDateTime == null)
                    fileEntryLnk.ImportErrors.Add(new BnkFileEntryLink2CashImportError()
                    {
                        Level = ImportErrorLevel.Error,
                        Description = new LocalizationHelper.CalculatedLocalizedString((Type?)null, "{0} {1}.")
                                                            .AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.ValueDateTime), true)
                                                            .AddSRStringParam(typeof(GeneralSetupSR), GeneralSetupSR.IsUndefined)
                                                            .Serialize(),
                        PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.ValueDateTime)).Serialize()
                    });
                else if (booking_date == null)
                {
                    booking_date = fileEntry.ValueDateTime;

                    fileEntryLnk.ImportErrors.Add(new BnkFileEntryLink2CashImportError()
                    {
                        Level = ImportErrorLevel.Warning,
                        Description = new LocalizationHelper.CalculatedLocalizedString((Type?)null, "{0} {1}, {2} {3}.")
                                                            .AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.BookingDateTime), true)
                                                            .AddSRStringParam(typeof(GeneralSetupSR), GeneralSetupSR.IsUndefined).AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.ValueDateTime))
                                                            .AddSRStringParam(typeof(GeneralSetupSR), GeneralSetupSR.IsUsedInstead).Serialize(),
                        PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.BookingDateTime)).Serialize()
                    });
                }

                // A missing amount is an error. A zero amount is also an error, and it clears
                // hasImpactOnBC, which the caller receives even though the result is null.
                if (fileEntry.Amount == null)
                    fileEntryLnk.ImportErrors.Add(new BnkFileEntryLink2CashImportError()
                    {
                        Level = ImportErrorLevel.Error,
                        Description = new LocalizationHelper.CalculatedLocalizedString((Type?)null, "{0} {1}.")
                                                            .AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.Amount), true)
                                                            .AddSRStringParam(typeof(GeneralSetupSR), GeneralSetupSR.IsUndefined).Serialize(),
                        PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.Amount)).Serialize()
                    });
                else if (fileEntry.Amount == 0)
                {
                    hasImpactOnBC = false;

                    fileEntryLnk.ImportErrors.Add(new BnkFileEntryLink2CashImportError()
                    {
                        Level = ImportErrorLevel.Error,
                        Description = new LocalizationHelper.CalculatedLocalizedString((Type?)null, "{0} {1}.")
                                                            .AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.Amount), true)
                                                            .AddSRStringParam(typeof(GeneralSetupSR), GeneralSetupSR.IsZero).Serialize(),
                        PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.Amount)).Serialize()
                    });
                }

                if (fileEntry.CreditIndicator == null)
                    fileEntryLnk.ImportErrors.Add(new BnkFileEntryLink2CashImportError()
                    {
                        Level = ImportErrorLevel.Error,
                        Description = new LocalizationHelper.CalculatedLocalizedString((Type?)null, "{0} {1}.")
                                                            .AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.CreditIndicator), true)
                                                            .AddSRStringParam(typeof(GeneralSetupSR), GeneralSetupSR.IsUndefined).Serialize(),
                        PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(fileEntry.GetType(), nameof(BnkFileStatementEntry.CreditIndicator)).Serialize()
                    });

                // Exactly one entry detail is expected. None is an error; several only warn, and
                // the first one is used, but its instructed amount is then ignored.
                if (fileEntry.EntryDetails.Count != 1)
                    fileEntryLnk.ImportErrors.Add(new BnkFileEntryLink2CashImportError()
                    {
                        Level = fileEntry.EntryDetails.Count == 0 ? ImportErrorLevel.Error : ImportErrorLevel.Warning,
                        Description = $"{GeneralSetupSR.BnkFileStatementEntry} contains {fileEntry.EntryDetails.Count.ToStringInvariant()} {GeneralSetupSR.EntryDetails}",
                        PropertyName = GeneralSetupSR.EntryDetails
                    });

                var fileEntryDetails = fileEntry.EntryDetails.Count >= 1 ? fileEntry.EntryDetails.First() : default!;

                // By default the transaction amount is the booked amount in the bank currency,
                // with the reversal sign applied.
                var trx_amount = amount_multiplier * fileEntry.Amount!.Value;
                var trx_ccy = bnk_ccy;

                // Re-calculate TrxAmount if transaction currency different from what is calculated 
                // above from the account.

                if (fileEntryDetails != null)
                {
                    // TrnAmount switches to the instructed amount only when there is exactly one
                    // detail, its instructed amount is set, and its currency resolves to a
                    // currency other than the bank currency. For example, a EUR account booking
                    // 110.00 for an instructed 100.00 USD gives Amount 110.00 EUR and TrnAmount
                    // 100.00 USD; otherwise TrnAmount equals Amount.
                    if (fileEntryDetails.InstructedAmount != null && fileEntry.EntryDetails.Count == 1)
                    {
                        trx_ccy = (Currency)LookupTrnCurrency(fileEntryDetails, fileEntryLnk, bnk_ccy!)!;

                        if (trx_ccy != null) // Re-calculate
                            if (bnk_ccy != null && trx_ccy.Id != bnk_ccy.Id)
                                trx_amount = amount_multiplier * fileEntryDetails.InstructedAmount!.Value;
                    }
                }

                // Warnings alone do not block creation. An error of any other level on the link,
                // whether added by this call or earlier, makes the result null.
                if (fileEntryLnk.ImportErrors.Any(err => err.Level != ImportErrorLevel.Warning))
                    return default!;

                // Amount is always the booked amount, with the bank currency as CntrvCurrency,
                // while TrnAmount and TrnCurrency carry the transaction side. SubjectToFees maps
                // exactly "YES" to true and "NO" to false, and any other text, including other
                // letter cases, to null.
                var res = new BankTransaction()
                {
                    BTC = (reverseBTC ? reversalBTC : bt_ccy)!,
                    BTCLocal = fileEntry.BankTransactionLocalCode,
                    Account = a,
                    Amount = amount_multiplier * fileEntry.Amount!.Value,
                    CntrvCurrency = bnk_ccy!,
                    TrnAmount = trx_amount,
                    TrnCurrency = trx_ccy!,
                    TrnDate = booking_date!.Value,
                    ValueDate = fileEntry.ValueDateTime!.Value,
                    Description = fileEntry.AdditionalInformation!,
                    SubjectToFees = fileEntry.Subjecttofees == "YES" ? true : (fileEntry.Subjecttofees == "NO" ? false : default(bool?)),
                    BnkFileEntryDetails = fileEntryDetails,
                    ChequeNB = fileEntryDetails?.CheckNumber!,
                    Origin = new BankTransactionOrigin(0)
                };

                // IsDebit is set here only when the chosen BTC's direction is Undefined. A credit
                // indicator of true gives a credit and false gives a debit; with a reversal
                // through the cancellation BTC this is inverted, so a reversed credit becomes a
                // debit.
                if (TrxDirection.Undefined == res.BTC.Direction)
                {
                    res.IsDebit = fileEntry.CreditIndicator != true;

                    if (reverseBTC)
                        res.IsDebit = !res.IsDebit;
                }

                return res;
            }
            catch (Exception ex)
            {
                // Any exception, for example from a lookup or a cast, becomes a fatal error with
                // the exception's type, source and message. The method then returns null below
                // instead of rethrowing.
                fileEntryLnk.ImportErrors.Add(new BnkFileEntryLink2CashImportError()
                {
                    Level = ImportErrorLevel.Fatal,
                    Description = $"{ex.GetType().Name} in {ex.Source}: {ex.Message}."
                });
            }

            return default!;
        }

        public override void EvictEntries()
        {
            base.EvictEntries();

            // After the base eviction, the session's first-level cache of Cash entry import error
            // objects is also cleared.
            IocContainer.Get<ISessionHelper>().Evict1stLevelCacheByType<BnkFileEntryLink2CashImportError>();
        }

        public override void UnreconcileEntry(BankTransaction entry)
        {
            if (entry == null)
                throw new ArgumentNullException(nameof(entry));

            // Collects the Ids of the results linked to the transaction, skipping links without a
            // result, and unreconciles them in one repository call; an empty list is still passed
            // on.
            var flowIds = entry.Results.Where(x => x.Result != null).Select(x => x.Result!.Id).ToList();

            IocContainer.Get<ICashRcnResultBaseRepository>().UnreconcileResults(flowIds);
        }

        public override void CreateRcnEngineStatistics(object accountExt, OperationRegistry run)
        {
            // Stores the base class's imported and rejected counts for this account and run. An
            // accountExt that is not an Account2Cash leaves Account null.
            var x = new CashRcnEngineStat()
            {
                Account = accountExt as Account2Cash,
                Run = run,
                ImpEnt1 = NmbrImported,
                RejectEnt1 = NmbrRejected
            };

            IocContainer.Get<IRepository<CashRcnEngineStat, long>>().Update(x);
        }
        #endregion
    }
}
