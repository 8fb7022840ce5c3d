/*
 * Declares the repository contract for reconciliation results that join entries from two statement
 * sides. Each side is addressed by id-version pairs. The contract covers reconciling and
 * pre-reconciling, cancelling and pre-cancelling, working with proposition results, unreconciling,
 * and listing reconciliation dates. The base interface holds the lookups and unreconcile call that
 * need only the result type.
 */
using System.Collections.Generic;
using MiroLin.Tools;
using MiroLin.BL;

namespace MiroLin.Tech.BL.RecEngine
{
	/// <summary>
	/// Each statement side gets its own id, link and origin types, and both sides share TRes, so
	/// one result holds entries from the two sets.
	/// </summary>
	public interface IRcnResultBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link,
		TStatisticsBase, TProcess, TRule, TAccBal1, TAccBal2, TAcc1, TAcc2, TOriginEnt1, TOriginEnt2, TFRContainer>
		: IRcnResultBaseUnreconcilableRepository<TRes>, IRepositoryExtended<TRes, long>
		where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
		where TEnt1 : EntityVersioned<TId1>, IRcnStatement<TEnt1, TId1, TRes, TEnt1Link, TOriginEnt1>
		where TId1 : struct, System.IEquatable<TId1>
		where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>
		where TEnt2 : EntityVersioned<TId2>, IRcnStatement<TEnt2, TId2, TRes, TEnt2Link, TOriginEnt2>
		where TId2 : struct, System.IEquatable<TId2>
		where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>
		where TProcess : class, IEntity<long>
		where TRule : class, IEntity<long>
		where TOriginEnt1 : IOrigin
		where TOriginEnt2 : IOrigin
		where TFRContainer : RcnResultRights<TRes>
	{
		/// <summary>
		/// Statements come as id-version pairs, one array per side, and the discrepancy defaults to
		/// zero when a caller leaves it out.
		/// </summary>
		TRes ValidateAndReconcileStatements(IdVerPair<TId1>[] ids1, IdVerPair<TId2>[] ids2, System.DateTime rcnDate,
			decimal discrepancy = 0);
		/// <summary>
		/// Takes the same pairs and date as the reconcile call, but no discrepancy.
		/// </summary>
		TRes PreReconcileStatements(IdVerPair<TId1>[] ids1, IdVerPair<TId2>[] ids2, System.DateTime rcnDate);
		System.Linq.IQueryable<TRes> GetPropositionResults(long id);
		TRes AcceptPropositionResult(long id, System.DateTime? rcnDate, int ver);
		bool UnreconcileResults(IReadOnlyCollection<long> resultsIds);
		/// <summary>
		/// Failure text comes back through the out message next to the bool.
		/// </summary>
		bool UnreconcileByEntries(IdVerPair<TId1>[] idVers1, IdVerPair<TId2>[] idVers2, out string message);
		/// <summary>
		/// The error text is passed by ref, so the caller's string can be read and replaced.
		/// </summary>
		TRes AddStatementsToPropositionResult(long id, IdVerPair<TId1> id1, IdVerPair<TId2> id2, ref string errMsg);
		/// <summary>
		/// Both ids are nullable, which works because each id type is a struct, so either side can
		/// be left out.
		/// </summary>
		bool RemoveStatementsFromPropositionResult(long id, TId1? id1, TId2? id2, ref string message);

		TRes CancelStatements(IdVerPair<TId1>[] ids1, IdVerPair<TId2>[] ids2, System.DateTime rcnDate);
		TRes PreCancelStatements(IdVerPair<TId1>[] ids1, IdVerPair<TId2>[] ids2, System.DateTime rcnDate);

		/// <summary>
		/// Company, branch and bank are optional filters.
		/// </summary>
		IList<System.DateTime> GetReconciliationDates(IEnumerable<long> accounts, int? companyId, int? branchId,
			int? bankId, int take);

		void UpdateOrDeleteIfNoStatements(TRes result);
		/// <summary>
		/// Besides the returned discrepancy, the out parameters report the direction and each
		/// side's total, and a TAcc1 is passed by ref.
		/// </summary>
		decimal CalculateDiscrepancy(IReadOnlyCollection<TEnt1> ent1List, IReadOnlyCollection<TEnt2> ent2List,
			out bool isDebit, out decimal ent1Sum, out decimal ent2Sum, ref TAcc1 acc2rec);
	}

	/// <summary>
	/// Declares only members that take no statement types. Callers can then look up or unreconcile
	/// results knowing just TRes.
	/// </summary>
	public interface IRcnResultBaseUnreconcilableRepository<TRes>
	{
		object UnReconcilePropositionObj(IEnumerable<long> ids);
		IEnumerable<long> GetResultsByRunId(long runId);
		IEnumerable<long> GetResultsByRunsIds(IEnumerable<long> runsIds);
	}
}
