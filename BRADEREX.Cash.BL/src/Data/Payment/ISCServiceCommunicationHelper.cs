/*
 * Declares a disposable helper for sending to the bank. It sends transactions either by ids or by
 * a handler type name with JSON task parameters, sends a banking batch, and requests batch status.
 * Each send method returns a success flag and gives back the errors as (id, message) pairs.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.BatchTasks;
using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public interface ISCServiceCommunicationHelper:IDisposable
    {
        bool TrySendTrasactionsToBank(IList<long> ids, out IList<(long,string)> errors);
        bool TrySendTrasactionsToBank(string handlerType,string taskParamsJson, out IList<(long, string)> errors);
        bool TrySendBankingBatchToBank(Type handlerType, string taskParamsJson, out IList<(long, string)> errors);
        void GetBankingBatchStatus(Type hType,string taskParamsJson);
        void GetBankingStatusFor(long batchId, Type serviceType);
    }

    /// <summary>
    /// The generic form adds a check, per transaction, of whether its status allows sending it to
    /// the bank.
    /// </summary>
    public interface ISCServiceCommunicationHelper<T, TParticipants, TProperties> : ISCServiceCommunicationHelper where T : PaymentTransferBase<TParticipants, TProperties>, IEntityLifecycle where TParticipants : PaymentTransferBaseParticipants, new() where TProperties : PaymentTransferBaseProperties, new()
    {
        bool IsStatusValidSendToBank(T transaction);
    }
}
