/*
 * Adds three calculated string columns for payment transfers on top of the base warning columns:
 * HTML-encoded warning notes, a localized banking status and a localized banking file status.
 * Status codes are mapped through static dictionaries to resource keys. The localized text is
 * cached per user culture, resource key and status. Unknown codes fall back to the raw value. The
 * file status column loads the transfer from the repository each time it is computed, once the
 * lifecycle status has reached Sending.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Payment;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Web;

namespace BRADEREX.Cash.Web.Models.Payment;

public class PaymentCalcFieldsConfig<TPaymentTransfer> : BaseEntityWithWarningsCalcFieldsConfig<TPaymentTransfer, long, object> where TPaymentTransfer : PaymentTransferBase
{
    public IEntityViewColumnConfig StatusNotes { get; private set; }

    public IEntityViewColumnConfig BankingStatusLoc { get; private set; }

    public IEntityViewColumnConfig BankingFileStatusLoc { get; private set; }

    protected override IEnumerable<IEntityViewColumnConfig> GetAllConfigsImpl() {
        // The cast requires the base to return a List. InitFieldsImpl must have run first, or the
        // three added entries are null.
        var configs = (List<IEntityViewColumnConfig>)base.GetAllConfigsImpl();
        configs.Add(StatusNotes);
        configs.Add(BankingStatusLoc);
        configs.Add(BankingFileStatusLoc);

        return configs;
    }

    protected override void InitFieldsImpl() {
        // The Warnings text is encoded so it can be placed in HTML. A null or non-string value
        // becomes an empty string.
        StatusNotes = CalculatedColumnConfig<TPaymentTransfer, long, object>.Create(
            new SubPropertyConfig<TPaymentTransfer>[1]
            {
                new(e => e.Warnings, false)
            },
            (p, _) => HttpUtility.HtmlEncode(p[0] as string ?? string.Empty),
            "StatusWarnings", SR.LifecycleStatusNotes, typeof(string));

        BankingStatusLoc = CalculatedColumnConfig<TPaymentTransfer, long, object>
             .Create(
                SubPropertyConfig<TPaymentTransfer>.Single(e => e.BankingStatus, true),
                (p, _) => {
                    // Null, empty or whitespace statuses are returned unchanged, with no lookup.
                    // For example, "TrnPending" maps to the key PayBnkStsTrnPending and yields its
                    // localized text, while an unmapped code such as "Sent" comes back as-is.
                    string s = p[0] as string;
                    if (string.IsNullOrWhiteSpace(s)) {
                        return s;
                    }
                    string bankingStatusLoc;
                    try {
                        return TryGetBankingStatus(s, out bankingStatusLoc) ? bankingStatusLoc : s;
                    }
                    catch (Exception) {
                    }
                    // Reached only when the lookup throws. The raw status is then passed through
                    // EntityViewParameters.GetJsonValue instead of being returned directly.
                    return EntityViewParameters.GetJsonValue(s, new string[1] {
                                s
                            });
                },
                "BankingStatusLoc", SR.BankingStatus, typeof(string))
            .SetIsSortable();

        BankingFileStatusLoc = CalculatedColumnConfig<TPaymentTransfer, long, object>
             .Create(
                new SubPropertyConfig<TPaymentTransfer>[2]
                {
                    new(entity => entity.Id, false),
                    new(entity => entity.LifecycleStatus, false)
                },
                (p, _) => {
                    // p[0] is the Id and p[1] the lifecycle status, following the order of the
                    // sub-property array. Statuses below Sending give an empty cell and skip the
                    // repository load.
                    if ((PaymentTransactionStatus)p[1] < PaymentTransactionStatus.Sending) {
                        return string.Empty;
                    }

                    // A transfer without a banking file yields null, which the whitespace check
                    // returns unchanged.
                    string s = IocContainer.Get<IRepository<TPaymentTransfer, long>>()
                                              .Get((long)p[0], EagerLoadingMode.None).BankingFile?.FileStatus;
                    if (string.IsNullOrWhiteSpace(s)) {
                        return s;
                    }
                    string bankingStatusLoc;
                    try {
                        // Codes are lower-cased because the dictionary keys are lower-case, so
                        // "Done" and "DONE" both map to PayBnkStsDone. The unmapped fallback still
                        // returns the original casing.
                        return TryGetBankingFileStatus(s.ToLowerInvariant(), out bankingStatusLoc) ? bankingStatusLoc : s;
                    }
                    catch (Exception) {
                    }
                    return EntityViewParameters.GetJsonValue(s, new string[1] {
                                s
                            });
                },
                "BankingFileStatusLoc", SR.BankingFileStatus, typeof(string))
            .SetIsSortable();

        base.InitFieldsImpl();
    }

    /// <summary>
    /// Maps a status code to its resource key, then returns the localized text. The text comes from
    /// the cache when the same culture, key and status were resolved before. Returns false only for
    /// codes missing from the dictionary, leaving the out value null.
    /// </summary>
    private static bool TryGetBankingStatus(string status, out string bankingStatusLoc) {
        bankingStatusLoc = null;
        if (!_bankingStatuses.TryGetValue(status, out string bankingStatusLocKey)) {
            return false;
        }
        (int currentCultureId, string bankingStatusLocKey, string status) key = ValueTuple.Create(LocalizationHelper.CurrentUserCultureInfo.LCID, bankingStatusLocKey, status);
        if (_bankingStatusLoc.TryGetValue(key, out bankingStatusLoc)) {
            return true;
        }
        bankingStatusLoc = LocalizationHelper.GetResourceValue(typeof(SR), bankingStatusLocKey, LocalizationHelper.CurrentUserCultureInfo);
        _bankingStatusLoc.TryAdd(key, bankingStatusLoc);
        return true;
    }

    /// <summary>
    /// Same lookup as TryGetBankingStatus, but against the file status dictionary and cache. The
    /// caller passes a lower-cased code.
    /// </summary>
    private static bool TryGetBankingFileStatus(string status, out string bankingStatusLoc) {
        bankingStatusLoc = null;
        if (!_bankingFileStatuses.TryGetValue(status, out string bankingStatusLocKey)) {
            return false;
        }
        (int currentCultureId, string bankingStatusLocKey, string status) key = ValueTuple.Create(LocalizationHelper.CurrentUserCultureInfo.LCID, bankingStatusLocKey, status);
        if (_bankingFileStatusLoc.TryGetValue(key, out bankingStatusLoc)) {
            return true;
        }
        bankingStatusLoc = LocalizationHelper.GetResourceValue(typeof(SR), bankingStatusLocKey, LocalizationHelper.CurrentUserCultureInfo);
        _bankingFileStatusLoc.TryAdd(key, bankingStatusLoc);
        return true;
    }

    /// <summary>
    /// The default comparer is case-sensitive, so a banking status must match this casing exactly
    /// to be localized.
    /// </summary>
    private static Dictionary<string, string> _bankingStatuses = new() {
                {"TrnGenerated","PayBnkStsTrnGenerated"},
                {"TrnControlError","PayBnkStsTrnControlError"},
                {"TrnPending","PayBnkStsTrnPending"}
                };
    private static readonly SimpleCache<ValueTuple<int, string, string>, string> _bankingStatusLoc = new("PaymentCalcFieldsConfig#_bankingStatusLoc", true);

    /// <summary>
    /// Keys are lower-case to match the ToLowerInvariant call made before the lookup.
    /// </summary>
    private static Dictionary<string, string> _bankingFileStatuses = new() {
                {"signinprogress","PayBnkStsSigninprogress"},
                {"locked","PayBnkStsLocked"},
                {"aborted","PayBnkStsAborted"},
                {"failed","PayBnkStsFailed"},
                {"done","PayBnkStsDone"}
                };
    private static readonly SimpleCache<ValueTuple<int, string, string>, string> _bankingFileStatusLoc = new("PaymentCalcFieldsConfig#_bankingFileStatusLoc", true);
}
