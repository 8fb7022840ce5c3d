/*
 * Declares a disposable helper that tries to send payment transfers to the bank. It is generic
 * over the transfer type, its participants and its properties.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.SCServiceCommunication;

public interface ISCServiceSendTransactionsHelper<T, TParticipants, TProperties> : IDisposable
    where T : Data.Payment.PaymentTransferBase<TParticipants, TProperties>, Data.Payment.EntityLifecycleMessages.IEntityLifecycle
    where TParticipants : Data.Payment.PaymentTransferBaseParticipants, new()
    where TProperties : Data.Payment.PaymentTransferBaseProperties, new()
{
    /// <summary>
    /// Reports success through the return value and passes the error text out in errMessage.
    /// </summary>
    bool TrySendToBank(IReadOnlyCollection<long> ids, bool isAllTransactionsSent, out string errMessage);
}
