/*
 * Defines a generic abstract base for term transactions that holds lazily created amortizations
 * and setup, plus sets of fees, penalties, taxes, a schedule and a shared global schedule,
 * together with their NHibernate by-code mapping. Each collection getter passes its backing set
 * and a paired wrapper field to EventedCollectionExtensions, which configures the set's relation
 * to this transaction. The mapping class takes a base table name, derives the child table names
 * from it and marks every collection inverse.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.Transaction;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.Localization;
using RALRENEX.BL.Schedule;

namespace RALRENEX.BL.Data.Transactions.Term;

/// <summary>
/// TTrn is constrained to this class itself, so the many (TTrn)this casts succeed when a subclass
/// passes its own type as TTrn.
/// </summary>
[NotEntity]
public abstract class TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment> :
    BaseTermTransaction<TTrn, TSetup>, ITermTransaction<TTrn, TSetup, TPayment>, ITrnWithTaxes<TTrn, TTax>,
    ITrnWithFlatFees<TTrn, TFee>, ITrnWithPenalties<TTrn, TPenalty>, ITrnWithSchedule<TSchedule>,
    ITrnWithGlobalSchedule<TSchedule>
    where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
    where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
    where TTax : TaxBase<TTrn>
    where TFee : FlatFeeBase<TTrn>
    where TPenalty : PenaltyBase<TTrn>
    where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
    where TPayment : TermTrnPayment<TTrn>
{
    private TermTrnAmortizations _amortizations;
    private TSetup _setup;
    private ISet<TFee> _fees;
    /// <summary>
    /// Each _wraped field is filled by the EventedCollectionExtensions call in the matching
    /// property, next to the raw set it wraps.
    /// </summary>
    private EventedSetWrapper<TFee> _wrapedFees;
    private ISet<TPenalty> _penalties;
    private EventedSetWrapper<TPenalty> _wrapedPenalties;
    private ISet<TTax> _taxes;
    private EventedSetWrapper<TTax> _wrapedTaxes;
    private ISet<TSchedule> _schedule;
    private EventedSetWrapper<TSchedule> _wrapedSchedule;
    private ISet<TSchedule> _globalSchedule;
    private EventedSetWrapper<TSchedule> _wrapedGlobalSchedule;

    protected TermTransaction()
    {
        // Base constructors run before derived constructor bodies, so a subclass can still replace
        // this default end date of one year after the current UTC time.
        Properties.EndDate = DateTimeHelper.UtcNow.AddYears(1);
    }

    public virtual TermTrnAmortizations Amortizations
    {
        // Created on first read, so the getter never returns null; assigning null just makes the
        // next read create a fresh instance.
        get => _amortizations ?? (_amortizations = new TermTrnAmortizations());
        set => _amortizations = value;
    }

    public override TSetup Setup
    {
        // A setup created here already has Container set, and the setter below rebinds any
        // assigned setup to this transaction.
        get => _setup ?? (_setup = new TSetup
        {
            Container = (TTrn)this
        });
        set
        {
            _setup = value;
            if (_setup != null)
                _setup.Container = (TTrn)this;
        }
    }

    #region Flat Fees

    public virtual ISet<TFee> Fees
    {
        // Fees, penalties and taxes share the master-detail configuration keyed by long, with this
        // transaction as the master.
        get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<TFee, long, TTrn>(ref _fees,
            ref _wrapedFees, (TTrn)this);
        set => EventedCollectionExtensions.SetContainer(ref _fees, ref _wrapedFees, value, this);
    }

    #endregion

    #region Penalties

    public virtual ISet<TPenalty> Penalties
    {
        get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<TPenalty, long, TTrn>(ref _penalties,
            ref _wrapedPenalties, (TTrn)this);
        set => EventedCollectionExtensions.SetContainer(ref _penalties, ref _wrapedPenalties, value, this);
    }

    #endregion

    #region Taxes

    public virtual ISet<TTax> Taxes
    {
        get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<TTax, long, TTrn>(ref _taxes,
            ref _wrapedTaxes, (TTrn)this);
        set => EventedCollectionExtensions.SetContainer(ref _taxes, ref _wrapedTaxes, value, this);
    }

    #endregion

    #region Schedule

    public virtual ISet<TSchedule> Schedule
    {
        get
        {
            // The schedule uses explicit callbacks instead of the master-detail helper: the first
            // sets an item's Transaction to this transaction and the second clears it; their
            // second argument is ignored.
            return EventedCollectionExtensions.ConfigureRelation<TSchedule, TTrn>(ref _schedule, ref _wrapedSchedule,
                (x, _) =>
                {
                    x.Transaction = (TTrn)this;
                },
                (x, _) =>
                {
                    x.Transaction = default;
                });
        }
        set => EventedCollectionExtensions.SetContainer(ref _schedule, ref _wrapedSchedule, value, this);
    }

    public virtual ISet<TSchedule> GlobalSchedule
    {
        // The global schedule is many-to-many, and each item's Transactions collection is passed
        // as the other side of the link.
        get => EventedCollectionExtensions.ConfigureRelationForPureMN(ref _globalSchedule, ref _wrapedGlobalSchedule,
            (TTrn)this, x => x.Transactions);
        set => EventedCollectionExtensions.SetContainer(ref _globalSchedule, ref _wrapedGlobalSchedule, value, this);
    }

    /// <summary>
    /// Kept in memory only; the mapping excludes it with NotMapped, so its value is never
    /// persisted.
    /// </summary>
    public virtual bool RecalculateSchedule { get; set; }

    #endregion
}

public abstract class
    TermTransactionNHibMap<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment> : BaseTermTransactionNhibMap<
        TTrn, TSetup>
    where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
    where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
    where TTax : TaxBase<TTrn>
    where TFee : FlatFeeBase<TTrn>
    where TPenalty : PenaltyBase<TTrn>
    where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
    where TPayment : TermTrnPayment<TTrn>
{
    protected TermTransactionNHibMap(string tableName) : base(tableName)
    {
        this.BasePropName(x => x.Amortizations, "AMR");
        // Schedule rows are in the schedule's own table and point back by TRANSACTION_ID; the
        // link table below derives from the base name, for example "DEP" gives "DEP2GSCHDL".
        Set(x => x.Schedule,
            prop =>
            {
                prop.Inverse(true);
                // DeleteOrphans makes NHibernate delete a schedule row once it is removed from the
                // set and the session flushes.
                prop.Cascade(Cascade.All | Cascade.DeleteOrphans);
                prop.Key(k => k.Column("TRANSACTION_ID"));
            }, rel => rel.OneToMany());
        this.NotMapped(x => x.RecalculateSchedule);
        this.TableName(x => x.GlobalSchedule, tableName + "2GSCHDL");
        Set(x => x.GlobalSchedule,
            colmap =>
            {
                colmap.Inverse(true);
                // Saves and updates cascade to shared schedules, but deleting a transaction does
                // not delete them, since Remove is excluded.
                colmap.Cascade(Cascade.All.Exclude(Cascade.Remove));
            },
            map => map.ManyToMany());
        // Same naming rule as the link table: a base name of "DEP" gives "DEP_TX" here, "DEP_FS"
        // for fees and "DEP_PNLTY" for penalties.
        this.TableName(x => x.Taxes, tableName + "_TX");
        Set(x => x.Taxes,
            prop =>
            {
                // With Inverse set, the tax side writes the link, and removed taxes are deleted as
                // orphans, as with fees and penalties below.
                prop.Inverse(true);
                prop.Cascade(Cascade.All | Cascade.DeleteOrphans);
            });
        this.TableName(x => x.Fees, tableName + "_FS");
        Set(x => x.Fees,
            prop =>
            {
                prop.Inverse(true);
                prop.Cascade(Cascade.All | Cascade.DeleteOrphans);
            });
        this.TableName(x => x.Penalties, tableName + "_PNLTY");
        Set(x => x.Penalties,
            prop =>
            {
                prop.Inverse(true);
                prop.Cascade(Cascade.All | Cascade.DeleteOrphans);
            });
    }
}
