/*
 * Adapts the generic bank-file import helper to the reconciliation module, so that each imported
 * statement entry becomes a BnkStatement on an Account2Rec. Import switches are read from
 * IoC-registered settings each time a property is read, and property paths tell the base helper
 * where imported entries and error lists live. CreateImportedEntry checks and maps one file entry,
 * writing problems to the entry link's ImportErrors and returning null whenever an error-level
 * problem is present. UnreconcileEntry removes reconciliation results so an entry can be replaced,
 * and CreateRcnEngineStatistics stores the base helper's import counters for a run.
 */
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;

namespace BRADEREX.Reconciliation.BL.Helpers
{
    public class BnkFileEntry2RecImportHelper
        : BnkFileEntryImportHelper<BnkFileStatementLink2Rec, BnkFileEntryLink2Rec, BnkStatement>
    {
        #region [— Overrides —]
        public override MiroLin.Tech.BL.ExportImport.ModuleID ModuleID
        {
            get { return MiroLin.Tech.BL.ExportImport.ModuleID.Rec; }
        }

        /// <summary>
        /// Resolved from the container on every read, so a setting change takes effect on the next
        /// read without rebuilding the helper.
        /// </summary>
        public override bool IsBalancesAmountsContinuityCheckEnabled
        {
            get { return MiroLin.BL.IocContainer.Get<RecBalancesAmountsContinuityCheckSetting>().Value; }
        }

        public override BalancesDatesContinuityCheck BalancesDatesContinuityCheckMethod
        {
            get { return MiroLin.BL.IocContainer.Get<RecBalancesDatesContinuityCheckSetting>().Value; }
        }

        /// <summary>
        /// The stored setting says whether posting is disabled, so it is negated here: a true
        /// setting yields false.
        /// </summary>
        public override bool IsAutomaticPostingEnabled
        {
            get { return !MiroLin.BL.IocContainer.Get<RecAutomaticPostingDisabledSetting>().Value; }
        }

        /// <summary>
        /// Path from an imported BnkStatement through its file entry details and owning statement
        /// up to the source file's Id, given to the base helper as a string.
        /// </summary>
        public override string ImportedEntry2FilePath
        {
            get
            {
                return ((string)MiroLin.BL.PropertyPathInfo.New<BnkStatement>(t => t.BnkFileEntryDetails.Owner.ParentStatement.ParentFile.Id));
            }
        }

        /// <summary>
        /// Paths to the ImportErrors collections on the statement-level and entry-level link types,
        /// in the same string form.
        /// </summary>
        public override string StatementLink2ErrorsPath
        {
            get
            {
                return
                    ((string)MiroLin.BL.PropertyPathInfo.New<BnkFileStatementLink2Rec>(l => l.ImportErrors));
            }
        }

        public override string EntryLink2ErrorsPath
        {
            get
            {
                return
                    ((string)MiroLin.BL.PropertyPathInfo.New<BnkFileEntryLink2Rec>(l => l.ImportErrors));
            }
        }

        /// <exclude />
        public override MiroLin.BL.IEntityExtender GetAccountExtender(BnkStatement entry)
        {
            if (entry == null) throw new System.ArgumentNullException("entry");

            return entry.Account;
        }

        /// <exclude />
        protected override MiroLin.BL.IEntityExtender GetAccountExtender(Account account)
        {
            if (account == null) throw new System.ArgumentNullException("account");

            var accountExt = MiroLin.BL.IocContainer.Get<MiroLin.BL.IRepository<Account2Rec, long>>().Get(account.Id);

            return accountExt;
        }

        /// <seealso cref="BnkFileEntryImportHelper.CreateImportedEntry"/>
        public override BnkStatement CreateImportedEntry(
            BnkFileStatementEntry fileEntry, 
            BnkFileEntryLink2Rec fileEntryLnk, object acc, out bool hasImpactOnBC)
        {
            if (fileEntry == null) throw new System.ArgumentNullException("fileEntry");
            if (fileEntryLnk == null) throw new System.ArgumentNullException("fileEntryLnk");

            // Assigned before the try so the out parameter has a value on every return path,
            // including the catch.
            hasImpactOnBC = true;

            try
            {
                // With no account the method returns null without recording anything.
                if (acc == null)
                {
                    return null;
                }
                var account = acc as Account2Rec;

                // An account object of any other type is recorded as an Error naming its runtime
                // type.
                if (account == null)
                {
                    fileEntryLnk.ImportErrors.Add(
                        new BnkFileEntryLink2RecImportError
                        {
                            Level = MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Error,
                            Description =
                                new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString(
                                    typeof(BRADEREX.GeneralSetup.BL.SR), "InvalidParentAccountEntityType",
                                    acc.GetType().Name)
                                    .Serialize()
                        });
                    return null;
                }

                // Reversal handling depends on the ReversAmountsPost setting. With Negative,
                // amounts are multiplied by -1, so 150 becomes -150. With InvertDirection, amounts
                // keep their sign, the cancellation statement type from settings replaces the
                // looked-up type, and the debit flag is flipped further down.
                int multiplier = 1;
                bool needRevert = false;
                BnkStatementType revBnkStatementType = null;
                if (fileEntry.ReversalIndicator == true)
                {
                    var reversAmountsPost = MiroLin.BL.IocContainer.Get<RecReversAmountsPostSetting>().Value;
                    if (reversAmountsPost == ReversAmountsPost.Negative)
                    {
                        multiplier = -1;
                    }
                    else if (reversAmountsPost == ReversAmountsPost.InvertDirection)
                    {
                        needRevert = true;
                        revBnkStatementType = MiroLin.BL.IocContainer.Get<RecReversAmountsCancelationBTCSetting>().Value?.Item;
                        // A missing cancellation type is recorded only as a Warning and does not
                        // stop creation at the level check below.
                        if (revBnkStatementType == null)
                        {
                            fileEntryLnk.ImportErrors.Add(
                                new BnkFileEntryLink2RecImportError
                                {
                                    Level = MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Warning,
                                    Description =
                                        new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString(
                                                null, "{0} {1}.")
                                            .AddSRStringParam(typeof(MiroLin.Tech.BL.SR),
                                                MiroLin.Tech.BL.SR.SettingReversAmountsCancelationBTC)
                                            .AddSRStringParam(typeof(BRADEREX.GeneralSetup.BL.SR),
                                                 BRADEREX.GeneralSetup.BL.SR.IsUndefined)
                                            .Serialize(),
                                    PropertyName =
                                        new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString()
                                            .AddPropertyCaptionParam(fileEntry.GetType(), "ReversalIndicator", false)
                                            .Serialize()
                                });
                        }
                        else if (revBnkStatementType.Direction != TrxDirection.Undefined)
                        {
                            fileEntryLnk.ImportErrors.Add(
                                new BnkFileEntryLink2RecImportError
                                {
                                    Level = MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Warning,
                                    Description =
                                        new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString(
                                                null, "{0}: {1} {2} {3}.")
                                            .AddSRStringParam(typeof(MiroLin.Tech.BL.SR),
                                                MiroLin.Tech.BL.SR.SettingReversAmountsCancelationBTC)
                                            .AddPropertyCaptionParam(revBnkStatementType.GetType(), "Direction", false)
                                            .AddSRStringParam(typeof(BRADEREX.GeneralSetup.BL.SR),
                                                BRADEREX.GeneralSetup.BL.SR.IsNot)
                                            .AddEnumCaptionParam(typeof(TrxDirection), TrxDirection.Undefined.ToString())
                                            .Serialize(),
                                    PropertyName =
                                        new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString()
                                            .AddPropertyCaptionParam(fileEntry.GetType(), "ReversalIndicator", false)
                                            .Serialize()
                                });
                        }
                    }
                }

                // The account's master currency is the fallback passed to the lookup, which may
                // record its own errors on the link.
                var currency = LookupCurrency(fileEntry, fileEntryLnk, account != null ? account.Master.Currency : null);

                var bnkStatementType = LookupBnkStatementType(fileEntry, fileEntryLnk);

                // The booking date is preferred as the transaction date. A missing value date
                // gives a warning and keeps the booking date. If only the booking date is missing,
                // the value date is used instead, with a warning that says so.
                var trnDate = fileEntry.BookingDateTime;
                if (!fileEntry.ValueDateTime.HasValue)
                {
                    fileEntryLnk.ImportErrors.Add(
                        new BnkFileEntryLink2RecImportError
                        {
                            Level = MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Warning,
                            Description = new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString(
                                    null, "{0} {1}.")
                                .AddPropertyCaptionParam(fileEntry.GetType(), "ValueDateTime", true)
                                .AddSRStringParam(typeof(BRADEREX.GeneralSetup.BL.SR), BRADEREX.GeneralSetup.BL.SR.IsUndefined)
                                .Serialize(),
                            PropertyName =
                                new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString()
                                    .AddPropertyCaptionParam(fileEntry.GetType(), "ValueDateTime", false)
                                    .Serialize()
                        });
                }
                else if (!fileEntry.BookingDateTime.HasValue)
                {
                    trnDate = fileEntry.ValueDateTime;

                    fileEntryLnk.ImportErrors.Add(
                        new BnkFileEntryLink2RecImportError
                        {
                            Level = MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Warning,
                            Description = new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString(
                                    null, "{0} {1}, {2} {3}.")
                                .AddPropertyCaptionParam(fileEntry.GetType(), "BookingDateTime", true)
                                .AddSRStringParam(typeof(BRADEREX.GeneralSetup.BL.SR),
                                    BRADEREX.GeneralSetup.BL.SR.IsUndefined)
                                .AddPropertyCaptionParam(fileEntry.GetType(), "ValueDateTime", false)
                                .AddSRStringParam(typeof(BRADEREX.GeneralSetup.BL.SR), BRADEREX.GeneralSetup.BL.SR.IsUsedInstead)
                                .Serialize(),
                            PropertyName =
                                new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString()
                                    .AddPropertyCaptionParam(fileEntry.GetType(), "BookingDateTime", false)
                                    .Serialize()
                        });
                }

                // A missing amount is only warned about here, but Amount.Value is read further
                // down, so such an entry ends in the catch block as an Error.
                if (!fileEntry.Amount.HasValue)
                {
                    fileEntryLnk.ImportErrors.Add(
                        new BnkFileEntryLink2RecImportError
                        {
                            Level = MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Warning,
                            Description = new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString(
                                    null, "{0} {1}.")
                                .AddPropertyCaptionParam(fileEntry.GetType(), "Amount", true)
                                .AddSRStringParam(typeof(BRADEREX.GeneralSetup.BL.SR), BRADEREX.GeneralSetup.BL.SR.IsUndefined)
                                .Serialize(),
                            PropertyName =
                                new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString()
                                    .AddPropertyCaptionParam(fileEntry.GetType(), "Amount", false)
                                    .Serialize()
                        });
                }
                else if (fileEntry.Amount == 0)
                {
                    hasImpactOnBC = false;
                    fileEntryLnk.ImportErrors.Add(
                        new BnkFileEntryLink2RecImportError
                        {
                            Level = MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Warning,
                            Description = new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString(
                                    null, "{0} {1}.")
                                .AddPropertyCaptionParam(fileEntry.GetType(), "Amount", true)
                                .AddSRStringParam(typeof(BRADEREX.GeneralSetup.BL.SR), BRADEREX.GeneralSetup.BL.SR.IsZero)
                                .Serialize(),
                            PropertyName =
                                new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString()
                                    .AddPropertyCaptionParam(fileEntry.GetType(), "Amount", false)
                                    .Serialize()
                        });
                }

                if (fileEntry.CreditIndicator == null)
                {
                    fileEntryLnk.ImportErrors.Add(
                        new BnkFileEntryLink2RecImportError
                        {
                            Level = MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Warning,
                            Description = new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString(
                                    null, "{0} {1}.")
                                .AddPropertyCaptionParam(fileEntry.GetType(), "CreditIndicator", true)
                                .AddSRStringParam(typeof(BRADEREX.GeneralSetup.BL.SR), BRADEREX.GeneralSetup.BL.SR.IsUndefined)
                                .Serialize(),
                            PropertyName =
                                new MiroLin.BL.Localization.LocalizationHelper.CalculatedLocalizedString()
                                    .AddPropertyCaptionParam(fileEntry.GetType(), "CreditIndicator", false)
                                    .Serialize()
                        });
                }

                // Any count other than exactly one detail gives a Warning. With two details, for
                // example, the first one is still used for details and cheque number, but its
                // instructed amount is ignored.
                if (fileEntry.EntryDetails.Count != 1)
                {
                    fileEntryLnk.ImportErrors.Add(
                        new BnkFileEntryLink2RecImportError
                        {
                            Level = (fileEntry.EntryDetails.Count == 0
                                ? MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Warning
                                : MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Warning),
                            Description = BRADEREX.GeneralSetup.BL.SR.BnkFileStatementEntry + " contains " + fileEntry.EntryDetails.Count.ToStringInvariant() + " " + BRADEREX.GeneralSetup.BL.SR.EntryDetails,
                            PropertyName = BRADEREX.GeneralSetup.BL.SR.EntryDetails
                        });
                }

                var fileEntryDtls = fileEntry.EntryDetails.Count >= 1 ? fileEntry.EntryDetails.First() : null;

                // The integer multiplier is widened to decimal so it can scale the decimal
                // amounts.
                decimal multiplyer = multiplier;

                var finalAmt = multiplyer * fileEntry.Amount.Value;

                // The transaction amount and currency default to the booked amount and the account
                // currency. They switch to the instructed amount only when there is exactly one
                // detail with an instructed amount and its currency differs from the account's.
                // Example: an account in EUR, an amount of 100 and an instructed amount of 110 USD
                // give Amount 100, TrnAmount 110 and TrnCurrency USD. With a -1 multiplier both
                // become negative.
                var trxCurrency = currency;
                if (fileEntryDtls != null)
                {
                    if (fileEntryDtls.InstructedAmount != null && fileEntry.EntryDetails.Count == 1)
                    {
                        trxCurrency = LookupTrnCurrency(fileEntryDtls, fileEntryLnk, currency);

                        if (trxCurrency != null && currency != null && trxCurrency.Id != currency.Id)
                        {
                            finalAmt = multiplyer * fileEntryDtls.InstructedAmount.Value;
                        }
                    }
                }

                // Warnings never block creation. Any entry with another level already on the link,
                // from the lookups or earlier steps, makes the method return null.
                if (fileEntryLnk.ImportErrors.Any(err => err.Level != MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Warning))
                {
                    return null;
                }

                var entry = new BnkStatement
                {
                    Origin = new BnkStatementOrigin((byte)0),
                    StatementTp = needRevert ? revBnkStatementType : bnkStatementType,
                    BTCLocal = fileEntry.BankTransactionLocalCode,
                    Account = account,
                    Amount = multiplyer * fileEntry.Amount.Value,
                    TrnAmount = finalAmt,
                    TrnCurrency = trxCurrency,
                    TrnDate = trnDate.Value,
                    ValueDate = fileEntry.ValueDateTime.Value,
                    Description = fileEntry.AdditionalInformation,
                    BnkFileEntryDetails = fileEntryDtls,
                    ChequeNB = fileEntryDtls != null ? fileEntryDtls.CheckNumber : null
                };

                // The debit flag is derived only for statement types without a fixed direction. A
                // null CreditIndicator counts as debit, because only an explicit true gives a
                // credit. In InvertDirection mode the result is flipped, so a credit entry becomes
                // a debit.
                if (TrxDirection.Undefined == entry.StatementTp.Direction)
                {
                    entry.IsDebit = !(fileEntry.CreditIndicator == true);

                    if (needRevert)
                    {
                        entry.IsDebit = !entry.IsDebit;
                    }
                }

                return entry;
            }
            catch (System.Exception e)
            {
                fileEntryLnk.ImportErrors.Add(
                        new BnkFileEntryLink2RecImportError
                        {
                            Level = MiroLin.Tech.BL.ExportImport.ImportErrorLevel.Error,
                            Description = e.GetType().Name + " in " + e.Source + ": " + e.Message + "."
                        });

                return null;
            }
        }

        /// <summary>
        /// Runs the base eviction first, then drops cached BnkFileEntryLink2RecImportError objects
        /// from the session's first-level cache.
        /// </summary>
        public override void EvictEntries()
        {
            base.EvictEntries();
            MiroLin.BL.IocContainer.Get<MiroLin.BL.ISessionHelper>().Evict1stLevelCacheByType<BnkFileEntryLink2RecImportError>();
        }

        /// <summary>
        /// Removes every reconciliation result attached to the entry. Each result is deleted
        /// through the repository, and its link is removed from the Results of every entity on
        /// either side. Then both of the result's entity lists are cleared.
        /// </summary>
        public override void UnreconcileEntry(BnkStatement entry)
        {
            if (entry == null) throw new System.ArgumentNullException("entry");

            // Iterates over a snapshot, because the inner loops remove items from entities'
            // Results lists, which may include this entry's own list.
            foreach (var res in entry.Results.ToList())
            {
                var rslt = res.Result;
                if (rslt != null)
                {
                    MiroLin.BL.IocContainer.Get<MiroLin.BL.IRepository<RcnBnkGlResult, long>>().Delete(rslt);

                    foreach (var br in rslt.Entities1)
                    {
                        // Single throws unless exactly one of the entity's results refers to this
                        // result, so a missing or duplicated link stops the unreconcile with an
                        // exception.
                        br.Ent.Results.Remove(br.Ent.Results.Single(t => t.Result.Id == rslt.Id));
                    }

                    foreach (var br in rslt.Entities2)
                    {
                        br.Ent.Results.Remove(br.Ent.Results.Single(t => t.Result.Id == rslt.Id));
                    }

                    rslt.Entities1.Clear();
                    rslt.Entities2.Clear();
                }
            }
        }

        /// <summary>
        /// Records the base helper's imported and rejected counters for this run and account.
        /// Account is null when the extender is not an Account2Rec.
        /// </summary>
        public override void CreateRcnEngineStatistics(object accountExt,
            MiroLin.Tech.BL.RecEngine.OperationRegistry run)
        {
            var stat = new RcnEngineStat
            {
                Account = accountExt as Account2Rec,
                Run = run,
                ImpEnt1 = NmbrImported,
                RejectEnt1 = NmbrRejected
            };

            MiroLin.BL.IocContainer.Get<MiroLin.BL.IRepository<RcnEngineStat, long>>().Update(stat);
        }
        #endregion
    }
}
