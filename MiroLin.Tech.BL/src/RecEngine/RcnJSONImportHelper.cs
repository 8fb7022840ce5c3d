using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.Excel;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Rules and processes read from a JSON export: the parameters are this database's ones with the same code (an
    /// unknown one is added), elements and process links become new rows. A rule or process whose code is already
    /// stored takes the file's values and rows on Replace and Merge; a process's rule is the stored one of its code.
    /// </summary>
    public static class RcnJSONImportHelper
    {
        public static TRule ImportRuleFromJSON<TRule, TId, TPrm, TElement, TProcess, TProc2Rule>(ImportContext importContext, JSONStorage storage, TRule rule,
            ImportActionEnum action)
            where TRule : RcnRuleBase<TRule, TPrm, TElement, TProcess, TProc2Rule>, new()
            where TPrm : RcnRuleParamBase<TPrm, TRule>, new()
            where TElement : RcnRuleElementBase<TRule>
            where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>
            where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
        {
            var repo = IocContainer.Get<IRepository<TRule, long>>();
            var code = rule.Code;
            var stored = repo.Queryable.FirstOrDefault(r => r.Code == code);
            if (stored != null && action == ImportActionEnum.None)
                return stored;

            var prmRepo = IocContainer.Get<IRepository<TPrm, long>>();
            var prms = rule.Params.Select(p =>
            {
                var resolved = importContext.ResolveEntity(p, x => x.Code, true);
                if (ReferenceEquals(resolved, p))
                {
                    p.Id = 0;
                    resolved = prmRepo.Update(p);
                }
                return resolved;
            }).ToList();
            rule.Params.Clear();
            foreach (var p in prms) rule.Params.Add(p);
            foreach (var e in rule.Elements)
            {
                e.Id = 0;
                e.Owner = rule;
            }
            rule.Processes.Clear();
            if (stored != null && action != ImportActionEnum.New)
            {
                repo.CopyBasedOnNhibClassMapping(rule, stored);
                return repo.Update(stored);
            }
            rule.Id = 0;
            return repo.Update(rule);
        }

        public static TProcess ImportProcessFromJSON<TRule, TId, TPrm, TElement, TProcess, TProc2Rule>(ImportContext importContext, JSONStorage storage, TProcess process,
            ImportActionEnum action)
            where TRule : RcnRuleBase<TRule, TPrm, TElement, TProcess, TProc2Rule>, new()
            where TPrm : RcnRuleParamBase<TPrm, TRule>, new()
            where TElement : RcnRuleElementBase<TRule>
            where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>, new()
            where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>
        {
            var repo = IocContainer.Get<IRepository<TProcess, long>>();
            var code = process.Code;
            var stored = repo.Queryable.FirstOrDefault(p => p.Code == code);
            foreach (var p2r in process.Rules)
            {
                p2r.Id = 0;
                p2r.Process = process;
                // a rule's code is unique: the stored rule of its code is linked, else it is made
                p2r.Rule = ImportRuleFromJSON<TRule, TId, TPrm, TElement, TProcess, TProc2Rule>(importContext, storage, p2r.Rule, ImportActionEnum.None);
            }
            if (stored != null && action != ImportActionEnum.New)
            {
                repo.CopyBasedOnNhibClassMapping(process, stored);
                return repo.Update(stored);
            }
            process.Id = 0;
            return repo.Update(process);
        }
    }
}
