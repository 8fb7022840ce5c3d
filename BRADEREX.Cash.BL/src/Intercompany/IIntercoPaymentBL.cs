/*
 * Declares the business logic for interco payments, built on the cash flow generator contract.
 * GenerateCashFlows returns flows for a payment between two companies from paired debit and credit
 * settings, and UpdateCashFlows applies the same kind of settings to existing flows. The route
 * helpers find paths between companies in an interco chart and pick the link pair for two
 * companies, a currency and a virtual account. InitFlow fills one flow, and CreateFlow makes one
 * on a cash account, each from the settings of a single side.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Intercompany
{
    public interface IIntercoPaymentBL : ICashFlowsGeneratorBL<IntercoPayment>
    {
        /// <summary>
        /// Flow code, budget code, status, value date, description and reference each come as a
        /// debit and credit pair. trnAmount and amount are separate values. The references, route,
        /// virtual route and reconciled state may be left out and default to null.
        /// </summary>
        IReadOnlyList<CashFlow> GenerateCashFlows(Company from,
            Company to,
            FlowCode debitFlowCode,
            FlowCode creditFlowCode,
            BudgetCode debitBudgetCode,
            BudgetCode creditBudgetCode,
            Currency trnCcy,
            CashFlowStatus debitFlowStatus,
            CashFlowStatus creditFlowStatus, 
            DateTime trnDate,
            DateTime? debitFlowValueDate,
            DateTime? creditFlowValueDate,
            decimal trnAmount,
            decimal amount,
            string debitFlowDescr,
            string creditFlowDescr,
            IOriginInstance origin, 
            string debitFlowRef = null, 
            string creditFlowRef = null,
            string route = null,
            string virtualRoute = null,
            ReconciledEntityState? recState = null);
        /// <summary>
        /// Unlike GenerateCashFlows, this method takes no companies, route or virtual route, and
        /// here origin also defaults to null. skipUpdate and isRecContext default to false.
        /// </summary>
        void UpdateCashFlows(IReadOnlyCollection<CashFlow> flows,
            FlowCode debitFlowCode,
            FlowCode creditFlowCode,
            BudgetCode debitBudgetCode,
            BudgetCode creditBudgetCode,
            Currency trnCcy,
            CashFlowStatus debitFlowStatus,
            CashFlowStatus creditFlowStatus,
            DateTime trnDate,
            DateTime? debitFlowValueDate,
            DateTime? creditFlowValueDate,
            decimal trnAmount,
            decimal amount,
            string debitFlowDescr,
            string creditFlowDescr,
            IOriginInstance origin = null,
            string debitFlowRef = null,
            string creditFlowRef = null,
            ReconciledEntityState? recState = null,
            bool skipUpdate = false,
            bool isRecContext = false);

        string GetVirtualRote(ICollection<CashFlow> flows, string route);
        /// <summary>
        /// Returns a list of paths, each a list of companies, while FindShortestPath returns only
        /// one such list.
        /// </summary>
        IReadOnlyList<IReadOnlyList<Company>> FindPaths(Company from, Company to, IntercoChart chart);
        IReadOnlyList<Company> FindShortestPath(Company from, Company to, IntercoChart chart);
        /// <summary>
        /// Matches on the chart, the two companies, the currency and a virtual account string.
        /// </summary>
        IntercoChartLinkPair GetPair(IntercoChart chart, Company cmpFrom, Company cmpTo, Currency ccy,string virtualAcc);


        /// <summary>
        /// Fills an existing flow instead of creating one. All of its parameters are required,
        /// whereas CreateFlow lets reference and recState default to null.
        /// </summary>
        void InitFlow(CashFlow flow,
            FlowCode flowCode,
            BudgetCode budgetCode,
            Currency trnCcy,
            CashFlowStatus status,
            DateTime trnDate,
            DateTime? valueDate,
            decimal trnAmount,
            decimal amount,
            string description,
            IOriginInstance origin,
            string reference,
            ReconciledEntityState? recState);
        CashFlow CreateFlow(Account2Cash acc,
            FlowCode flowCode,
            BudgetCode budgetCode,
            Currency trnCcy,
            CashFlowStatus status,
            DateTime trnDate,
            DateTime? valueDate,
            decimal trnAmount,
            decimal amount,
            string description,
            IOriginInstance origin,
            string reference = null,
            ReconciledEntityState? recState = null);
    }
}
