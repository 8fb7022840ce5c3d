/*
 * Closes the shared reconciliation job handler over the cash process, parameter, rule, account and
 * rights types, so the concrete cash handlers derive from one closed base.
 */
using MiroLin.BL;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Handlers
{
	public abstract class RunCashRcnProcessHandlerBase : RunRcnProcessHandlerBase<CashRcnProcessParams, BatchTasksParams<long>,
		CashRcnProcess2Job, CashRcnEngine, CashRcnProcess2Params, CashRcnProcess, CashRcnRule,
			CashRcnProcess2Rule, Account2Cash, AccountBaseCompany, CashRcnProcessParamsRights>
	{
	}
}
