/*
 * Closes the generic single and multiple operation-result removal handlers over the same
 * bank-to-flow result, link and entity types. The subclasses add only display-name attributes, so
 * all behaviour comes from the generic bases.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Handlers
{
	[DisplayEntityName("RemoveOperationResults", typeof(SR))]
	public class RunRemoveRcnBnkFlowOpsResultsHandlerSingle :
		RunRemoveOperationsResultsHandlerSingle<RcnBnkFlowResult,
		RcnBnkFlow2Bnk, BankTransaction, RcnBnkFlow2Flow, CashFlow>
	{
	}

	[DisplayEntityName("RemoveOperationsResults", typeof(SR))]
	public class RunRemoveRcnBnkFlowOpsResultsHandlerMulti :
		RunRemoveOperationsResultsHandlerMulti<RcnBnkFlowResult,
		RcnBnkFlow2Bnk, BankTransaction, RcnBnkFlow2Flow, CashFlow>
	{
	}
}
