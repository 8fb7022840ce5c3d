/*
 * Closes the generic single and multiple job-result removal handlers over the bank-to-flow
 * reconciliation result and its links to bank transactions and cash flows. Each subclass adds only
 * a display-name attribute and a short caption.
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
	[DisplayEntityName("RemoveJobResults", typeof(SR))]
	public class RunRemoveRcnBnkFlowJobsResultsHandlerSingle :
		RunRemoveJobsResultsHandlerSingle<RcnBnkFlowResult,
		RcnBnkFlow2Bnk, BankTransaction, RcnBnkFlow2Flow, CashFlow>
	{
		public override string ShortCaption => SR.RemoveARJobResults;
	}

	[DisplayEntityName("RemoveJobsResults", typeof(SR))]
	public class RunRemoveRcnBnkFlowJobsResultsHandlerMulti :
		RunRemoveJobsResultsHandlerMulti<RcnBnkFlowResult,
		RcnBnkFlow2Bnk, BankTransaction, RcnBnkFlow2Flow, CashFlow>
	{
		public override string ShortCaption => SR.RemoveARJobsResults;
	}
}
