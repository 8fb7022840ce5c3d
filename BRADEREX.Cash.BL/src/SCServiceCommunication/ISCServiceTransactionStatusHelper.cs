/*
 * Declares disposable helpers that fetch banking status for one transaction or for a batch. A
 * generic variant ties a helper to one transfer type through its type arguments.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using System;

namespace BRADEREX.Cash.BL.SCServiceCommunication;

public interface ISCServiceTransactionStatusHelper : IDisposable
{
    /// <summary>
    /// Each method reports success by its return value and passes the error text out.
    /// </summary>
    bool TryGetBankingStatusByTrn(long trnId, string token, out string errMessage);
    bool TryGetBankingStatus(long batchId, string token, out string errorMessage);
    /// <summary>
    /// Takes the batch number as well as the batch id.
    /// </summary>
    bool TryGetBankingStatusEx(long batchId, string batchNumber, string token, out string errorMessage);
}

/// <summary>The status helper of one transfer type, resolved by its generic arguments.</summary>
public interface ISCServiceTransactionStatusHelper<T, TParticipants, TProperties> : ISCServiceTransactionStatusHelper
    where T : Data.Payment.PaymentTransferBase<TParticipants, TProperties>
    where TParticipants : Data.Payment.PaymentTransferBaseParticipants, new()
    where TProperties : Data.Payment.PaymentTransferBaseProperties, new()
{
}
