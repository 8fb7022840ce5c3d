/*
 * Defines the balance-impact row shapes, the pending-recalculation watermark with its NHibernate
 * mapping, a setting that locks once any initial balance exists, and the list base class for
 * impact rows. The list base class reads the current filters into a DataForCube, hands that to the
 * subclass's PrepareData, and only then lets the inherited query page the rows. The impact classes
 * come in two shapes: one with an origin dimension and one without. Each shape has an empty
 * data-processing subclass that ties the list base to the matching entity type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Settings;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.BalanceEngine
{
    /// <summary>Which balance flag of a statement (by transaction date, by value date) a change concerns.</summary>
    public enum BalFlagMode : byte
    {
        /// <summary>
        /// Both is 0, the default of the byte enum, so a mode that is never set means both flags.
        /// </summary>
        Both = 0,
        TrnDate = 1,
        ValueDate = 2
    }

    /// <summary>Bank and book balances of an account, each moved by the other side's unreconciled items; Acceptable is false where none can be computed.</summary>
    public class TheoreticalBalanceResult : BalanceResult
    {
        public bool Acceptable { get; set; }
    }

    /// <summary>Movements of one account on one day and status: credits (C), debits (D) and their effect on the balance (Agr).</summary>
    public class BalanceImpactBase<TAcc, TOrigin, TStatusEnum, TBalType> : Entity<long>
        where TAcc : IEntity<long>
        where TOrigin : IOrigin
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {
        public virtual TAcc Acc { get; set; }
        public virtual TOrigin Origin { get; set; }
        public virtual TStatusEnum? Status { get; set; }
        public virtual TBalType BalType { get; set; }
        [Display(Name = nameof(SR.BalanceImpactBase_AmountC), ResourceType = typeof(SR))]
        public virtual decimal AmountC { get; set; }
        [Display(Name = nameof(SR.BalanceImpactBase_AmountD), ResourceType = typeof(SR))]
        public virtual decimal AmountD { get; set; }
        /// <summary>
        /// This caption resource (BalanceImpactBase_AmountCAgr) is shared with the same property of
        /// BalanceImpactBase2.
        /// </summary>
        [Display(Name = nameof(SR.BalanceImpactBase_AmountCAgr), ResourceType = typeof(SR))]
        public virtual decimal AmountAgr { get; set; }
    }

    /// <summary>Same movements without the origin dimension (the "2" tables).</summary>
    public class BalanceImpactBase2<TAcc, TStatusEnum, TBalType> : Entity<long>
        where TAcc : IEntity<long>
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {
        public virtual TAcc Acc { get; set; }
        public virtual TStatusEnum? Status { get; set; }
        public virtual TBalType BalType { get; set; }
        [Display(Name = nameof(SR.BalanceImpactBase_AmountC), ResourceType = typeof(SR))]
        public virtual decimal AmountC { get; set; }
        [Display(Name = nameof(SR.BalanceImpactBase_AmountD), ResourceType = typeof(SR))]
        public virtual decimal AmountD { get; set; }
        [Display(Name = nameof(SR.BalanceImpactBase_AmountCAgr), ResourceType = typeof(SR))]
        public virtual decimal AmountAgr { get; set; }
    }

    /// <summary>A pending recalculation: balances of the account from this date on are out of date.</summary>
    public class BalanceWatermark<TAcc> : Entity<long> where TAcc : IEntity<long>
    {
        public virtual TAcc Acc { get; set; }
        public virtual DateTime Date { get; set; }
    }

    /// <summary>
    /// Maps Acc as a required many-to-one and Date as a plain property; TAcc must be a class so
    /// NHibernate can map the many-to-one.
    /// </summary>
    public class BalanceWatermarkNhibMap<T, TAcc> : ClassMapping<T> where T : BalanceWatermark<TAcc> where TAcc : class, IEntity<long>
    {
        public BalanceWatermarkNhibMap()
        {
            ManyToOne(x => x.Acc, m => m.NotNullable(true));
            Property(x => x.Date);
        }
    }

    /// <summary>
    /// A balance-engine setting that may only be changed while no initial balance exists for either statement type.
    /// </summary>
    public abstract class BalanceSettingBeforeAnyInit<TSt1, TSt2, TId> : BaseSetting<bool>
        where TSt1 : EntityVersioned<TId> where TSt2 : EntityVersioned<TId> where TId : IEquatable<TId>
    {
        protected BalanceSettingBeforeAnyInit(Guid settingId, SettingDefLevel definLevel = SettingDefLevel.All, bool isInternal = false,
            Func<string, string> getStringFunc = null, string nodePathKey = "", string nodeNameKey = "", int guiOrder = int.MaxValue)
            : base(settingId, definLevel, isInternal, getStringFunc, nodePathKey, nodeNameKey, guiOrder) { }

        public override string Description => SR.SettingBalEngSettingCanBeChangedOnlyBeforeAnyInitialBalCreated;

        /// <summary>
        /// Both repositories are resolved and queried, with null for both arguments, each time the
        /// property is read; the second is not queried when the first already reports an initial
        /// balance.
        /// </summary>
        public override bool IsEditable =>
            !IocContainer.Get<IAccountBalanceImpacts<TSt1, TId>>().IsInitialBalanceCreated(null, null)
            && !IocContainer.Get<IAccountBalanceImpacts<TSt2, TId>>().IsInitialBalanceCreated(null, null);
    }

    /// <summary>
    /// List data of balance impacts: the account, date and status filters are handed to PrepareData (which
    /// prepares the impacts of that range) before the rows are read.
    /// </summary>
    public abstract class BalanceImpactDataProcessingBaseDataPrep<TBalImpact, TStatusEnum> : DataProcessing<TBalImpact, long>
        where TBalImpact : Entity<long>, new()
        where TStatusEnum : struct, Enum
    {
        public class DataForCube
        {
            public IReadOnlyCollection<long> AccIds { get; set; }
            public DateTime FromDate { get; set; }
            public DateTime ToDate { get; set; }
            /// <summary>
            /// Copied from the account filter's IsNot flag; the default pairs true with an empty
            /// AccIds list.
            /// </summary>
            public bool IsNotForAccIds { get; set; }
            /// <summary>
            /// Stays null when no status filter is given.
            /// </summary>
            public IReadOnlyCollection<TStatusEnum> Statuses { get; set; }
        }

        /// <summary>
        /// The three PropertyPathInfo members are compared as strings with each filter's path to
        /// decide which field of DataForCube it sets.
        /// </summary>
        public abstract Expression<Func<TBalImpact, object>> DatePropExpression { get; }
        public abstract PropertyPathInfo DateInfoPropPath { get; }
        public abstract PropertyPathInfo AccInfoPropPath { get; }
        public abstract PropertyPathInfo StatusInfoPropPath { get; }

        protected abstract void PrepareData(DataForCube prm);

        public override (IReadOnlyList<object> DataObjects, int TotalItemsCount) GetEntitiesByParameters(Type entityType, EntityViewParameters viewParams,
            EntityFilterParameters filterParams, ICalcFieldsConfig calcFieldsConfig, int pageNum, IReadOnlyCollection<FilterParameter> additionalFilters = null,
            IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters = null, bool takeAll = false, short groupingLevel = 0,
            bool includeVerIfPossible = false, bool isForLookup = false, string autocompletePath = null)
        {
            // PrepareData runs before the inherited query on every page request, so the rows read
            // afterwards belong to the range prepared here.
            PrepareData(GetDataForCube(filterParams));
            return base.GetEntitiesByParameters(entityType, viewParams, filterParams, calcFieldsConfig, pageNum, additionalFilters, colsAggregateFilters,
                takeAll, groupingLevel, includeVerIfPossible, isForLookup, autocompletePath);
        }

        /// <summary>Range from the date filters (first of this month to today by default), accounts and statuses from theirs.</summary>
        protected virtual DataForCube GetDataForCube(EntityFilterParameters filterParams)
        {
            var today = DateTime.Today;
            // Defaults before any filter: on the 15th of a month, FromDate is the 1st of that
            // month and ToDate is the 15th, with no account or status restriction.
            var prm = new DataForCube { FromDate = new DateTime(today.Year, today.Month, 1), ToDate = today, AccIds = new long[0], IsNotForAccIds = true, Statuses = null };
            foreach (var f in filterParams?.GetFilterParameters() ?? Enumerable.Empty<FilterParameter>())
            {
                var path = (string)f.PropertyPathInfo;
                // Values are split on comma or semicolon, trimmed, and empty entries are dropped:
                // "1, 2;;3" gives "1", "2", "3".
                var values = (f.PropertyValue ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToArray();
                // Only the first value is read, with the invariant culture; if it doesn't parse,
                // the filter falls through to the account and status path checks instead of
                // setting a date.
                if (path == (string)DateInfoPropPath && values.Length > 0 && DateTime.TryParse(values[0], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d))
                {
                    // Strict and inclusive operators set the same bound to the parsed day; other
                    // operators, such as Equal, change nothing, and a later filter with the same
                    // direction overwrites an earlier one.
                    if (f.Operator == FilterOperator.GreaterThan || f.Operator == FilterOperator.GreaterThanOrEqual) prm.FromDate = d;
                    else if (f.Operator == FilterOperator.LessThan || f.Operator == FilterOperator.LessThanOrEqual) prm.ToDate = d;
                }
                else if (path == (string)AccInfoPropPath)
                {
                    // A non-numeric value makes long.Parse throw FormatException; a later account
                    // filter replaces both the IDs and the IsNot flag.
                    prm.AccIds = values.Select(long.Parse).ToArray();
                    prm.IsNotForAccIds = f.IsNot;
                }
                else if (path == (string)StatusInfoPropPath)
                    prm.Statuses = values.Select(v => (TStatusEnum)Enum.Parse(typeof(TStatusEnum), v, true)).ToArray();
            }
            return prm;
        }
    }

    /// <summary>
    /// Adds no members; it only limits the impact type to the shape with an origin.
    /// </summary>
    public abstract class BalanceImpactDataProcessingBase<TBalImpact, TAcc, TOrigin, TStatusEnum, TBalType> : BalanceImpactDataProcessingBaseDataPrep<TBalImpact, TStatusEnum>
        where TBalImpact : BalanceImpactBase<TAcc, TOrigin, TStatusEnum, TBalType>, new()
        where TAcc : IEntity<long>
        where TOrigin : IOrigin
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {
    }

    /// <summary>
    /// Adds no members; it only limits the impact type to the shape without an origin.
    /// </summary>
    public abstract class BalanceImpact2DataProcessingBase<TBalImpact, TAcc, TStatusEnum, TBalType> : BalanceImpactDataProcessingBaseDataPrep<TBalImpact, TStatusEnum>
        where TBalImpact : BalanceImpactBase2<TAcc, TStatusEnum, TBalType>, new()
        where TAcc : IEntity<long>
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {
    }
}
