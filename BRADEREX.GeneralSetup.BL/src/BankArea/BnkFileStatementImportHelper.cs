/*
 * Finds the account that a bank file statement refers to and returns it with a list of import
 * errors. The IBAN field is normalized and looked up in up to three passes (IBAN, local,
 * free-form), and a warning is recorded when a fallback pass matched. The account currency must
 * then be present, and the lookup is repeated with that currency using the settings of the pass
 * that matched. Inactive accounts and accounts or owners under an XEye use lock add warnings but
 * still return the account. The lookup stops with a null account when the IBAN is empty, when no
 * pass matches, when the currency is missing, or when the currency-restricted lookup fails.
 */
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.ExportImport;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// Bank-statement specialization of the generic import helper; the type arguments bind the
    /// statement, entry and entry-details types.
    /// </summary>
    public class BnkFileStatementImportHelper :
        FileStatementImportHelper<BnkFileStatement, BnkFileStatementEntry, BnkFileStatementEntryDetails>
    {
        /// <summary>
        /// Errors are gathered in order and returned with the result. A null account in the tuple
        /// means the statement could not be linked, and the list explains why.
        /// </summary>
        public override (EntityVersioned<long>, IList<IImportError>) LookupAccount(IFileStatement fileStatement)
        {
            // Wrong input is an argument fault, not an import error: both a null statement and a
            // non-bank statement type throw.
            if (fileStatement == null)
                throw new ArgumentNullException(nameof(fileStatement));

            var inputBnkFileStatement = fileStatement as BnkFileStatement;
            if (inputBnkFileStatement == null)
                throw new ArgumentException($"Invalid file statement type: {fileStatement.GetType().Name}", nameof(fileStatement));

            var importErrors = new List<IImportError>();

            #region IBAN account lookup

            // Spaces are removed and letters are upper-cased, so "de12 3456" becomes "DE123456". A
            // value made only of spaces becomes empty and is caught by the check below.
            var iban = inputBnkFileStatement.IBANAccountId?.Replace(" ", "").ToUpperInvariant();
            // The serialized caption of the IBAN property is used as PropertyName on every
            // IBAN-related error, so those errors point to the same field.
            var cslAccountProperty = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.IBANAccountId)).Serialize();
            if (string.IsNullOrEmpty(iban))
            {
                importErrors.Add(new ImportError
                {
                    Level = ImportErrorLevel.Warning,
                    Description = new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}.")
                                 .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.IBANAccountId), true)
                                 .AddSRStringParam(typeof(SR), nameof(SR.IsUndefined)).Serialize(),
                    PropertyName = cslAccountProperty
                });
                return (null, importErrors);
            }

            var accountLookup = IocContainer.Get<AccountIdLookup>();
            // The currency starts as null, so the first lookups match on the account identifier
            // alone. The same dictionary is later given the currency for the restricted lookup.
            var restrictionParams = new Dictionary<string /*AccountLookupParameters*/, object>
            {
                ["ibanAccId"] = iban,
                ["currencyId"] = null,
            };
            var accountLookupSettings = new Dictionary<string, string>();
            // The flags are passed as the strings produced by bool.ToString, "True" or "False",
            // and exactly one is true in each pass.
            accountLookupSettings["LookForIban"] = true.ToString();
            accountLookupSettings["LookForLocal"] = false.ToString();
            accountLookupSettings["LookForFreeForm"] = false.ToString();
            var pairedProperty =
                new MiroLin.BL.PropertyPathInfo(typeof(BnkFileStatement), nameof(BnkFileStatement.IBANAccountId)); // fake, just for ImportLookupBase.GetProcessedValue works
            var account = accountLookup.GetProcessedValue(restrictionParams, accountLookupSettings, pairedProperty, fileStatement,
                                                          out var _);
            // If no IBAN match is found, the same identifier is tried as a local account number.
            if (account == null)
            {
                // Each pass assigns a new dictionary, so after a match this variable holds the
                // settings of the successful pass, and the currency-restricted lookup reuses them.
                accountLookupSettings = new Dictionary<string, string>();
                accountLookupSettings["LookForIban"] = false.ToString();
                accountLookupSettings["LookForLocal"] = true.ToString();
                accountLookupSettings["LookForFreeForm"] = false.ToString();
                account = accountLookup.GetProcessedValue(restrictionParams, accountLookupSettings, pairedProperty, fileStatement,
                                                          out var _);
                if (account == null)
                {
                    accountLookupSettings = new Dictionary<string, string>();
                    accountLookupSettings["LookForIban"] = false.ToString();
                    accountLookupSettings["LookForLocal"] = false.ToString();
                    accountLookupSettings["LookForFreeForm"] = true.ToString();
                    account = accountLookup.GetProcessedValue(restrictionParams, accountLookupSettings, pairedProperty, fileStatement,
                                                              out var _);
                    if (account == null)
                    {
                        // All three passes failed. The message shows the IBAN exactly as it
                        // appeared in the file, not the normalized form.
                        importErrors.Add(new ImportError
                        {
                            Level = ImportErrorLevel.Warning,
                            Description = new LocalizationHelper.CalculatedLocalizedString(typeof(SR),
                                                                                            nameof(SR.SetupEntityCorrespondingToPropertyValueNotFound))
                           .AddTypeCaptionParam(typeof(Account))
                           .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.IBANAccountId))
                           .AddSimpleStringParam(inputBnkFileStatement.IBANAccountId)
                           .Serialize(),
                            PropertyName = cslAccountProperty
                        });

                        return (null, importErrors);
                    }
                    else
                    {
                        // A free-form match is accepted, but the warning states that the IBAN did
                        // not match and free-form matching was used.
                        importErrors.Add(new ImportError
                        {
                            Level = ImportErrorLevel.Warning,
                            Description = new LocalizationHelper.CalculatedLocalizedString(typeof(SR),
                                                                                           nameof(SR.SetupEntityCorrespondingToPropertyValueMatchingToProperty1NotFoundMatchingToProperty2IsUsed))
                          .AddTypeCaptionParam(typeof(Account))
                          .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.IBANAccountId))
                          .AddSimpleStringParam(inputBnkFileStatement.IBANAccountId)
                          .AddSRStringParam(typeof(SR), nameof(SR.Iban))
                          .AddSRStringParam(typeof(SR), nameof(SR.FreeForm))
                          .Serialize(),
                            PropertyName = cslAccountProperty
                        });
                    }
                }
                else
                {
                    // A local match is accepted in the same way, and the warning names local
                    // matching as the one that succeeded.
                    importErrors.Add(new ImportError
                    {
                        Level = ImportErrorLevel.Warning,
                        Description = new LocalizationHelper.CalculatedLocalizedString(typeof(SR),
                                                                                       nameof(SR.SetupEntityCorrespondingToPropertyValueMatchingToProperty1NotFoundMatchingToProperty2IsUsed))
                      .AddTypeCaptionParam(typeof(Account))
                      .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.IBANAccountId))
                      .AddSimpleStringParam(inputBnkFileStatement.IBANAccountId)
                      .AddSRStringParam(typeof(SR), nameof(SR.Iban))
                      .AddSRStringParam(typeof(SR), nameof(SR.Local))
                      .Serialize(),
                        PropertyName = cslAccountProperty
                    });
                }
            }

            #endregion

            #region Check currency

            var cslCurrency = new LocalizationHelper.CalculatedLocalizedString()
                             .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.AccountCurrency)).Serialize();
            // The currency is trimmed and upper-cased, so " eur " becomes "EUR".
            var currency = inputBnkFileStatement.AccountCurrency?.Trim().ToUpperInvariant();
            if (string.IsNullOrEmpty(currency))
            {
                var description = new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}.")
                                 .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.AccountCurrency), true)
                                 .AddSRStringParam(typeof(SR), nameof(SR.IsUndefined));
                var errorLevel = ImportErrorLevel.Warning;

                // When the account currency is missing, the message is extended with the opening
                // balance currency: it may be missing too, it may differ from the closing balance
                // currency, or it may be used in place of the account currency.
                var currencyOB = inputBnkFileStatement.OpeningBalanceCurrency?.Trim().ToUpperInvariant();
                if (string.IsNullOrEmpty(currencyOB))
                    description.AddNextString(new LocalizationHelper.CalculatedLocalizedString(null, " {0} {1}.").
                                                  AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.OpeningBalanceCurrency))
                                                 .AddSRStringParam(typeof(SR), nameof(SR.IsUndefinedToo)));
                else
                {
                    var currencyCB = inputBnkFileStatement.ClosingBalanceCurrency?.Trim().ToUpperInvariant();
                    // The static Equals compares the strings by value and accepts a null closing
                    // currency. For example, an opening "EUR" with a null closing currency counts
                    // as a mismatch and shows empty quotes.
                    if (!Equals(currencyOB, currencyCB))
                        description.AddNextString(new LocalizationHelper.CalculatedLocalizedString(null, " {0} '{1}' {2} {3} '{4}'.").
                                                      AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.OpeningBalanceCurrency))
                                                     .AddSimpleStringParam(currencyOB)
                                                     .AddSRStringParam(typeof(SR), nameof(SR.DoesNotCorrespondTo))
                                                     .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.ClosingBalanceCurrency))
                                                     .AddSimpleStringParam(currencyCB));
                    else
                    {
                        description.AddNextString(new LocalizationHelper.CalculatedLocalizedString(null, " {0} '{1}' {2}.").
                                                      AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.OpeningBalanceCurrency))
                                                     .AddSimpleStringParam(currencyOB)
                                                     .AddSRStringParam(typeof(SR), nameof(SR.IsUsedInstead)));
                        currency = currencyOB;
                        errorLevel = ImportErrorLevel.Warning;
                    }
                }

                // All the sentences built above are stored as one error attached to the account
                // currency field.
                importErrors.Add(new ImportError
                {
                    Level = errorLevel,
                    Description = description.Serialize(),
                    PropertyName = cslCurrency
                });

                if (ImportErrorLevel.Warning == errorLevel)
                    return (null, importErrors);
            }

            // The account is looked up again with both the identifier and the currency. For
            // example, if the local pass matched, this repeat also searches local numbers, now
            // limited to "EUR".
            restrictionParams["currencyId"] = currency;
            account = accountLookup.GetProcessedValue(restrictionParams, accountLookupSettings, pairedProperty, fileStatement,
                                                      out var _);
            if (account == null)
            {
                // The identifier matched, but no account of it has this currency, so the statement
                // cannot be linked.
                importErrors.Add(new ImportError
                {
                    Level = ImportErrorLevel.Warning,
                    Description = new LocalizationHelper.CalculatedLocalizedString(typeof(SR),
                                                                                   nameof(SR.SetupEntityCorrespondingToProperty1ValueAndToProperty2ValueNotFound))
                  .AddTypeCaptionParam(typeof(Account))
                  .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.IBANAccountId))
                  .AddSimpleStringParam(inputBnkFileStatement.IBANAccountId)
                  .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.AccountCurrency))
                  .AddSimpleStringParam(currency)
                  .Serialize(),
                    PropertyName = cslCurrency
                });

                return (null, importErrors);
            }

            #endregion

            #region Check account to be active

            // An inactive account only adds a warning; the account is still returned.
            if (!account.Active)
            {
                importErrors.Add(new ImportError
                {
                    Level = ImportErrorLevel.Warning,
                    Description = new LocalizationHelper.CalculatedLocalizedString(typeof(MiroLin.BL.SR),
                                nameof(MiroLin.BL.SR.ReferenceOnEntityValDeactivated))
                       .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.Account))
                      .AddSimpleStringParam(account.Code)
                      .Serialize(),
                    PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.Account), true).
                                             Serialize()
                });
            }

            #endregion

            #region Check XEye status

            // A use lock from XEye on the account itself is reported against the statement's
            // Account field.
            if (XEyeStateHlp.IsUseLocked(account.XEyeState))
            {
                importErrors.Add(new ImportError
                {
                    Level = ImportErrorLevel.Warning,
                    Description = new LocalizationHelper.CalculatedLocalizedString(typeof(MiroLin.BL.SR),
                                nameof(MiroLin.BL.SR.ReferenceOnEntityValUnderXEye))
                       .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.Account))
                      .AddSimpleStringParam(account.Code)
                      .Serialize(),
                    PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.Account), true).
                                             Serialize()
                });
            }

            // The owner's lock is checked separately, and its warning is attached to the Company
            // field and shows the owner's code.
            if (XEyeStateHlp.IsUseLocked(account.AccOwner.XEyeState))
            {
                importErrors.Add(new ImportError
                {
                    Level = ImportErrorLevel.Warning,
                    Description = new LocalizationHelper.CalculatedLocalizedString(typeof(MiroLin.BL.SR),
                                nameof(MiroLin.BL.SR.ReferenceOnEntityValUnderXEye))
                       .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.Company))
                      .AddSimpleStringParam(account.AccOwner.Code)
                      .Serialize(),
                    PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.Company), true).
                                             Serialize()
                });
            }

            #endregion

            // Any recorded error above warning level drops the account, but the error list is
            // still returned to the caller.
            if (importErrors.Any(er => ImportErrorLevel.Warning != er.Level))
                account = null;

            return (account, importErrors);
        }
    }
}
