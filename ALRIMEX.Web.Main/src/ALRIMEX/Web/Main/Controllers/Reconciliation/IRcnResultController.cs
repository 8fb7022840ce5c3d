/*
 * Handles reconciliation results keyed by a long result id, pairing A and B statements given as
 * id-and-version pairs whose id types are TId1 and TId2. It loads propositions, reconciles,
 * creates results, adds statements, and reports discrepancies and reconcile button info; dates
 * arrive as strings.
 */
namespace ALRIMEX.Web.Main.Controllers.Reconciliation
{
	using System.Web.Mvc;

	using MiroLin.Tech.BL.RecEngine;
	using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;

	public interface IRcnResultController<TId, TId1, TId2> 
		where TId : System.IEquatable<TId>
		where TId1 : System.IEquatable<TId1>
		where TId2 : System.IEquatable<TId2>
	{
		ActionResult LoadPropositions(GridFilterModel filterModel, string viewId);

		ActionResult ReconcileRcnResult(long resultId, string rcnDate, int ver);

		ActionResult GetInfoAboutReconcileBtnInPropositions(long resultId);

		ActionResult AddStatement(long resultId, IdVerPair<TId1> AStatementIdVer, IdVerPair<TId2> BStatementIdVer);

		ActionResult CreateRcnResult(IdVerPair<TId1> AStatementIdVer, IdVerPair<TId2> BStatementIdVer, string rcnDate);

		ActionResult GetDiscrepancyForResult(long resultId);

	}
}
