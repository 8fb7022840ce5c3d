/*
 * Builds the reconciliation parameters (RcnPrm) to show for a process, a set of process-to-rule
 * links, a set of rules or one rule. Each entry point returns an empty array on null input;
 * otherwise it resolves repositories from IocContainer and builds a query that keeps only
 * non-calculated parameters of matching rules. It then hands that query to GetParamViewItems,
 * which projects and runs it.
 */
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Reconciliation.Web.Helpers
{
	public static class ParametersHelper
	{
        /// <summary>
        /// A parameter qualifies when one of its rules is linked to this process with no actual
        /// value stored under the parameter's code, or is a meta rule of a type the process uses.
        /// For example, if the process has rules of types A and B, a meta rule of type B adds its
        /// parameters even when it is not linked to the process.
        /// </summary>
        public static IReadOnlyList<ParamViewItem> GetParamViewItemsForProcess(object processId)
        {
            if (processId == null)
            {
                return Array.Empty<ParamViewItem>();
            }

            IRepository<RcnPrm, long> prmRepository = IocContainer.Get<IRepository<RcnPrm, long>>();
            IRepository<RcnProcess, long> processRepository = IocContainer.Get<IRepository<RcnProcess, long>>();

            // The unbox needs a boxed long; a boxed int would throw InvalidCastException.
            long pId = (long)processId;
            // The distinct rule types of this process are loaded into a list first, so the
            // meta-rule test below can check against them.
            var processRuleTypes = processRepository.Queryable
                .Where(pr => pr.Id == pId)
                .SelectMany(pr => pr.Rules.Select(pr2r => pr2r.Rule.RuleType))
                .Distinct()
                .ToList();

            return GetParamViewItems(
                prmRepository.Queryable
                    .Where(p => !p.IsCalculated && p.Rules.Any(r => (r.Processes.Any(pr => pr.Process.Id == pId && !pr.ActualParamValues.ContainsKey(p.Code)) ||
                                                     (r.IsMetaRule && processRuleTypes.Contains(r.RuleType))))));
        }

        /// <summary>
        /// Any argument that is not an IList of RcnProcess2RuleV, null included, gives an empty
        /// result; otherwise the link Ids are passed on.
        /// </summary>
        public static IReadOnlyList<ParamViewItem> GetParamViewItemsForProc2RuleVs(object proc2rules)
        {
            if (proc2rules is IList<RcnProcess2RuleV> vs)
            {
                return GetParamViewItemsForProc2Rules(vs.Select(x => x.Id).ToArray());
            }

            return Array.Empty<ParamViewItem>();
        }

        /// <summary>
        /// Unlike the process variant, this ignores stored actual values and meta rules; an empty
        /// id array matches no link.
        /// </summary>
        public static IReadOnlyList<ParamViewItem> GetParamViewItemsForProc2Rules(long[] proc2ruleIds)
        {
            if (proc2ruleIds == null)
            {
                return Array.Empty<ParamViewItem>();
            }

            IRepository<RcnPrm, long> prmRepository = IocContainer.Get<IRepository<RcnPrm, long>>();

            return GetParamViewItems(
                prmRepository.Queryable
                    .Where(p => !p.IsCalculated && p.Rules.Any(r => (r.Processes.Any(pr => proc2ruleIds.Contains(pr.Id))))));
        }

        public static IReadOnlyList<ParamViewItem> GetParamViewItemsForRules(long[] ruleIds)
        {
            if (ruleIds == null)
            {
                return Array.Empty<ParamViewItem>();
            }

            IRepository<RcnPrm, long> prmRepository = IocContainer.Get<IRepository<RcnPrm, long>>();

            return GetParamViewItems(
                prmRepository.Queryable
                    .Where(p => !p.IsCalculated && p.Rules.Any(r => ruleIds.Contains(r.Id))));
        }

        /// <summary>
        /// Meta rules are excluded, so a meta-rule id yields no parameters; ruleId must be a boxed
        /// long.
        /// </summary>
        public static IReadOnlyList<ParamViewItem> GetParamViewItemsForRule(object ruleId)
        {
            if (ruleId == null)
            {
                return Array.Empty<ParamViewItem>();
            }

            IRepository<RcnPrm, long> prmRepository = IocContainer.Get<IRepository<RcnPrm, long>>();

            long rId = (long)ruleId;
            return GetParamViewItems(
                prmRepository.Queryable
                    .Where(p => !p.IsCalculated && p.Rules.Any(r => (r.Id == rId && !r.IsMetaRule))));
        }

        /// <summary>
        /// Code becomes Name and Name becomes Text; ToList runs the query, and a null query gives
        /// an empty array.
        /// </summary>
        public static IReadOnlyList<ParamViewItem> GetParamViewItems(IQueryable<RcnPrm> prmQuery)
        {
            if (prmQuery != null)
            {
                return prmQuery.Select(
                        p => new ParamViewItem
                             {
                                 Name = p.Code,
                                 PrmType = p.PrmType,
                                 PropertyPath = p.PropertyPath,
                                 Text = p.Name,
                                 AllowMultipleValue = p.AllowMultipleValue
                             })
                    .ToList();
            }

            return Array.Empty<ParamViewItem>();
        }
    }
}
