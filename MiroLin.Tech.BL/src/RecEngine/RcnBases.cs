using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>An entity id with the version it was read at.</summary>
    public class IdVerPair<TId>
    {
        public TId Id { get; set; }
        public int Ver { get; set; }
    }

    /// <summary>Number of results of one operation and the link that lists them.</summary>
    public class RecResultWithLink
    {
        public RecResultWithLink(string link, long count) { Link = link; Count = count; }

        public long Count { get; set; }
        public string Link { get; set; }
    }

    /// <summary>One run of an import or reconciliation job, with its statistics per operation.</summary>
    [MiroLin.Tools.ClassId("4A7E2C91-8B53-4D16-9F0A-E3C6B2D8F157")]
    [MiroLin.BL.EntityUsage.EntityCategory(typeof(MiroLin.BL.EntityUsage.UndefinedCategory), MiroLin.BL.EntityUsage.EntityUsage.None, false, 100)]
    public partial class OperationRegistry : Entity<long>
    {
        public virtual HeavyJob Job { get; set; }
        public virtual string Activity { get; set; }
        public virtual MiroLin.Tech.BL.Users.User ExecutedBy { get; set; }
        public virtual DateTime RunDate { get; set; }
        public virtual DateTime StartDateTime { get; set; } = MiroLin.BL.Localization.DateTimeHelper.UtcNow;
        public virtual DateTime? EndDateTime { get; set; }
        public virtual ISet<OperationStatistics> OperationStatistics { get; set; } = new HashSet<OperationStatistics>();
    }

    /// <summary>Result of one operation (OperationCode) of a run for one entity (EntityCode).</summary>
    [MiroLin.Tools.ClassId("B61D9F37-2E84-4C5A-8D19-7A0F3E6C2B84")]
    [MiroLin.BL.EntityUsage.EntityCategory(typeof(MiroLin.BL.EntityUsage.UndefinedCategory), MiroLin.BL.EntityUsage.EntityUsage.None, false, 100)]
    public class OperationStatistics : Entity<long>
    {
        public enum OperationCodeEnum
        {
            REC, PREREC, CNCL, PRECNCL, Reconciled, Preconciled, Cancelled, PreCancelled, Unreconciled, Results,
            ImportingMTX, RepostingMTX, UndoPostingMTX, FilesImportRejected
        }

        public virtual OperationRegistry Owner { get; set; }
        public virtual string EntityCode { get; set; }
        public virtual string OperationCode { get; set; }
        public virtual string Result { get; set; }
    }

    /// <summary>An operation's result is a long text (a statement's refusal by its balance check is longer than 255 characters).</summary>
    public class OperationStatisticsNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<OperationStatistics>
    {
        public OperationStatisticsNhibMap()
        {
            Property(x => x.Result, m => m.SetNVarcharMax());
        }
    }

    /// <summary>Non-generic root of the reconciliation engines.</summary>
    public abstract class RcnEngineBaseNS
    {
    }

    /// <summary>Link of one entity to the reconciliation result it belongs to.</summary>
    public abstract class Ent2Result<TEnt, TId, TRes> : Entity<long>
        where TEnt : class where TId : IEquatable<TId> where TRes : class
    {
        public virtual TEnt Ent { get; set; }
        public virtual TRes Result { get; set; }
    }

    public abstract class Ent2ResultNhibMap<TLink, TEnt, TId, TRes> : NHibernate.Mapping.ByCode.Conformist.ClassMapping<TLink>
        where TLink : Ent2Result<TEnt, TId, TRes> where TEnt : class where TId : IEquatable<TId> where TRes : class
    {
        protected Ent2ResultNhibMap(string tableName)
        {
            MappingConvention.TableName(this, tableName);
            // The columns are the key columns of the entity and of the result, as the result sets' keys and the given SQL read them.
            ManyToOne(x => x.Ent, m => { m.Column(MappingConvention.TableNameByEntityNoPrefix(typeof(TEnt)) + MappingConvention.PK_COL_SUFFIX); m.NotNullable(true); });
            ManyToOne(x => x.Result, m => { m.Column(MappingConvention.TableNameByEntityNoPrefix(typeof(TRes)) + MappingConvention.PK_COL_SUFFIX); m.NotNullable(true); });
        }
    }

    public class Ent2ResultValidator<TLink, TEnt, TId, TRes> : MiroLin.BL.Validation.ValidationDefEx<TLink>
        where TLink : Ent2Result<TEnt, TId, TRes> where TEnt : class where TId : IEquatable<TId> where TRes : class
    {
    }

    /// <summary>A reconciliation result: the entities of both sides matched by a rule of a process.</summary>
    public abstract class RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess> : EntityVersioned<long>, IRcnResultBase<TEnt1Link, TEnt2Link>
        where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
        where TEnt1 : EntityVersioned<TId1> where TId1 : IEquatable<TId1>
        where TEnt2 : EntityVersioned<TId2> where TId2 : IEquatable<TId2>
        where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>
        where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>
        where TRule : class where TProcess : class
    {
        public virtual bool IsManual { get; set; }
        public virtual RcnType ResTp { get; set; }
        public virtual OperationRegistry Run { get; set; }
        public virtual TRule Rule { get; set; }
        public virtual TProcess Process { get; set; }
        public virtual ISet<TEnt1Link> Entities1 { get; set; } = new HashSet<TEnt1Link>();
        public virtual ISet<TEnt2Link> Entities2 { get; set; } = new HashSet<TEnt2Link>();

        IEnumerable IRcnResultBase.Entities1 => Entities1;
        IEnumerable IRcnResultBase.Entities2 => Entities2;

        public virtual long ResNum { get; set; }
        public virtual decimal Sum1 { get; set; }
        public virtual decimal Sum2 { get; set; }
        public virtual decimal Discrepancy { get; set; }
        public virtual bool IsDiscrepancyDebit { get; set; }

        public virtual bool IsProposition() => ResTp == RcnType.ReconProposition || ResTp == RcnType.CancellProposition;

        public abstract IEntityExtender GetAcc();
    }

    public abstract class RcnRuleBaseA<TRule, TPrm> : EntityVersioned<long>
        where TRule : RcnRuleBaseA<TRule, TPrm> where TPrm : RcnRuleParamBase<TPrm, TRule>
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual ISet<TPrm> Params { get; set; } = new HashSet<TPrm>();
    }

    /// <summary>What the engine reads of a rule.</summary>
    public interface IRcnRule
    {
        RuleType RuleType { get; }
        RcnRuleGroupingType Ent1GroupingType { get; }
        RcnRuleGroupingType Ent2GroupingType { get; }
        IList<Criteria> Criterias { get; }
        IList<Filter> Filters { get; }
        IList<SortingCriteria> Sortings { get; }
        IList<Compar> Compars { get; }
        IList<ComparCalculation> ComparCalculations { get; }
        IList<Grouping> Grouping { get; }
    }

    public abstract class RcnRuleBase<TRule, TPrm, TElement, TProcess, TProc2Rule> : RcnRuleBaseA<TRule, TPrm>, IRcnRule
        where TRule : RcnRuleBase<TRule, TPrm, TElement, TProcess, TProc2Rule>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TElement : RcnRuleElementBase<TRule>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
    {
        public virtual RuleType RuleType { get; set; }
        public virtual bool IsMetaRule { get; set; }
        public virtual bool IsSimplifiedRule { get; set; }
        public virtual StatementRelation StatementRelation { get; set; }
        public virtual RcnRuleGroupingType Ent1GroupingType { get; set; }
        public virtual RcnRuleGroupingType Ent2GroupingType { get; set; }
        public virtual bool UseSmartGrouping { get; set; }
        public virtual int MaxGroupCapacity { get; set; }
        public virtual ISet<TElement> Elements { get; set; } = new HashSet<TElement>();
        public virtual ISet<TProc2Rule> Processes { get; set; } = new HashSet<TProc2Rule>();

        [SkipPropertyInMapping]
        public virtual IList<Criteria> Criterias => View<Criteria>(RuleElementType.Criteria);
        [SkipPropertyInMapping]
        public virtual IList<Filter> Filters => View<Filter>(RuleElementType.Filter);
        [SkipPropertyInMapping]
        public virtual IList<SortingCriteria> Sortings => View<SortingCriteria>(RuleElementType.SortingCriteria);
        [SkipPropertyInMapping]
        public virtual IList<Compar> Compars => View<Compar>(RuleElementType.Compar);
        [SkipPropertyInMapping]
        public virtual IList<Compar> Comparison => Compars;
        [SkipPropertyInMapping]
        public virtual IList<ComparCalculation> ComparCalculations => View<ComparCalculation>(RuleElementType.ComparCalculation);
        [SkipPropertyInMapping]
        public virtual IList<Grouping> Grouping => View<Grouping>(RuleElementType.Grouping);
        [SkipPropertyInMapping]
        public virtual IList<GroupRecordCond> GrpRecordCond => View<GroupRecordCond>(RuleElementType.GroupRecordCond);

        /// <summary>The elements of the type as the engine reads them; an element added to the list is added to the rule.</summary>
        private IList<T> View<T>(RuleElementType type) where T : RuleElement, new() =>
            new RuleElementList<T>(Elements.Where(e => e.ElementType == type).OrderBy(e => e.Order).Select(RuleElement.From<T, TRule>).ToList(), item =>
            {
                var e = Activator.CreateInstance<TElement>();
                e.ElementType = type;
                e.Order = Elements.Count(x => x.ElementType == type);
                e.Owner = (TRule)this;
                item.CopyTo(e);
                Elements.Add(e);
            });
    }

    /// <summary>An element of a rule: a named criterion, a filter, a comparison, a sorting... (ElementType), given by its script.</summary>
    public abstract class RcnRuleElementBase<TRule> : CmpPsevdoOwned<long, TRule> where TRule : class
    {
        public virtual RuleElementType ElementType { get; set; }
        public virtual string Name { get; set; }
        public virtual string Script { get; set; }
        public virtual bool IsEnt1 { get; set; }
        public virtual int Order { get; set; }
        public virtual bool IsAdvanced { get; set; }
        public virtual bool IsFree { get; set; }
        public virtual OrderBy Direction { get; set; }
        public virtual byte Num { get; set; }
        public virtual bool IsOptional { get; set; }
        public virtual bool IsCorrelated { get; set; }
    }

    public enum JoinType { Inner, Left }

    /// <summary>A rule element as the engine reads it.</summary>
    public abstract class RuleElement : IRuleElement
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Script { get; set; }
        public bool IsAdvanced { get; set; }
        public bool IsEnt1 { get; set; }
        public bool IsFree { get; set; }
        public OrderBy Direction { get; set; }
        public byte Num { get; set; }
        public bool IsOptional { get; set; }
        public bool IsCorrelated { get; set; }

        internal static T From<T, TRule>(RcnRuleElementBase<TRule> e) where T : RuleElement, new() where TRule : class =>
            new T { Id = e.Id, Name = e.Name, Script = e.Script, IsAdvanced = e.IsAdvanced, IsEnt1 = e.IsEnt1, IsFree = e.IsFree, Direction = e.Direction, Num = e.Num, IsOptional = e.IsOptional, IsCorrelated = e.IsCorrelated };

        internal void CopyTo<TRule>(RcnRuleElementBase<TRule> e) where TRule : class
        {
            e.Name = Name; e.Script = Script; e.IsAdvanced = IsAdvanced; e.IsEnt1 = IsEnt1; e.IsFree = IsFree;
            e.Direction = Direction; e.Num = Num; e.IsOptional = IsOptional; e.IsCorrelated = IsCorrelated;
        }
    }

    internal sealed class RuleElementList<T> : System.Collections.ObjectModel.Collection<T>
    {
        private readonly Action<T> _onAdd;
        public RuleElementList(IList<T> items, Action<T> onAdd) : base(items) { _onAdd = onAdd; }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); _onAdd(item); }
    }

    public class Criteria : RuleElement { }

    public class Filter : RuleElement { }

    public class SortingCriteria : RuleElement { }

    public class Compar : RuleElement { }

    public class ComparCalculation : RuleElement { }

    /// <summary>A condition a record must meet to join a group of its side (Num orders them).</summary>
    public class GroupRecordCond : RuleElement { }

    /// <summary>A key the records of one side are grouped by: "{Criterion}", or "*" for one group of all.</summary>
    public class Grouping : RuleElement { }

    public abstract class RcnProcessBase<TProcess, TRule, TProc2Rule> : EntityVersioned<long>, IRcnProcessBase<TProc2Rule>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule> where TRule : class
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
        public virtual bool HandleEntryByOneRule { get; set; }
        public virtual bool IsEmptyStringsEqual { get; set; }
        public virtual bool ProposalInsteadReconciliation { get; set; }
        public virtual bool IsFirstMatchReconciled { get; set; }
        public virtual bool AnalyzePrereconciled { get; set; }
        public virtual ISet<TProc2Rule> Rules { get; set; } = new HashSet<TProc2Rule>();
        public virtual IDictionary<string, string> ActualParamValues { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>A rule of a process, at its place in the process. Its process is Process, not an owned pseudo-component's
    /// Owner: the process cards' row view models (the link's subclasses) declare their own Owner.</summary>
    public abstract class RcnProc2RuleBase<TProcess, TRule> : CmpPsevdo<long> where TProcess : class where TRule : class
    {
        [Newtonsoft.Json.JsonIgnore]
        public virtual TProcess Process { get; set; }
        public virtual TRule Rule { get; set; }
        public virtual int Order { get; set; }
        /// <summary>Parameter values of this rule in its process (set up from correspondences), over the process's own.</summary>
        public virtual IDictionary<string, string> ActualParamValues { get; set; } = new Dictionary<string, string>();
        /// <summary>This rule's own values of the process's options (null: the process's).</summary>
        public virtual bool? AnalyzePrereconciled { get; set; }
        public virtual bool? IsFirstMatchReconciled { get; set; }
        public virtual bool ExcludeFromProcess { get; set; }
    }

    /// <summary>Runs of processes over accounts: which processes, for which accounts, at which reconciliation date.</summary>
    public abstract class RcnProcessParamsBase<TProcessPrms, TProcess2Params, TProcess, TRule, TProc2Rule, TAccount> : EntityVersioned<long>, IRcnProcessParamsBase<TAccount, TProcess2Params>
        where TProcessPrms : RcnProcessParamsBase<TProcessPrms, TProcess2Params, TProcess, TRule, TProc2Rule, TAccount>
        where TProcess2Params : RcnProc2ParamsBase<TProcess, TProcessPrms>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule> where TRule : class
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
        where TAccount : Entity<long>
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
        public virtual ISet<TAccount> Accounts { get; set; } = new HashSet<TAccount>();
        public virtual string ReconciliationDateFormula { get; set; }
        public virtual ISet<TProcess2Params> Processes { get; set; } = new HashSet<TProcess2Params>();

        public virtual bool UseReconciliationDateFormula() => !string.IsNullOrWhiteSpace(ReconciliationDateFormula);

        /// <summary>The accounts the current user may read, in code order of their ids.</summary>
        public virtual IList<TAccount> GetAccts()
        {
            var ids = Accounts.Select(a => a.Id).ToList();
            return IocContainer.Get<IRepository<TAccount, long>>().Queryable.Where(a => ids.Contains(a.Id)).OrderBy(a => a.Id).ToList();
        }
    }

    /// <summary>A process of a process run, at its place in the run.</summary>
    public abstract class RcnProc2ParamsBase<TProcess, TProcessPrms> : CmpPsevdoOwned<long, TProcessPrms> where TProcess : class where TProcessPrms : class
    {
        public virtual TProcess Process { get; set; }
        public virtual int Order { get; set; }
        /// <summary>Parameter values of this process in its run, over the process's own.</summary>
        public virtual IDictionary<string, string> ActualParamValues { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>Which process run a batch job executed; the id is the job's.</summary>
    public abstract class RcnProcess2JobBase<TProcessPrms> : Entity<long> where TProcessPrms : class
    {
        private HeavyJob _job;

        public virtual TProcessPrms ProcessPms { get; set; }

        public virtual HeavyJob Job
        {
            get => _job;
            set { _job = value; if (value != null) Id = value.Id; }
        }
    }
}

namespace MiroLin.Tech.BL.RecEngine
{
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tech.BL.Security.Rights;

    /// <summary>Right to run reconciliation processes.</summary>
    public class RunRcnRight : SimpleRight<RunRcnRight>
    {
        public override string Name => "R_Run";
        public override string LocalizedName => SR.FR_Run;
        public override short Value => 10;
    }

    /// <summary>Rights on the reconciliation results TRes; the results carry comments.</summary>
    public abstract class RcnResultRights<TRes> : FunctionalRightsContainer<TRes>, Security.Rights.ICRUDRights, Security.Rights.ICommentsRights
    {
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => RcnResultRightsHlp.ManageByUserRights;
    }

    /// <summary>Rights on the process parameters TEntity (ICRUDRights: read, create, update, delete) and to run them.</summary>
    public abstract class RunRcnRights<TEntity> : FunctionalRightsContainer<TEntity>, Security.Rights.ICRUDRights
    {
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => RunRcnRightsHlp.ManageByUserRights;
    }

    public enum CopySchemeType : byte { Reconciliation = 0, Generation = 1 }

    /// <summary>Sums of the debits and credits of an account.</summary>
    public class DebitCreditAmountPair
    {
        public DebitCreditAmountPair(decimal debit, decimal credit) { Debit = debit; Credit = credit; }

        public decimal Debit { get; set; }
        public decimal Credit { get; set; }

        /// <summary>The signed sum: credits less debits.</summary>
        public decimal Total => Credit - Debit;
    }
}
