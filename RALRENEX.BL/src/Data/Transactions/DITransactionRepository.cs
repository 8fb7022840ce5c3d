/*
 * A generic repository base for transactions that carry a payment schedule, a global schedule
 * shared across renegotiated versions, taxes, flat fees and penalties. Saving recalculates the
 * schedule when it is empty or flagged, rebuilds the global schedule from the previous version up
 * to the point where the new version takes over, then saves and assigns the renegotiation group.
 * Deleting reverts those global schedule links inside one session transaction and resyncs the
 * previous version's cash flows. Cloning a non-initial transaction outside a renegotiation context
 * clones and saves the whole version chain, oldest first, while the copy filters keep
 * schedule-to-transaction links out of clones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using NHibernate;
using NHibernate.Mapping;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.BL.XEye;
using RALRENEX.BL.Schedule;
using NHibernateUtil = NHibernate.NHibernateUtil;
using Property = NHibernate.Mapping.Property;

namespace RALRENEX.BL.Data.Transactions
{
	/// <summary>
	/// Subclasses supply account cleanup and the branch used for the rolling-date calendar;
	/// everything else about versions and global schedules is handled here.
	/// </summary>
	public abstract class DITransactionRepository<TTrn, TSchedule, TSetup, TTax, TFee, TPenalty> : DITransactionBaseRepository<TTrn, TSchedule>
		where TTrn : BaseTransactionDI, ITrnWithSetup<TSetup>, ITrnWithTaxes<TTrn, TTax>, ITrnWithFlatFees<TTrn, TFee>,
			ITrnWithPenalties<TTrn, TPenalty>, ITrnWithSchedule<TSchedule>, ITrnWithGlobalSchedule<TSchedule>, ITrnWithPrevVersion<TTrn>, IEntity<long>, new()
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
		where TSetup : TransactionSetup, new()
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
	{
		/// <summary>
		/// Called during save after the schedule and global schedule are rebuilt, just before the
		/// base save.
		/// </summary>
		protected abstract void ClearUnusedAccounts(TTrn entity);

		/// <summary>
		/// The result may be null; it is passed straight to the branch calendar lookup used to
		/// apply the deferment.
		/// </summary>
		protected abstract int? GetCalendarBranchId(TTrn entity);

		protected DITransactionRepository(Lazy<IInterestRateRepository> interestRateRepo,
			Lazy<IDITransactionBaseBL<TTrn, TSchedule>> dITrnBL)
			: base(interestRateRepo, dITrnBL)
		{
		}

		protected override TTrn SaveOrUpdateImpl(TTrn entity)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			// If a later version already points at this entity, it is saved as it stands with
			// cash-flow sync off, so its schedule and global schedule are not rebuilt underneath
			// its successor.
			if (GetNextVersion(entity) != null)
			{
				entity.SyncCashFlows = false;
				return base.SaveOrUpdateImpl(entity);
			}

			//renegotiated trn must be sync if data change is applied. Because of renegotiations it cannot decide itself wether to sync in save method of repo.
			if (entity.Schedule.Count == 0 || entity.RecalculateSchedule)
				RecalculateSchedule(entity, false);

			// Must run after any schedule recalculation, because the new version's own schedule
			// rows are copied into the global schedule.
			RecalculateGlobalScheduleOnUpdate(entity);

			DITrnBL.CalcNumberOfPayments(entity);

			if (entity.Schedule.Any(s => IsEntityDirty(s)))
				entity.IsDetailsDirty = true;

			ClearUnusedAccounts(entity);

			// The status date is set only when it was never set, so re-saving keeps the original
			// value.
			if (entity.GeneralInfo.StatusDate == default(DateTime))
				entity.GeneralInfo.StatusDate = DateTime.UtcNow;

			var res = base.SaveOrUpdateImpl(entity);
			
			// Every version in a chain takes the group of its previous version, so the whole chain
			// shares the TrnNumber of its first version.
			res.RenegotiationGroup = res.PrevVersion != null ? res.PrevVersion.RenegotiationGroup : res.GeneralInfo.TrnNumber;
			
			return res;
		}

		protected override void DoDelete(TTrn entity)
		{
			// Global schedule reversal, the delete and the resync of the previous version run in
			// one transaction, so a failure in any step leaves none of them applied.
			Ses.DoInTransaction(_ =>
			{
				// Runs before the base delete, while the entity's global schedule links can still
				// be read and removed.
				DITransactionRepository<TTrn, TSchedule, TSetup, TTax, TFee, TPenalty>.RecalculateGlobalScheduleOnDelete(entity);
				base.DoDelete(entity);

				//renegotiation trn must be sync with current prev version cashflows
				if (entity.PrevVersion != null)
					DITrnBL.SyncCashFlowsByGlobalSchedule(entity.PrevVersion);
			});
		}


		/// <summary>
		/// Links the rows that apply to this version into its global schedule, splitting initial,
		/// change-participants and renegotiation cases.
		/// </summary>
		protected void RecalculateGlobalScheduleOnUpdate(TTrn entity)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			var scheduleRepo = IocContainer.Get<IRepository<TSchedule, long>>();

			if (entity.IsInitialTransaction())
			{
				// Rows with no owning Transaction are the extra rows created during renegotiation;
				// an initial transaction drops them and keeps only its own schedule.
				var toDelete = entity.GlobalSchedule.Where(x => x.Transaction == null).ToList();

				foreach (var item in toDelete)
					item.Transactions.Clear();
				scheduleRepo.Delete(toDelete);

				foreach (var item in entity.Schedule)
					entity.GlobalSchedule.Add(item);

				return;
			}

			if (entity.IsChangeParticipants())
			{
				RecalcGlobalScheduleOnUpdateChangeParticipants(entity);
				return;
			}

			var branchCalendar = IocContainer.Get<IBranchCalendarRepository>().GetMappedCalendarForRollingDate(GetCalendarBranchId(entity), null);
			// The cut-over date is the start date moved by the setup deferment on the branch
			// calendar; previous-version rows up to it stay, later ones are replaced.
			var maturityApplicationDate = TrnCalculationHelper.ApplyDeferment(branchCalendar, entity.Properties.StartDate, entity.Setup.Deferment);

			var prevVersion = entity.PrevVersion;

			// SingleOrDefault throws if the previous version holds more than one unowned row after
			// its start date.
			var prolongated = prevVersion.GlobalSchedule.SingleOrDefault(x => x.MaturityDate > prevVersion.Properties.StartDate && x.Transaction == null);
			if (prolongated != null)
			{
				prolongated.Transactions.Clear();
				scheduleRepo.Delete(prolongated);
			}

			// Previous global rows after the cut-over are detached from all transactions, so
			// neither version links them any longer.
			foreach (var item in prevVersion.GlobalSchedule.Where(x => x.MaturityDate > maturityApplicationDate).ToList())
				item.Transactions.Clear();

			// The previous version's own rows up to the cut-over are restored in its global
			// schedule.
			foreach (var item in prevVersion.Schedule.Where(x => x.MaturityDate <= maturityApplicationDate))
				prevVersion.GlobalSchedule.Add(item);

			var current = prevVersion.Schedule.Where(x => x.MaturityDate == maturityApplicationDate).ToList();

			//the latest of the existing cashflow schedule is being renegotiated
			//overriding the trn amount will not cause recalculation on existing cashflows
			if (current.Count > 1)
			{
				current = current.Where(x => x.IsEarlyRedemption).ToList();
			}

			var latestMaturedSchedule = current.FirstOrDefault();
			if (latestMaturedSchedule != null)
			{
				var maturedSchedule = DITrnBL.DoesScheduleNeedModification(latestMaturedSchedule, entity.RenegotiationType, out var oldIntZero, out var oldAmortZero);
				if (maturedSchedule)
				{
					oldIntZero = oldIntZero || latestMaturedSchedule.Interest == decimal.Zero;
					oldAmortZero = oldAmortZero || latestMaturedSchedule.Amortization == decimal.Zero;

					// A replacement row is made only when exactly one of interest and amortization
					// is treated as zero; with both or neither zero the row is only detached.
					if (oldIntZero ^ oldAmortZero)
					{
						// The clone has no owning Transaction and no cash flows; that marks it as
						// a renegotiation row for later save and delete handling.
						var renegotiatedSchedule = scheduleRepo.Clone(latestMaturedSchedule);
						renegotiatedSchedule.Transaction = null;
						renegotiatedSchedule.CashFlows.Clear();


						if (oldIntZero)
						{
							renegotiatedSchedule.Interest = decimal.Zero;
						}

						if (oldAmortZero)
						{
							renegotiatedSchedule.Amortization = decimal.Zero;
						}

						// Fees come from the previous version's entries with Tax false and Taxes
						// from those with Tax true, both recalculated for the reduced amounts.
						renegotiatedSchedule.Fees = DITransactionRepositoryHlp.CalcTermTransactionTaxes(prevVersion.Properties.TrnAmount, renegotiatedSchedule.Principal,
								renegotiatedSchedule.Interest, renegotiatedSchedule.Amortization,
								prevVersion.Taxes.Where(x => x.Tax == false).ToList(),
								renegotiatedSchedule.Ccy.DecimalsNumber, renegotiatedSchedule.IsInterest, renegotiatedSchedule.Amortization != decimal.Zero);

						renegotiatedSchedule.Taxes = DITransactionRepositoryHlp.CalcTermTransactionTaxes(prevVersion.Properties.TrnAmount, renegotiatedSchedule.Principal,
							renegotiatedSchedule.Interest, renegotiatedSchedule.Amortization,
							prevVersion.Taxes.Where(x => x.Tax).ToList(),
							renegotiatedSchedule.Ccy.DecimalsNumber, renegotiatedSchedule.IsInterest, renegotiatedSchedule.Amortization != decimal.Zero);

						// For example amortization 100, interest 0, fees 2 and taxes 1 give 103
						// when financing and 97 otherwise.
						renegotiatedSchedule.MaturityAmount = renegotiatedSchedule.Amortization + renegotiatedSchedule.Interest;
						if (DITrnBL.IsFinancing())
						{
							renegotiatedSchedule.MaturityAmount += (renegotiatedSchedule.Fees + renegotiatedSchedule.Taxes);
						}
						else
						{
							renegotiatedSchedule.MaturityAmount -= (renegotiatedSchedule.Fees + renegotiatedSchedule.Taxes);
						}

						prevVersion.GlobalSchedule.Add(renegotiatedSchedule);
					}

					latestMaturedSchedule.Transactions.Clear();
				}
			}

			// The clone matures on the cut-over date, so it is included here with the other
			// previous-version rows up to that date.
			foreach (var item in prevVersion.GlobalSchedule.Where(x => x.MaturityDate <= maturityApplicationDate))
				entity.GlobalSchedule.Add(item);

			foreach (var item in entity.Schedule)
				entity.GlobalSchedule.Add(item);
		}

		/// <summary>
		/// The cut-over is the earliest maturity in the new schedule; Min throws if that schedule
		/// is empty, and rows on that date come from the new version.
		/// </summary>
		static void RecalcGlobalScheduleOnUpdateChangeParticipants(TTrn entity)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			var prevVersion = entity.PrevVersion;

			DateTime firstChangePartPayment = entity.Schedule.Min(x => x.MaturityDate);
			foreach (var item in prevVersion.GlobalSchedule.Where(x => x.MaturityDate >= firstChangePartPayment).ToList())
				item.Transactions.Clear();

			foreach (var item in prevVersion.Schedule.Where(x => x.MaturityDate < firstChangePartPayment))
				prevVersion.GlobalSchedule.Add(item);

			foreach (var item in prevVersion.GlobalSchedule.Where(x => x.MaturityDate < firstChangePartPayment))
				entity.GlobalSchedule.Add(item);

			foreach (var item in entity.Schedule)
				entity.GlobalSchedule.Add(item);

		}

		/// <summary>
		/// Undoes the update linking: deletes this version's unowned renegotiation rows, unlinks it
		/// from every row, then restores the previous version's own schedule.
		/// </summary>
		static void RecalculateGlobalScheduleOnDelete(TTrn entity)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			var scheduleRepo = IocContainer.Get<IRepository<TSchedule, long>>();

			// Only unowned rows after the start date that are linked to this transaction alone are
			// deleted; rows still used by another version stay.
			var toRevert = entity.GlobalSchedule.Where(x => x.MaturityDate > entity.Properties.StartDate && x.Transactions.Count == 1 && x.Transaction == null).ToList();
			foreach (var item in toRevert)
				item.Transactions.Clear();
			scheduleRepo.Delete(toRevert);

			foreach (var item in entity.GlobalSchedule.ToList())
				item.Transactions.Remove(entity);

			if (entity.PrevVersion == null)
				return;

			var prevVersion = entity.PrevVersion;

			// Same single-row lookup as in the update path, removing the prolongation row left in
			// the previous version.
			var prolongated = prevVersion.GlobalSchedule.SingleOrDefault(x => x.MaturityDate > prevVersion.Properties.StartDate && x.Transaction == null);
			if (prolongated != null)
			{
				prolongated.Transactions.Clear();
				scheduleRepo.Delete(prolongated);
			}

			foreach (var item in prevVersion.Schedule)
				prevVersion.GlobalSchedule.Add(item);
		}

		/// <summary>
		/// An unsaved entity (Id 0) cannot be referenced yet, so it never has a successor.
		/// </summary>
		public override TTrn GetNextVersion(TTrn entity)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			if (entity.Id != 0)
				return Queryable.FirstOrDefault(x => x.PrevVersion == entity);

			return null;
		}

		protected override IEnumerable<CashFlow> GetOtherCashFlows(TTrn entity, DateTime? maturityFrom, DateTime? maturityTo)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			var fees = entity.Fees.Select(x => x.CashFlow);
			var penalties = entity.Penalties.Select(x => x.CashFlow);

			// Both bounds are inclusive and a missing bound leaves that side open.
			return fees.Union(penalties).Where(x => (!maturityFrom.HasValue || maturityFrom <= x.ValueDate) && (!maturityTo.HasValue || maturityTo >= x.ValueDate));
		}

		/// <summary>
		/// Transactions and GlobalSchedule are never copied; schedule CashFlows are also skipped
		/// while a modification or ED context is active.
		/// </summary>
		protected override bool IsPropertyCopyable(Property property)
		{
			if (property == null)
				throw new ArgumentNullException(nameof(property));

			var iAmDoingModificationOfContract = OperationCtx.IsContextActive(EntityWithXEyeModificationContext.Modification)
			                                     || OperationCtx.IsContextActive(EntityWithXEyeModificationContext.ED);

			if (property.Name != nameof(PaymentScheduleBase<TSchedule, TTrn>.Transactions) &&
			    property.Name != nameof(ITrnWithGlobalSchedule<TSchedule>.GlobalSchedule) &&
			    !(iAmDoingModificationOfContract && property.Name == nameof(PaymentScheduleBase.CashFlows) && property.PersistentClass.MappedClass == typeof(PaymentScheduleBase)))
				return base.IsPropertyCopyable(property);
			return false;
		}

		/// <summary>
		/// During a modification or ED context the Schedule and CashFlows relations are always
		/// cloned; otherwise Files is never cloned.
		/// </summary>
		protected override bool IsRelationClonable(EntityMapMetaDataRel rel)
		{
			if (rel == null)
				throw new ArgumentNullException(nameof(rel));

			var iAmDoingModificationOfContract = OperationCtx.IsContextActive(EntityWithXEyeModificationContext.Modification)
			                                     || OperationCtx.IsContextActive(EntityWithXEyeModificationContext.ED);

			//most attention should be put on next if statements, treat them similarly as is done in CloneAndSaveRenegotiations
			if (iAmDoingModificationOfContract)
			{
				return rel.PropertyName == nameof(ITrnWithSchedule<TSchedule>.Schedule) || rel.PropertyName == nameof(PaymentScheduleBase.CashFlows) || base.IsRelationClonable(rel);
			}

			if (rel.PropertyName == nameof(MovableLeasing.Files))
			{
				return false;
			}
			return base.IsRelationClonable(rel);
		}

		protected override TTrn CloneImpl(TTrn entity)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			// A renegotiated version cloned outside a renegotiation context brings its whole chain
			// with it, saved in one transaction.
			if (!entity.IsInitialTransaction() && !IocContainer.Get<IOprnContext>().IsContextActive(TransactionCreationContext.Renegotiation))
			{
				TTrn clonedTrn = null;
				Ses.DoInTransaction(() =>
				{
					clonedTrn = CloneAndSaveRenegotiations(entity);
				});
				return clonedTrn;
			}

			var cloned = base.CloneImpl(entity);

			// Clones of initial transactions, or made inside a renegotiation context, restart as
			// open with a new status date and no renegotiation date.
			cloned.GeneralInfo.StatusDate = DateTime.UtcNow;
			cloned.GeneralInfo.Status = DITransactionStatus.Open;
			cloned.RenegotiationDate = null;

			return cloned;
		}

		/// <summary>
		/// Recursion clones the oldest version first, and each clone gets the start date of its
		/// successor as renegotiation date; for chain A, B, C, A' is dated B's start with no
		/// previous, B' is dated C's start after A', and C' follows B' with none.
		/// </summary>
		TTrn CloneAndSaveRenegotiations(TTrn entity, DateTime? renegotiationDate = null)
		{
			var lastRenegotiation = default(TTrn);

			if (entity.PrevVersion != null)	//recursively go to the oldest one
			{
				lastRenegotiation = CloneAndSaveRenegotiations(entity.PrevVersion, entity.Properties.StartDate);
			}

			var cloned = base.CloneImpl(entity);

			cloned.GeneralInfo.StatusDate = DateTime.UtcNow;
			cloned.GeneralInfo.Status = DITransactionStatus.Open;

			cloned.PrevVersion = lastRenegotiation;
			cloned.RenegotiationDate = renegotiationDate;

			// call Update instead of SaveOrUpdate because calling SaveOrUpdate will throw an exception when renegotiation already exists
			return base.Update(cloned);
		}

		public override IReadOnlyList<(DateTime, decimal)> GetTransactionOutstandings(object entity)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			var cast = (TTrn)entity;
			// Initial amounts count as positive outstanding changes and amortizations as negative
			// ones, each paired with its maturity date.
			return cast.Schedule.Where(x => x.Initial != decimal.Zero).Select(x => (x.MaturityDate, x.Initial))
				.Union(cast.Schedule.Where(x => x.Amortization != decimal.Zero).Select(x => (x.MaturityDate, -x.Amortization))).ToList();
		}
	}
}
