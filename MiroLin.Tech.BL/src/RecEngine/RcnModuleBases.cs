/*
 * Supplies the generic persistence and checking layer that each reconciliation module derives from
 * for its rules, processes, process-to-rule links, process parameter sets, results and run
 * statistics. The NHibernate by-code maps take their table names from the subclass, and the link
 * maps share one key column name with the owning side, so the set on one end and the many-to-one
 * on the other agree. Tree comparers list the properties shown first or last for each entity. The
 * results validator makes an entity belong to at most one result. The statistics repository finds
 * or creates one row per run, process and rule, and shifts its counters when results are saved
 * manually or undone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>Rules: table RUL-like name given by the module; elements and parameters hang off the rule.</summary>
    public abstract class RcnRuleBaseNhibMap<TRule, TPrm, TElement, TProcess, TProc2Rule> : ClassMapping<TRule>
        where TRule : RcnRuleBase<TRule, TPrm, TElement, TProcess, TProc2Rule>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TElement : RcnRuleElementBase<TRule>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
    {
        /// <summary>
        /// The table name is also the prefix of the rule-parameter link table, so a module that
        /// changes it renames both tables.
        /// </summary>
        protected RcnRuleBaseNhibMap(string tableName)
        {
            MappingConvention.TableName(this, tableName);
            // The set is inverse, so the element's Owner column is written from the element side
            // only; an element must point at its rule before save, as ImportRuleFromJSON does with
            // e.Owner = rule. DeleteOrphans deletes an element's row once it is removed from the
            // set.
            Set(x => x.Elements, c => { c.Inverse(true); c.Cascade(Cascade.All | Cascade.DeleteOrphans); }, m => m.OneToMany());
            // Saving a rule saves or updates its parameters, but Remove is excluded, so deleting a
            // rule leaves the parameter rows, which other rules may still reference through the
            // link table. The set is not inverse, so the rule side writes the link rows.
            Set(x => x.Params, c => c.Cascade(Cascade.All.Exclude(Cascade.Remove)), m => m.ManyToMany());
            // The link of rules and parameters, which the parameters' Rules read too.
            this.TableName(x => x.Params, tableName + MappingConvention.LINK_2_ + "PARAMS");
            // The processes' links to the rule, by their Rule reference's column.
            Set(x => x.Processes, c => { c.Inverse(true); c.Key(k => k.Column(nameof(RcnProc2RuleBase<TProcess, TRule>.Rule).ToUpperInvariant() + MappingConvention.PK_COL_SUFFIX)); }, m => m.OneToMany());
        }
    }

    /// <summary>AutoMapper profile of a rule type. It maps no rule onto a rule: a link or a view model that refers to a rule keeps the
    /// rule itself (a copy, with no id, was refused on save as an unsaved transient instance).</summary>
    public abstract class RcnRuleBaseProfile<TRule, TPrm, TElement, TProcess, TProc2Rule> : AutoMapper.Profile
        where TRule : RcnRuleBase<TRule, TPrm, TElement, TProcess, TProc2Rule>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TElement : RcnRuleElementBase<TRule>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
    {
        protected RcnRuleBaseProfile()
        {
        }
    }

    public abstract class RcnRuleElementBaseNhibMap<TElement, TRule> : ClassMapping<TElement>
        where TElement : RcnRuleElementBase<TRule> where TRule : class
    {
        protected RcnRuleElementBaseNhibMap()
        {
            // The element row cannot exist without its rule, and this many-to-one is the only
            // mapping that writes the element's foreign key.
            ManyToOne(x => x.Owner, m => m.NotNullable(true));
            // The Script column is capped at 4000 characters.
            Property(x => x.Script, m => m.Length(4000));
        }
    }

    public abstract class RcnProcessBaseNhibMap<TProcess, TRule, TProc2Rule> : ClassMapping<TProcess>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule> where TRule : class
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
    {
        protected RcnProcessBaseNhibMap(string tableName)
        {
            MappingConvention.TableName(this, tableName);
            // The key column is the link map's ProcessColumn, the same column its Process
            // many-to-one uses; if either changes alone, the set would read a column the link does
            // not write. Removing a link from Rules deletes its row, and saving the process saves
            // its links.
            Set(x => x.Rules, c => { c.Inverse(true); c.Cascade(Cascade.All | Cascade.DeleteOrphans); c.Key(k => k.Column(RcnProc2RuleBaseNhibMap<TProc2Rule, TProcess, TRule>.ProcessColumn)); }, m => m.OneToMany());
            // ActualParamValues has no column; it lives only in memory and is empty again after a
            // reload.
            this.NotMapped(x => x.ActualParamValues);
        }
    }

    public class RcnProcessBaseRepository<TProcess, TRule, TProc2Rule> : RepositoryExtended<TProcess, long>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>, new() where TRule : class
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
    {
    }

    public abstract class RcnProcessBaseTreeComparer<TProcess, TRule, TProc2Rule> : EntityTreeComparer<TProcess>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule> where TRule : class
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
    {
        protected override void Init()
        {
            var mainGrp = new EntityTreeSortGroup<TProcess>();
            // The group is placed before the other properties, in this order: Code, Description,
            // then the rule links.
            mainGrp.AddProperty(e => e.Code);
            mainGrp.AddProperty(e => e.Description);
            mainGrp.AddProperty(e => e.Rules);
            AddBeforeOtherGroup(mainGrp);
        }
    }

    public abstract class RcnProcessBaseValidator<TProcess, TProc2Rule> : ValidationDefEx<TProcess>
        where TProcess : EntityVersioned<long>, IRcnProcessBase<TProc2Rule> where TProc2Rule : class
    {
    }

    public abstract class RcnProc2RuleBaseNhibMap<TLink, TProcess, TRule> : ClassMapping<TLink>
        where TLink : RcnProc2RuleBase<TProcess, TRule> where TProcess : class where TRule : class
    {
        protected RcnProc2RuleBaseNhibMap(string tableName)
        {
            MappingConvention.TableName(this, tableName);
            // Naming the column explicitly keeps it equal to the key of the process's Rules set,
            // OWNER plus the key suffix.
            ManyToOne(x => x.Process, m => { m.Column(ProcessColumn); m.NotNullable(true); });
            // A link needs both its process and its rule; a link whose rule is unset fails on
            // insert.
            ManyToOne(x => x.Rule, m => m.NotNullable(true));
        }

        /// <summary>The process's column: OWNER_ID, as the process's details are keyed.</summary>
        internal const string ProcessColumn = "OWNER" + MappingConvention.PK_COL_SUFFIX;
    }

    public abstract class RcnProc2RuleBaseTreeComparer<TLink, TProcess, TRule> : EntityTreeComparer<TLink>
        where TLink : RcnProc2RuleBase<TProcess, TRule> where TProcess : class where TRule : class
    {
        protected override void Init()
        {
            var mainGrp = new EntityTreeSortGroup<TLink>();
            // ConfigureMainGrp is virtual, so a module can add its own link properties; calling
            // the base keeps Rule and then Order at the front.
            ConfigureMainGrp(mainGrp);
            AddBeforeOtherGroup(mainGrp);
        }

        protected virtual void ConfigureMainGrp(EntityTreeSortGroup<TLink> mainGrp)
        {
            mainGrp.AddProperty(e => e.Rule);
            mainGrp.AddProperty(e => e.Order);
        }
    }

    public abstract class RcnProc2ParamsBaseNhibMap<TLink, TProcess, TProcessPrms> : ClassMapping<TLink>
        where TLink : RcnProc2ParamsBase<TProcess, TProcessPrms> where TProcess : class where TProcessPrms : class
    {
        protected RcnProc2ParamsBaseNhibMap(string tableName)
        {
            MappingConvention.TableName(this, tableName);
            // Owner is the parameter set that holds the link, and Process is the process it runs;
            // both are required.
            ManyToOne(x => x.Owner, m => m.NotNullable(true));
            ManyToOne(x => x.Process, m => m.NotNullable(true));
        }
    }

    public class RcnProcess2ParamsBaseValidator<TLink, TProcess, TProcessPrms> : ValidationDefEx<TLink>
        where TLink : RcnProc2ParamsBase<TProcess, TProcessPrms> where TProcess : class where TProcessPrms : class
    {
        public RcnProcess2ParamsBaseValidator()
        {
            // The same rule as the not-null Process column, reported as a validation error instead
            // of a database one.
            Define(x => x.Process).NotNullable();
        }
    }

    public abstract class RcnProcess2JobBaseNhibMap<TJob, TProcessPrms> : ClassMapping<TJob>
        where TJob : RcnProcess2JobBase<TProcessPrms> where TProcessPrms : class
    {
        protected RcnProcess2JobBaseNhibMap(string tableName)
        {
            MappingConvention.TableName(this, tableName);
            // Ids are assigned, not generated: the caller must set Id before saving, and the value
            // must equal the job's id.
            Id(x => x.Id, m => m.Generator(Generators.Assigned));
            // Job is read through this row's own Id column; with insert and update off, only the
            // Id mapping writes that column, so the row and its job share one key.
            ManyToOne(x => x.Job, m => { m.Insert(false); m.Update(false); m.Column("Id"); });
        }
    }

    public abstract class RcnProcessParamsBaseNhibMap<TProcessPrms, TProcess2Params, TProcess, TRule, TProc2Rule, TAccount> : ClassMapping<TProcessPrms>
        where TProcessPrms : RcnProcessParamsBase<TProcessPrms, TProcess2Params, TProcess, TRule, TProc2Rule, TAccount>
        where TProcess2Params : RcnProc2ParamsBase<TProcess, TProcessPrms>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule> where TRule : class
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
        where TAccount : Entity<long>
    {
        protected RcnProcessParamsBaseNhibMap(string tableName, string accountsTableName)
        {
            MappingConvention.TableName(this, tableName);
            // The many-to-many accounts link lives in its own table, named by the module.
            this.TableName(x => x.Accounts, accountsTableName);
            // Not inverse: this side writes and deletes the rows of the accounts link table.
            Set(x => x.Accounts, c => c.Inverse(false), m => m.ManyToMany());
            // Links to processes are written from the link side; removing one from the set deletes
            // it.
            Set(x => x.Processes, c => { c.Inverse(true); c.Cascade(Cascade.All | Cascade.DeleteOrphans); }, m => m.OneToMany());
        }
    }

    public class RcnProcessParamsBaseValidator<TProcessPrms, TProcess2Params, TAccount> : ValidationDefEx<TProcessPrms>
        where TProcessPrms : EntityVersioned<long>, IRcnProcessParamsBase<TAccount, TProcess2Params>
        where TAccount : Entity<long> where TProcess2Params : class
    {
    }

    public class RcnProcessParamsBaseRepository<TProcessPrms, TProcess, TProcess2Params, TRule, TProc2Rule, TAccount> : RepositoryExtended<TProcessPrms, long>
        where TProcessPrms : RcnProcessParamsBase<TProcessPrms, TProcess2Params, TProcess, TRule, TProc2Rule, TAccount>, new()
        where TProcess2Params : RcnProc2ParamsBase<TProcess, TProcessPrms>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule> where TRule : class
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
        where TAccount : Entity<long>
    {
    }

    public abstract class RcnResultBaseNhibMap<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess> : ClassMapping<TRes>
        where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
        where TEnt1 : EntityVersioned<TId1> where TId1 : IEquatable<TId1>
        where TEnt2 : EntityVersioned<TId2> where TId2 : IEquatable<TId2>
        where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>
        where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>
        where TRule : class where TProcess : class
    {
        protected RcnResultBaseNhibMap(string tableName)
        {
            MappingConvention.TableName(this, tableName);
            // Both entity-link sets are inverse with orphan deletion, so the links of a result are
            // saved with it and deleted with it or when removed.
            Set(x => x.Entities1, c => { c.Inverse(true); c.Cascade(Cascade.All | Cascade.DeleteOrphans); }, m => m.OneToMany());
            Set(x => x.Entities2, c => { c.Inverse(true); c.Cascade(Cascade.All | Cascade.DeleteOrphans); }, m => m.OneToMany());
        }
    }

    /// <summary>A result holds at least one entity, and an entity of it may not already belong to another result.</summary>
    public abstract class RcnResultBaseValidator<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess> : ValidationDefEx<TRes>
        where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
        where TEnt1 : EntityVersioned<TId1> where TId1 : IEquatable<TId1>
        where TEnt2 : EntityVersioned<TId2> where TId2 : IEquatable<TId2>
        where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>
        where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>
        where TRule : class where TProcess : class
    {
        /// <summary>
        /// Read only when the check fails, so each module gives its own text.
        /// </summary>
        protected abstract Func<string> MessageIfSuchResultExists { get; }

        protected RcnResultBaseValidator()
        {
            ValidateInstance.By((res, ctx) =>
            {
                // A result with no entity on either side is rejected first, before any query runs.
                if (res.Entities1.Count + res.Entities2.Count == 0)
                {
                    ctx.AddInvalid(SR.ValidationErrAnyStatement);
                    return false;
                }
                // The ids of both sides are taken from the in-memory links, so entities added to
                // the result but not yet saved are checked too.
                var ids1 = res.Entities1.Select(l => l.Ent.Id).ToList();
                var ids2 = res.Entities2.Select(l => l.Ent.Id).ToList();
                var links1 = IocContainer.Get<IRepository<TEnt1Link, long>>().Queryable;
                var links2 = IocContainer.Get<IRepository<TEnt2Link, long>>().Queryable;
                // Fails if any stored link puts one of these entities in a different result. For
                // example, if entity 7 is already linked to result 12 and a new result with id 0
                // also holds it, then 12 != 0 and the result is refused. A link to the same result
                // passes, so saving a result again validates.
                if (links1.Any(l => ids1.Contains(l.Ent.Id) && l.Result.Id != res.Id) || links2.Any(l => ids2.Contains(l.Ent.Id) && l.Result.Id != res.Id))
                {
                    ctx.AddInvalid(MessageIfSuchResultExists());
                    return false;
                }
                return true;
            });
        }
    }

    public abstract class RcnResultBaseTreeComparer<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess> : EntityTreeComparer<TRes>
        where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
        where TEnt1 : EntityVersioned<TId1> where TId1 : IEquatable<TId1>
        where TEnt2 : EntityVersioned<TId2> where TId2 : IEquatable<TId2>
        where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>
        where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>
        where TRule : class where TProcess : class
    {
        protected override void Init()
        {
            var mainGrp = new EntityTreeSortGroup<TRes>();
            ConfigureMainGrp(mainGrp);
            AddBeforeOtherGroup(mainGrp);
        }

        protected virtual void ConfigureMainGrp(EntityTreeSortGroup<TRes> mainGrp)
        {
            // Result type first, then the rule and process that made it, then the entities of both
            // sides.
            mainGrp.AddProperty(e => e.ResTp);
            mainGrp.AddProperty(e => e.Rule);
            mainGrp.AddProperty(e => e.Process);
            mainGrp.AddProperty(e => e.Entities1);
            mainGrp.AddProperty(e => e.Entities2);
        }
    }

    public abstract class RcnEngineStatisticsBaseTreeComparer<TStat, TProcess, TRule> : EntityTreeComparer<TStat>
        where TStat : RcnEngineStatisticsBase<TProcess, TRule> where TProcess : EntityVersioned<long> where TRule : EntityVersioned<long>
    {
        protected override void Init()
        {
            var mainGrp = new EntityTreeSortGroup<TStat>();
            ConfigureMainGrp(mainGrp);
            AddBeforeOtherGroup(mainGrp);
            // The counters form a second group placed after all other properties, while run,
            // process and rule come first.
            var statsGrp = new EntityTreeSortGroup<TStat>();
            ConfigureStatsGrp(statsGrp);
            AddAfterOtherGroup(statsGrp);
        }

        protected virtual void ConfigureMainGrp(EntityTreeSortGroup<TStat> mainGrp)
        {
            mainGrp.AddProperty(e => e.Run);
            mainGrp.AddProperty(e => e.Process);
            mainGrp.AddProperty(e => e.Rule);
        }

        /// <summary>The counters, after all other groups.</summary>
        protected virtual void ConfigureStatsGrp(EntityTreeSortGroup<TStat> statsGrp)
        {
            statsGrp.AddProperty(e => e.RecResults);
            statsGrp.AddProperty(e => e.RecEnt1);
            statsGrp.AddProperty(e => e.RecEnt2);
            statsGrp.AddProperty(e => e.PreResults);
            statsGrp.AddProperty(e => e.PreEnt1New);
            statsGrp.AddProperty(e => e.PreEnt2New);
        }
    }

    /// <summary>How many entities of each side of a result were already counted as (pre)reconciled before it.</summary>
    public class DbRequests
    {
        /// <summary>
        /// The numbers of side-1 and side-2 entities that UpdateRecCounters subtracts from the
        /// reconciled entity counts.
        /// </summary>
        private readonly int _dec1, _dec2;
        public DbRequests(int dec1, int dec2) { _dec1 = dec1; _dec2 = dec2; }
        public int Dec1() => _dec1;
        public int Dec2() => _dec2;
    }

    /// <summary>Statistics of the engine runs per process and rule, updated as results are made or undone.</summary>
    public abstract class RcnEngineStatisticsBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRcnEngineStat, TProcess, TRule>
        : Repository<TRcnEngineStat, long>, IRcnEngineStatisticsBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRcnEngineStat, TProcess, TRule>
        where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
        where TEnt1 : EntityVersioned<TId1> where TId1 : IEquatable<TId1>
        where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>
        where TEnt2 : EntityVersioned<TId2> where TId2 : IEquatable<TId2>
        where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>
        where TRcnEngineStat : RcnEngineStatisticsBase<TProcess, TRule>, new()
        where TProcess : EntityVersioned<long>
        where TRule : EntityVersioned<long>
    {
        /// <summary>
        /// Runs only for a newly created statistic, before its first Update, so a module can fill
        /// its extra columns.
        /// </summary>
        protected virtual void OnInitNewStat(TRes result, TRcnEngineStat stat) { }

        /// <summary>
        /// For a Reconciliation, only entities not already counted are added. With 5 side-1
        /// entities, 2 of them pre-reconciled, and Dec1 = 2, RecEnt1 grows by 3. A proposition
        /// ignores rq and adds every entity. Any other result type changes no counter.
        /// </summary>
        protected virtual void UpdateRecCounters(TRes result, TRcnEngineStat statistic, DbRequests rq)
        {
            switch (result.ResTp)
            {
                case RcnType.Reconciliation:
                    statistic.RecResults++;
                    statistic.RecEnt1 += result.Entities1.Count - rq.Dec1();
                    statistic.RecEnt2 += result.Entities2.Count - rq.Dec2();
                    break;
                case RcnType.ReconProposition:
                    statistic.PreResults++;
                    statistic.PreEnt1New += result.Entities1.Count;
                    statistic.PreEnt2New += result.Entities2.Count;
                    break;
            }
        }

        /// <summary>
        /// Undoes a result. A Reconciliation lowers RecResults and RecEnt1 by the side-1 count, and
        /// a proposition lowers all three proposition counters; rq is not read here.
        /// </summary>
        protected virtual void UpdateUnrecCounters(TRes result, TRcnEngineStat statistic, DbRequests rq)
        {
            switch (result.ResTp)
            {
                case RcnType.Reconciliation:
                    statistic.RecResults--;
                    statistic.RecEnt1 -= result.Entities1.Count;
                    break;
                case RcnType.ReconProposition:
                    statistic.PreResults--;
                    statistic.PreEnt1New -= result.Entities1.Count;
                    statistic.PreEnt2New -= result.Entities2.Count;
                    break;
            }
        }

        /// <summary>The statistic of the result's run, process and rule; made when there is none yet.</summary>
        private TRcnEngineStat StatFor(TRes result)
        {
            // Run may be null; its id is read before the query, so the query compares with a value
            // and does not dereference the result's Run.
            var runId = result.Run?.Id;
            var stat = Queryable.FirstOrDefault(s => s.Run.Id == runId && s.Process == result.Process && s.Rule == result.Rule);
            if (stat != null) return stat;
            // A new statistic is not saved here; the caller's Update stores it together with its
            // first counts.
            stat = new TRcnEngineStat { Run = result.Run, Process = result.Process, Rule = result.Rule };
            OnInitNewStat(result, stat);
            return stat;
        }

        public void SaveManualResultsToStatistic(TRes result, bool acceptPreReconciled)
        {
            var stat = StatFor(result);
            // When pre-reconciled entities are not accepted, those still marked PreReconciled are
            // subtracted, since they were counted earlier. Entities that are not IRcnStatement are
            // never subtracted.
            var dec1 = acceptPreReconciled ? 0 : result.Entities1.Count(l => l.Ent is IRcnStatement s && s.RecState == BalanceEngine.ReconciledEntityState.PreReconciled);
            var dec2 = acceptPreReconciled ? 0 : result.Entities2.Count(l => l.Ent is IRcnStatement s && s.RecState == BalanceEngine.ReconciledEntityState.PreReconciled);
            // The counters are changed before Update, so one save writes both a new row and its
            // counts.
            UpdateRecCounters(result, stat, new DbRequests(dec1, dec2));
            Update(stat);
        }

        public void SaveUnrecResultsToStatistic(TRes result)
        {
            var stat = StatFor(result);
            // Undo uses no subtraction, so both numbers are zero.
            UpdateUnrecCounters(result, stat, new DbRequests(0, 0));
            Update(stat);
        }

        public IEnumerable<long> GetStatsByRunsIds(IEnumerable<long> runsIds)
        {
            // The ids are copied to a list so the query receives a fixed set instead of a lazily
            // enumerated sequence.
            var ids = runsIds.ToList();
            return Queryable.Where(s => ids.Contains(s.Run.Id)).Select(s => s.Id).ToList();
        }

        public void DeleteStats(IEnumerable<long> ids)
        {
            var list = ids.ToList();
            // The matching statistics are loaded first and then deleted as entities, not by a bulk
            // query.
            Delete(Queryable.Where(s => list.Contains(s.Id)).ToList());
        }
    }

    /// <summary>Right to cancel the entities of side 1 of a result.</summary>
    public abstract class CancelEnt1RightBase<T> : SimpleRight<T> where T : CancelEnt1RightBase<T>, new()
    {
        public override string Name => "R_CancelEnt1";
        /// <summary>
        /// Defaults to the localized name; a subclass may override it.
        /// </summary>
        public virtual string Description => LocalizedName;
        /// <summary>
        /// Side 1's value; the side-2 right uses 32.
        /// </summary>
        public override short Value => 31;
    }

    /// <summary>Right to cancel the entities of side 2 of a result.</summary>
    public abstract class CancelEnt2RightBase<T> : SimpleRight<T> where T : CancelEnt2RightBase<T>, new()
    {
        public override string Name => "R_CancelEnt2";
        /// <summary>
        /// Defaults to the localized name, as for side 1.
        /// </summary>
        public virtual string Description => LocalizedName;
        public override short Value => 32;
    }
}
