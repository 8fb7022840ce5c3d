using BRADEREX.CRM.Query;
using System.Collections.Generic;
using BRADEREX.Core.BL.Utils;
using BRADEREX.Cash.BL.Setup.Account;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Setup.Balancing;
using BRADEREX.Core.Setup;
using BRADEREX.CRM.Data;
using BRADEREX.CRM.BL.DML;
using BRADEREX.Cash.BL.Payment;

namespace BRADEREX.Cash.BL.ZBA
{
    public interface IZBAService
    {
        /// <summary>
        /// Creates the zero-balancing cash flows for the given operation.
        /// </summary>
        void ProcessZBAGeneration(OperationRegistry operation);
        /// <summary>
        /// Removes the zero-balancing data tied to the given cash flows.
        /// </summary>
        void ProcessZBADeletion(IList<CashFlow> cashFlowsToDelete);
    }
}
