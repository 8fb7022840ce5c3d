/*
 * Defines an abstract long-term transaction setup that owns a set of payments tied to a detail
 * owner, plus its NHibernate mapping, validator and entity-tree comparer. The mapping stores the
 * payments in their own table, the validator adds no rules beyond its base, and the comparer
 * extends the base miscellaneous group with the payment set.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityTree;

namespace RALRENEX.BL.Data.Transactions.Term {
	[DisplayResource(typeof(SR))]
	public abstract class LongTermTransactionSetup<TDetailOwner, TPayment> : TermTransactionSetup
	where TDetailOwner : class
	where TPayment : TermTrnPayment<TDetailOwner> {
        #region Properties

        protected internal virtual TDetailOwner Container { get; set; }

		private ISet<TPayment> _payments;
		private EventedSetWrapper<TPayment> _wrapedPayments;
		/// <summary>
		/// Both accessors pass the raw set and its wrapper by reference together with the current
		/// Container, so the extension helpers decide what is stored and returned.
		/// </summary>
		public virtual ISet<TPayment> Payments {
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TPayment, long, TDetailOwner>(ref _payments, ref _wrapedPayments, Container); }
			set { EventedCollectionExtensions.SetContainer<TPayment, TDetailOwner>(ref _payments, ref _wrapedPayments, value, Container); }
		}

		#endregion


		protected LongTermTransactionSetup() {
		}
	}

	public class LongTermTransactionSetupNHibMap<T, TDetailOwner, TPayment> : TermTransactionSetupNHibMap<T>
	where T : LongTermTransactionSetup<TDetailOwner, TPayment> where TDetailOwner : class where TPayment : TermTrnPayment<TDetailOwner> {
		public LongTermTransactionSetupNHibMap(string baseTableName) {
			// The payment table name is the base name plus "PMT", e.g. "LTS" gives "LTSPMT"; a
			// null base name yields just "PMT".
			this.TableName(x => x.Payments, baseTableName + "PMT");
		}
	}

	public class LongTermTransactionSetupValidator<T, TDetailOwner, TPayment>
    : TermTransactionSetupSetupValidator<T>
    where T : LongTermTransactionSetup<TDetailOwner, TPayment>
    where TDetailOwner : class
    where TPayment : TermTrnPayment<TDetailOwner> {
		public LongTermTransactionSetupValidator() {
        }
	}

	public abstract class LongTermTransactionSetupTreeComparer<TEnt, TDetailOwner, TPayment> : TermTransactionSetupTreeComparer<TEnt>
	where TEnt : LongTermTransactionSetup<TDetailOwner, TPayment>
	where TDetailOwner : class
	where TPayment : TermTrnPayment<TDetailOwner> {
		protected override void AddPropsToMiskGrp(EntityTreeSortGroup<TEnt> miskGrp) {
			if (miskGrp == null) throw new ArgumentNullException("miskGrp");

			base.AddPropsToMiskGrp(miskGrp);

			// Payments is added after the properties the base method placed in the group.
			miskGrp.AddProperty(e => e.Payments);
		}

	}
}
