/*
 * Abstract generic base for short-term transactions that holds their fee, penalty, tax, schedule
 * and global-schedule collections. Each collection keeps two backing fields, a raw set and an
 * evented wrapper, and both are passed by ref to EventedCollectionExtensions helpers. Getters hand
 * them to a Configure* method that returns the exposed set, and setters hand the incoming set to
 * SetContainer. The helper chosen sets how children link back: master-detail for fees, penalties
 * and taxes, explicit callbacks for the schedule, and a many-to-many link for the global schedule.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using Newtonsoft.Json;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Schedule.Term;
using System.Linq.Expressions;
using NHibernate.Mapping;
using MiroLin.Tech.BL.UDF;
using RALRENEX.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Data.Transaction;

namespace RALRENEX.BL.Data.Transactions.ShortTerm
{
    /// <summary>
    /// The self-referencing constraint on TTrn lets the collection helpers be typed by the concrete
    /// transaction, and `this as TTrn` is null only if the runtime type is not TTrn.
    /// </summary>
    [NotEntity]
    public abstract class ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>
        : BaseTermTransaction<TTrn, ShortTermTransactionSetup>, IShortTermTransaction,
            ITrnWithTaxes<TTrn, TTax>, ITrnWithFlatFees<TTrn, TFee>, ITrnWithPenalties<TTrn, TPenalty>,
            ITrnWithSchedule<TSchedule>, ITrnWithGlobalSchedule<TSchedule>
            where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>
            where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
            where TTax : TaxBase<TTrn>
            where TFee : FlatFeeBase<TTrn>
            where TPenalty : PenaltyBase<TTrn>
    {
        #region Fees
        /// <summary>
        /// Raw set the Fees helpers read and write by ref; _wrapedFees is the evented view built
        /// over it.
        /// </summary>
        private ISet<TFee> _fees;
        private EventedSetWrapper<TFee> _wrapedFees;

        /// <summary>
        /// Members are virtual so NHibernate can proxy and lazy-load them.
        /// </summary>
        public virtual ISet<TFee> Fees { get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TFee, long, TTrn>(ref _fees, ref _wrapedFees, this as TTrn); } set { EventedCollectionExtensions.SetContainer(ref _fees, ref _wrapedFees, value, this); } }
        #endregion

        #region Penalties
        private ISet<TPenalty> _penalties;
        private EventedSetWrapper<TPenalty> _wrapedPenalties;

        public virtual ISet<TPenalty> Penalties { get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TPenalty, long, TTrn>(ref _penalties, ref _wrapedPenalties, this as TTrn); } set { EventedCollectionExtensions.SetContainer(ref _penalties, ref _wrapedPenalties, value, this); } }
        #endregion

        #region Taxes
        private ISet<TTax> _taxes;
        private EventedSetWrapper<TTax> _wrapedTaxes;

        public virtual ISet<TTax> Taxes { get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TTax, long, TTrn>(ref _taxes, ref _wrapedTaxes, this as TTrn); } set { EventedCollectionExtensions.SetContainer(ref _taxes, ref _wrapedTaxes, value, this); } }
        #endregion

        #region Schedule

        private ISet<TSchedule> _schedule;
        private EventedSetWrapper<TSchedule> _wrapedSchedule;

        /// <summary>
        /// Schedule items hold a single Transaction reference rather than a collection.
        /// </summary>
        public virtual ISet<TSchedule> Schedule
        {
            get
            {
                var trn = this as TTrn;
                // One callback points the item's Transaction at this transaction and the other
                // sets it to null, so an item's back-reference depends on which of the two the
                // helper runs.
                return EventedCollectionExtensions.ConfigureRelation<TSchedule, TTrn>(
                    ref _schedule,
                    ref _wrapedSchedule,
                    (x, _) => x.Transaction = trn,
                    (x, _) => x.Transaction = null);
            }
            set
            {
                EventedCollectionExtensions.SetContainer(ref _schedule, ref _wrapedSchedule, value, this);
            }
        }

        /// <summary>
        /// The same schedule type is reused here, and each item lists its transactions in a
        /// Transactions collection.
        /// </summary>
        private ISet<TSchedule> _globalSchedule;
        private EventedSetWrapper<TSchedule> _wrapedGlobalSchedule;

        /// <summary>
        /// ConfigureRelationForPureMN gets the owning transaction and the selector x =&gt;
        /// x.Transactions, so this side is linked through the item's own transaction collection,
        /// unlike Schedule's single Transaction reference.
        /// </summary>
        public virtual ISet<TSchedule> GlobalSchedule { get { var trn = this as TTrn; return EventedCollectionExtensions.ConfigureRelationForPureMN(ref _globalSchedule, ref _wrapedGlobalSchedule, trn, x => x.Transactions); } set { EventedCollectionExtensions.SetContainer(ref _globalSchedule, ref _wrapedGlobalSchedule, value, this); } }

        public virtual bool RecalculateSchedule { get; set; }
        #endregion
    }
}
