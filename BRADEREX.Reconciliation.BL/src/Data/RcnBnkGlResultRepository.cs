/*
 * Reconciles bank statements (side 1) against general-ledger statements (side 2) by specialising a
 * generic reconciliation result repository for this pair. It sums each side, checks the gap
 * against the account's manual-reconciliation limit, and when a nonzero gap is accepted it creates
 * and links a ledger statement of balancing origin. Deleting a result, or saving a manual result
 * whose type is neither Reconciliation nor ReconProposition, removes a linked balancing statement.
 * Reconcile and cancel hooks stamp the reconciliation date. Cancelling also needs separate rights
 * for the bank entries and for the ledger entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NH = NHibernate;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.BL.Helpers;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Reconciliation.BL.Data
{
	/// <summary>
	/// Bank-versus-ledger result repository; the long type list binds the generic base to the bank
	/// statement, ledger statement, link, limit and rights types used below.
	/// </summary>
	public class RcnBnkGlResultRepository :
		RcnResultBaseRepository<RcnBnkGlResult, BnkStatement, long, RcnBnkGl2Bnk, GlStatement, long, RcnBnkGl2Gl, RcnEngineStat, RcnProcess, RcnRule, AccountBalance, AccountBalanceGl, Account2Rec, GlAccount2Rec, DiscrepancyLimit, DiscrepancyApplicability, BnkStatementOrigin, GlStatementOrigin, RcnBnkGlResultRights>,
		IRcnRcnResultBaseRepository
	{
		public RcnBnkGlResultRepository(
			Lazy<IStatementRepository<BnkStatement, long>> ent1Repo,
			Lazy<IStatementRepository<GlStatement, long>> ent2Repo,
			Lazy<IRepository<RcnBnkGl2Bnk, long>> ent1LinkRepo,
			Lazy<IRepository<RcnBnkGl2Gl, long>> ent2LinkRepo,
			IBaseDiscrepancyLimitRepository<DiscrepancyLimit, Account2Rec, DiscrepancyApplicability> discrLimitRepo,
			Lazy<IRcnEngineStatisticsBaseRepository<RcnBnkGlResult, BnkStatement, long, RcnBnkGl2Bnk, GlStatement, long, RcnBnkGl2Gl, RcnEngineStat, RcnProcess, RcnRule>> statisticRepo)
			: base(
				ent1Repo,
				ent2Repo,
				ent1LinkRepo,
				ent2LinkRepo,
				discrLimitRepo,
				statisticRepo)
		{
		}

		protected override DiscrepancyApplicability DiscrepancyApplicability_ManualRec
		{
			get { return DiscrepancyApplicability.ManualRec; }
		}

		/// <summary>
		/// Returns the bank statement's reconciliation account directly; Get2Acc reaches the same
		/// kind of account through the ledger account, so both sides can be compared as one account
		/// type.
		/// </summary>
		protected override IEntity<long> Get1Acc(BnkStatement ent1)
		{
			if (ent1 == null)
				throw new ArgumentNullException("ent1");
			return ent1.Account;
		}

		protected override IEntity<long> Get2Acc(GlStatement ent2)
		{
			if (ent2 == null)
				throw new ArgumentNullException("ent2");
			return ent2.Account.Account;
		}

		/// <summary>
		/// Assumes acc is an Account2Rec, so another entity type fails with an invalid cast. The
		/// text is built only when the returned delegate is invoked, using the master account's
		/// code at that moment.
		/// </summary>
		protected override Func<string> GetAccUserFriendlyDescription(IEntity<long> acc)
		{
			Account2Rec acsh = (Account2Rec)acc;
			return () => SR.Account + " (" + SR.Code + " = '" + acsh.Master.Code + "')";
		}

		#region Deletion

		/// <summary>
		/// Only the first balancing link is handled. It is taken out of the result's collection and
		/// its link row is deleted before the balancing statement itself, and all of this happens
		/// before the base delete runs.
		/// </summary>
		protected override void DoDelete(RcnBnkGlResult entity)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");
			else
			{
				if (entity.Entities2.Any(e2 => e2.Ent.Origin == StatementOriginRec.Balancing))
				{
					RcnBnkGl2Gl link = entity.Entities2.First(e2 => e2.Ent.Origin == StatementOriginRec.Balancing);
					entity.Entities2.Remove(link);
					Ent2LinkRepo.Delete(link);
					var rep2 = (IGlStatementRepository)Ent2Repository;
					rep2.DeleteBalancing(link.Ent);
				}
			}
			base.DoDelete(entity);
		}


		#endregion

		/// <summary>
		/// Validation runs before the transaction opens, under the Insert scope for an entity the
		/// session has not persisted yet and the Update scope otherwise. The save through the
		/// wrapper overload runs only when UpdateOrDelete returns false.
		/// </summary>
		public void Update(EntityWithExtenders<RcnBnkGlResult, long> entityWithExtenders)
		{
			if (entityWithExtenders == null)
				throw new ArgumentNullException("entityWithExtenders");

			ValidationScope scope = Ses.IsEntityTransient(entityWithExtenders.Entity) ? ValidationScope.Insert : ValidationScope.Update;

			using (OperationCtx.AddContext(scope, false, null))
				DoValidation(new[] { entityWithExtenders });

			// run reconciliation in transaction
			Ses.DoInTransaction(
				() =>
				{
					if (!UpdateOrDelete(entityWithExtenders.Entity))
					{
						SaveOrUpdateImpl(entityWithExtenders);
					}
				});
		}

		/// <summary>
		/// Discrepancy, side sums and account are recomputed from the linked statements on every
		/// save, so values set by the caller are overwritten.
		/// </summary>
		protected override RcnBnkGlResult SaveOrUpdateImpl(RcnBnkGlResult entity)
		{
			if (entity == null)
				throw new ArgumentNullException("entity");

			// Setting additional properties
			Account2Rec acc = null;
			bool isDebit;
			decimal ent1Sum, ent2Sum;
			entity.Discrepancy = CalculateDiscrepancy(entity.Entities1.Select(e => e.Ent).ToList(), entity.Entities2.Select(e => e.Ent).ToList(), out isDebit, out ent1Sum, out ent2Sum, ref acc);
			entity.IsDiscrepancyDebit = isDebit;
			entity.Sum1 = ent1Sum;
			entity.Sum2 = ent2Sum;
			// Stays null when both link collections are empty, because CalculateDiscrepancy finds
			// no statement to take an account from.
			entity.Account = acc; // Possible only if account was defined

			// For a manual result of any other type, the first balancing statement is unlinked and
			// deleted before the base save.
			if (entity.IsManual)
			{
				// remove balancing automatically
				if (entity.Entities2.Any(e2 => e2.Ent.Origin == StatementOriginRec.Balancing) && entity.ResTp != RcnType.Reconciliation && entity.ResTp != RcnType.ReconProposition)
				{
					RcnBnkGl2Gl link = entity.Entities2.First(e2 => e2.Ent.Origin == StatementOriginRec.Balancing);
					entity.Entities2.Remove(link);
					var rep2 = (IGlStatementRepository)Ent2Repository;
					rep2.DeleteBalancing(link.Ent);
				}
			}
			return base.SaveOrUpdateImpl(entity);
		}

		protected override void OnPreReconciled(RcnBnkGlResult res, DateTime rcnDate)
		{
			if (res == null)
				throw new ArgumentNullException("res");
			res.ReconciliationDate = rcnDate;
			base.OnPreReconciled(res, rcnDate);
		}


		/// <summary>
		/// Validates if statements are valid for reconciliation
		/// </summary>
		protected override bool CheckStatementsValidForReconciliation(IReadOnlyCollection<BnkStatement> ent1List,
			IReadOnlyCollection<GlStatement> ent2List, out string errorMessage)
		{
			// The checks run in order: base checks, then a shared account, then the discrepancy
			// limit. The first failure sets errorMessage and stops.
			if (!base.CheckStatementsValidForReconciliation(ent1List, ent2List, out errorMessage))
				return false;

			if (!CheckForSameAcc(ent1List, ent2List))
			{
				errorMessage = SR.ValidationAllStatementsMustHaveSameAccount;
				return false;
			}

			// validate discrepancy
			Account2Rec acc = null;
			bool isDebit;
			decimal srcEnt1Sum, srcEnt2Sum;
			decimal discr = CalculateDiscrepancy(
				ent1List,
				ent2List,
				out isDebit,
				out srcEnt1Sum,
				out srcEnt2Sum,
				ref acc);

			// The allowed maximum depends on the account and on the bank-side sum.
			decimal maxAllowedDiscrepancy = GetMaxAllowedDiscrepancy(acc, srcEnt1Sum);

			// For example, with a maximum of 5.00 a discrepancy of 3.50 passes, while 7.25 fails
			// with both amounts shown to two decimals.
			if (discr <= maxAllowedDiscrepancy)
				return true;
			else
			{
				errorMessage = SR.RecErrDiscrepancyNotAllowed(UserCultureLocalizationHelper.GetDecimalString(discr, 2), UserCultureLocalizationHelper.GetDecimalString(maxAllowedDiscrepancy, 2));
				return false;
			}
		}

		/// <summary>
		/// A null ids1 or ids2 makes Select throw. Any discrepancy passed in is replaced by the one
		/// computed from the loaded statements, so the caller's value never reaches the base.
		/// </summary>
		public override RcnBnkGlResult ValidateAndReconcileStatements(IdVerPair<long>[] ids1, IdVerPair<long>[] ids2,
			DateTime rcnDate, decimal discrepancy = 0)
		{
			var xids1 = ids1.Select(x => x.Id).ToArray();
			var xids2 = ids2.Select(x => x.Id).ToArray();

			var bnkList = Ent1Repository.Queryable.Where(e => xids1.Contains(e.Id)).ToList();
			var glList = Ent2Repository.Queryable.Where(e => xids2.Contains(e.Id)).ToList();

			discrepancy = GetDiscrepancy(bnkList, glList);

			return base.ValidateAndReconcileStatements(ids1, ids2, rcnDate, discrepancy);
		}

		/// <summary>
		/// A null rcnDate keeps the existing date. The stored discrepancy is the absolute value of
		/// the last signed one, and its sign decides the debit flag.
		/// </summary>
		protected override void OnReconciled(RcnBnkGlResult res, DateTime? rcnDate, bool acceptPreReconciled, ReconciledEntityState state)
		{
			if (res == null)
				throw new ArgumentNullException("res");

			res.ReconciliationDate = rcnDate ?? res.ReconciliationDate;
			res.Discrepancy = Math.Abs(LastSignedDescripancy);
			res.IsDiscrepancyDebit = IsDebitDiscrepancy(LastSignedDescripancy);

			if (res.Discrepancy != 0)
			{
				// Assumes at least one ledger statement is linked, since First throws on an empty
				// collection. The limit is looked up for that statement's reconciliation account.
				GlAccount2Rec glAccount = res.Entities2.First().Ent.Account;
				DiscrepancyLimit dl = DiscrLimitRepository.GetDiscrepancyLimitByAccount(glAccount.Account, DiscrepancyApplicability.ManualRec);

				if (dl == null)
					throw new BLException("No limit definition, for <> 0 discrepancy!");

				// CreateBalancing

				GlStatement balancing = res.Entities2.FirstOrDefault(gl => gl.Ent.Origin == StatementOriginRec.Balancing)?.Ent;

				// A new balancing statement carries the discrepancy as both amounts, is dated with
				// the reconciliation date and is typed by the limit. It is saved before its link
				// is added.
				if (balancing == null)
				{
					balancing = new GlStatement
					{
						Account = glAccount,
						GlTp = dl.BalancingGlType,
						TrnDate = res.ReconciliationDate,
						ValueDate = res.ReconciliationDate,
						Origin = new GlStatementOrigin(12),
						Amount = res.Discrepancy,
						TrnAmount = res.Discrepancy,
						IsDebit = res.IsDiscrepancyDebit,
						TrnCurrency = glAccount.Master.Currency,
						Description = "Balancing autocreated on Manual Reconciliation",
						RecState = ReconciledEntityState.Reconciled
					};
					Ent2Repository.Update(balancing);
					res.Entities2.Add(new RcnBnkGl2Gl { Ent = balancing });
				}
				else
				{
					// An existing balancing statement must match exactly. For example, a balancing
					// amount of 2.00 against a discrepancy of 2.50 raises a ValidationException.
					if (balancing.Amount != res.Discrepancy)
						throw new ValidationException(SR.RecErrDiscrepancyNotZero);
				}
			}

			base.OnReconciled(res, rcnDate, acceptPreReconciled, state);
		}

		protected override void EntityReconciled2(GlStatement ent, ReconciledEntityState state)
		{
			if (ent == null)
				throw new ArgumentNullException("ent");

			// The balance impact is applied to every statement before either early return.
			AccBalanceBaseRepo2.DoImpactOnReconcile(ent);

			// Balancing statements are created already Reconciled, so reconciling them needs no
			// state write.
			if (state == ReconciledEntityState.Reconciled && ent.Origin == StatementOriginRec.Balancing)
				return;

			if (ent.RecState == state)
				return;

			ent.RecState = state;
			// The state write runs with functional-right checks switched off only for the scope of
			// this using block.
			using (IocContainer.Get<MiroLin.Tech.BL.Security.IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
			{
				Ent2Repository.Update(ent);
			}
		}

		protected override bool IsOppositeDirection(Account2Rec acc)
		{
			return RcnInfoHelper.IsOppositeDirectionByAccount(acc);
		}

		/// <summary>
		/// Signed ledger sum: debits count negative, credits positive, and balancing statements are
		/// excluded. For example, a credit of 100, a debit of 30 and a balancing of 70 sum to 70.
		/// </summary>
		protected override decimal SumEnts2(IEnumerable<GlStatement> entities2, DiscrepancyLimit dlim)
		{
			return
				entities2
				.Where(st => st.Origin != StatementOriginRec.Balancing)
				.Sum(st => (st.IsDebit ? -1 : 1) * st.Amount);
		}


		public override decimal CalculateDiscrepancy(IReadOnlyCollection<BnkStatement> ent1List, IReadOnlyCollection<GlStatement> ent2List, out bool isDebit, out decimal ent1Sum, out decimal ent2Sum, ref Account2Rec acc2rec)
		{
			// The incoming ref value is ignored. The account comes from the first bank statement,
			// or else from the first ledger statement, and it is null when both lists are empty.
			acc2rec = ent1List.FirstOrDefault()?.Account;
			acc2rec = acc2rec ?? ent2List.FirstOrDefault()?.Account.Account;
			return base.CalculateDiscrepancy(ent1List, ent2List, out isDebit, out ent1Sum, out ent2Sum, ref acc2rec);
		}

		protected override void OnCanceled(RcnBnkGlResult res, DateTime? rcnDate, bool acceptPreReconciled, ReconciledEntityState state)
		{
			if (res == null)
				throw new ArgumentNullException("res");

			// A null rcnDate keeps the existing reconciliation date.
			res.ReconciliationDate = rcnDate ?? res.ReconciliationDate;
			base.OnCanceled(res, rcnDate, acceptPreReconciled, state);
		}

		protected override void OnPreCanceled(RcnBnkGlResult res, DateTime rcnDate)
		{
			if (res == null)
				throw new ArgumentNullException("res");

			res.ReconciliationDate = rcnDate;
			base.OnPreCanceled(res, rcnDate);
		}

		protected override bool CheckStatementsValidForCancellation(IReadOnlyCollection<BnkStatement> ent1List,
			IReadOnlyCollection<GlStatement> ent2List, out string message)
		{
			if (ent1List == null)
				throw new ArgumentNullException("ent1List");
			if (ent2List == null)
				throw new ArgumentNullException("ent2List");

			// The base result is kept, but the right checks below throw whatever it returned. Bank
			// rights are checked first, and an empty list skips its check.
			bool result = base.CheckStatementsValidForCancellation(ent1List, ent2List, out message);

			// Additional right validation
			if (ent1List.Count != 0 &&
				!IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted<RcnBnkGlResultRights>(typeof(CancelBankRight), ent1List).Granted)
				throw new NoFunctionalRightException(SR.NoFuncRightsForCancelBankEntries);
			else if (ent2List.Count != 0 &&
				!IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted<RcnBnkGlResultRights>(typeof(CancelGLRight), ent2List).Granted)
				throw new NoFunctionalRightException(SR.NoFuncRightsForCancelGLEntries);
			return result;
		}


		/// <summary>
		/// Filters are tried in priority order: accounts, then branch with company, company,
		/// branch, bank, and finally none.
		/// </summary>
		public override IList<DateTime> GetReconciliationDates(IEnumerable<long> accounts, int? companyId, int? branchId, int? bankId, int take)
		{
			List<DateTime> dl = new List<DateTime>();
			if (accounts != null)
			{
				foreach (var account in accounts)
				{
					// Each account contributes up to take dates, so the combined list can hold
					// take times the account count before the final merge.
					dl.AddRange((from r in Queryable
								 where account == r.Account.Id
								 orderby r.ReconciliationDate descending
								 select r.ReconciliationDate
								).Distinct()
								  .Take(take).ToList());
				}
			}
			else
				if (branchId != null && companyId != null)
			{
				dl = (from r in Queryable
					  where branchId == r.Account.Master.Branch.Id && companyId.Value == r.Account.Master.AccOwner.Id
					  orderby r.ReconciliationDate descending
					  select r.ReconciliationDate
								 ).Distinct().Take(take).ToList();
			}
			else
				if (companyId != null)
			{
				dl = (from r in Queryable
					  where companyId.Value == r.Account.Master.AccOwner.Id
					  orderby r.ReconciliationDate descending
					  select r.ReconciliationDate
								 ).Distinct().Take(take).ToList();
			}
			else
				if (branchId != null)
			{
				dl = (from r in Queryable
					  where branchId == r.Account.Master.Branch.Id
					  orderby r.ReconciliationDate descending
					  select r.ReconciliationDate
							 ).Distinct().Take(take).ToList();
			}
			else
				if (bankId != null)
			{
				dl = (from r in Queryable
					  where bankId == r.Account.Master.Branch.Bank.Id
					  orderby r.ReconciliationDate descending
					  select r.ReconciliationDate
								 ).Distinct().Take(take).ToList();
			}
			else
			{
				dl = (from r in Queryable
					  orderby r.ReconciliationDate descending
					  select r.ReconciliationDate
					  ).Distinct().Take(take).ToList();
			}

			// Merges the per-account lists into distinct dates, newest first. For example, with
			// take 2, account A giving {5,4} and account B giving {4,2} yields 5, 4, 2.
			return (from el in dl
					orderby el descending
					select el).Distinct().ToList();
		}

		/// <summary>
		/// The same right type that CheckStatementsValidForCancellation checks for bank entries.
		/// </summary>
		protected override Type GetCancel1RightTp()
		{
			return typeof(CancelBankRight);
		}

		protected override Type GetCancel2RightTp()
		{
			return typeof(CancelGLRight);
		}
	}
}
