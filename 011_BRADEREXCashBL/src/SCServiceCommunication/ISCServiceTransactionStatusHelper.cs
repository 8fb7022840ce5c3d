using BRADEREX.GeneralSetup.BL;
using BRADEREXWebSrv.SC.API;
using BRADEREXWebSrv.SC.API.Payment;
using BRADEREXWebSrv.SC.API.Payment.Transactions;
using MiroLin.BL;
using MiroLin.Tools;
using System;

namespace BRADEREX.Cash.BL.SCServiceCommunication;

public interface ISCServiceTransactionStatusHelper : IDisposable
{
    /// <summary>
    /// Each lookup returns false on failure with the reason in the out message; callers own
    /// disposal.
    /// </summary>
    bool TryGetBankingStatusByTrn(long trnId, string token, out string errMessage);
    bool TryGetBankingStatus(long batchId, string token, out string errorMessage);
    bool TryGetBankingStatusEx(long batchId, string batchNumber, string token, out string errorMessage);
}
