/*
 * Maps payment schedules to NHibernate and defines generic schedule, validator and repository
 * types on top of that mapping. The base map stores schedules in PMNSCH_B with read-write
 * second-level caching and a many-to-many cash flow set. The generic subclass ties each concrete
 * schedule type to its transaction type and derives TrnType from it. Each concrete schedule gets a
 * joined-subclass map with its own table and a many-to-many transaction set, a validator that
 * requires TrnType, and a secured repository that rejects null before saving.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using RALRENEX.BL.Setup.Transaction;
using Castle.Core.Logging;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup;
using MiroLin.BL.Validation;
using RALRENEX.BL.Data;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using System.Linq.Expressions;

namespace RALRENEX.BL.Schedule
{
	public class PaymentScheduleBaseNhibMap : ClassMapping<PaymentScheduleBase>
	{
        private const string TABLE_NAME = "PMNSCH_B";
		public const string PK_NAME = "SCHDL_ID";

		public PaymentScheduleBaseNhibMap()
		{
			this.TableName(TABLE_NAME);
			this.TablePKColName(PK_NAME);

			this.Property(entity => entity.InterestRate, map =>
			{
                // Six decimal places are kept, so a rate such as 0.035125 is stored without
                // rounding.
                map.Scale(6);
			});

            this.Set(x => x.CashFlows, colmap => 
            {
                // With Inverse false this side owns the link rows, so adding or removing a cash
                // flow here writes to the link table.
                colmap.Inverse(false);
            }, map =>
            {
                map.ManyToMany();
            });
            this.TableName(x => x.CashFlows, "PMNSCH_B2CSFL");
            this.ExcludeFromTreeAlways(t => t.TrnType);

            this.ExcludeFromBackRefTree((BackReferenceTree)(1 | 2 | 4 | 8));
            
            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }


	}

    [NotEntity]
    public class PaymentScheduleBase<TSchedule, TTrn> : PaymentScheduleBase
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TTrn : Entity<long>, ITrnWithGlobalSchedule<TSchedule>
    {
        /// <summary>
        /// The value depends only on typeof(TSchedule), so every instance of one concrete schedule
        /// class reports the same category, which may be null.
        /// </summary>
        public override DITransactionSubCategory? TrnType => DITransactionCategoryHelper.GetByScheduleType(typeof(TSchedule));

        public virtual TTrn Transaction { get; set; }


        /// <summary>
        /// The backing set and its wrapper are passed by ref so the helper calls below can assign
        /// them.
        /// </summary>
        private ISet<TTrn> _transactions;

        private EventedSetWrapper<TTrn> _wrapedTransactions;

        [Newtonsoft.Json.JsonIgnore]
        public virtual ISet<TTrn> Transactions
        {
            get
            {
                // The cast to TSchedule throws if a subclass names a different TSchedule than
                // itself, and the selector names GlobalSchedule on the transaction as the other
                // end of the relation.
                return EventedCollectionExtensions.ConfigureRelationForPureMN(
                    ref _transactions,
                    ref _wrapedTransactions,
                    (TSchedule)this,
                    x => x.GlobalSchedule);
            }
            set
            {
                EventedCollectionExtensions.SetContainer(
                    ref _transactions,
                    ref _wrapedTransactions,
                    value,
                    this);
            }
        }
    }

    public abstract class PaymentScheduleBaseNhibMap<TSchedule, TEntity>:
        JoinedSubclassMapping<TSchedule>
        where TSchedule : PaymentScheduleBase<TSchedule, TEntity>
        where TEntity : CashFlowsGenerator, ITrnWithGlobalSchedule<TSchedule>
    {
        protected PaymentScheduleBaseNhibMap(string tablePrefix)
        {
            // The whole tablePrefix argument is used as the table name.
            this.TableName(tablePrefix);
            // Same key column name as the base table, so each subclass row joins to its base row
            // by schedule id.
            this.TablePKColName("SCHDL_ID");

            //transactions
            this.Set(x => x.Transactions, a => { }, map =>
            {
                map.ManyToMany();
            });
        }
    }

    public abstract class PaymentScheduleBaseValidator<TSchedule, TTrn> : ValidationDefEx<TSchedule>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TTrn : Entity<long>, ITrnWithGlobalSchedule<TSchedule>
    {
        protected PaymentScheduleBaseValidator()
        {
            // A schedule type that GetByScheduleType does not resolve yields a null TrnType and
            // fails this rule.
            this.Define(x => x.TrnType).NotNullable();
        }
    }

    public class PaymentScheduleRepository<TSchedule, TTrn> : RepositorySecured<TSchedule, long>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTrn : Entity<long>, ITrnWithGlobalSchedule<TSchedule>
    {
        protected override TSchedule SaveOrUpdateImpl(TSchedule entity)
        {
            if(entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if(entity.Transaction == null)
            {
                int count = entity.Transactions.Count;
            }
            return base.SaveOrUpdateImpl(entity);
        }
    }
}
