/*
 * Builds the reconciliation parameters (CashRcnPrm) shown for a process, for process-to-rule
 * links, for several rules or for one rule. Each entry point gets the parameter repository from
 * IocContainer and narrows it to non-calculated parameters attached to the matching rules. It then
 * passes the query to GetParamViewItems, which projects each parameter into a ParamViewItem and
 * runs the query. Null input at any entry point returns an empty array without querying.
 * GetParamViewItemsForProc2RuleVs only maps its items to ids and defers to
 * GetParamViewItemsForProc2Rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Models;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;

namespace BRADEREX.Cash.Web.Helpers
{
    public static class ParametersHelper
    {
        public static IReadOnlyList<ParamViewItem> GetParamViewItemsForProcess(object processId)
        {
            if (processId == null)
            {
                return Array.Empty<ParamViewItem>();
            }

            // This is an unboxing cast, so it throws InvalidCastException when processId holds any
            // other boxed type, such as an int.
            var pId = (long)processId;

            var prmRepo = IocContainer.Get<IRepository<CashRcnPrm, long>>();

            var prRepo = IocContainer.Get<IRepository<CashRcnProcess, long>>();
            // The distinct rule types of this process's rules are read first, as a separate query
            // run by ToList, so the parameter query below can match meta-rules by type.
            var processRuleTypes = prRepo.Queryable
                .Where(pr => pr.Id == pId)
                .SelectMany(pr => pr.Rules.Select(pr2r => pr2r.Rule.RuleType))
                .Distinct()
                .ToList();

            // A parameter is kept when one of two things holds. Either one of its rules is linked
            // to this process with no actual value yet for the parameter's code, or the rule is a
            // meta-rule whose type is among the process's rule types. For example, if process 7
            // has rule types {A}, a parameter on a type-A meta-rule is listed even though that
            // rule is not linked to process 7.
            return GetParamViewItems(prmRepo.Queryable
                .Where(p => !p.IsCalculated && p.Rules.Any(r =>
                            r.Processes.Any(pr => pr.Process.Id == pId && !pr.ActualParamValues.ContainsKey(p.Code)) ||
                            (r.IsMetaRule && processRuleTypes.Contains(r.RuleType)))));
        }

        public static IReadOnlyList<ParamViewItem> GetParamViewItemsForProc2RuleVs(object proc2rules)
        {
            // Any input that is not an IList of CashRcnProcess2RuleV, null included, yields an
            // empty list.
            return proc2rules is IList<CashRcnProcess2RuleV> prs
                ? GetParamViewItemsForProc2Rules(prs.Select(x => x.Id).ToArray())
                : Array.Empty<ParamViewItem>();
        }

        public static IReadOnlyList<ParamViewItem> GetParamViewItemsForProc2Rules(long[] proc2ruleIds)
        {
            if (proc2ruleIds == null)
            {
                return Array.Empty<ParamViewItem>();
            }

            var prmRepo = IocContainer.Get<IRepository<CashRcnPrm, long>>();
            // Links are matched by their own ids, and parameters that already have actual values
            // are not filtered out here.
            return GetParamViewItems(prmRepo.Queryable.Where(p => !p.IsCalculated && p.Rules.Any(r => r.Processes.Any(pr => proc2ruleIds.Contains(pr.Id)))));
        }

        public static IReadOnlyList<ParamViewItem> GetParamViewItemsForRules(long[] ruleIds)
        {
            if (ruleIds == null)
            {
                return Array.Empty<ParamViewItem>();
            }

            var prmRepo = IocContainer.Get<IRepository<CashRcnPrm, long>>();
            // An empty array is not caught by the null check; it runs the query and returns an
            // empty list because no rule matches.
            return GetParamViewItems(prmRepo.Queryable.Where(p => !p.IsCalculated && p.Rules.Any(r => ruleIds.Contains(r.Id))));
        }

        public static IReadOnlyList<ParamViewItem> GetParamViewItemsForRule(object ruleId)
        {
            if (ruleId == null)
            {
                return Array.Empty<ParamViewItem>();
            }

            var rId = (long)ruleId;
            var prmRepo = IocContainer.Get<IRepository<CashRcnPrm, long>>();
            // Meta-rules are excluded, so passing a meta-rule's id returns no parameters.
            return GetParamViewItems(prmRepo.Queryable.Where(p => !p.IsCalculated && p.Rules.Any(r => r.Id == rId && !r.IsMetaRule)));
        }

        public static IReadOnlyList<ParamViewItem> GetParamViewItems(IQueryable<CashRcnPrm> prmQuery)
        {
            if (prmQuery == null)
            {
                return Array.Empty<ParamViewItem>();
            }

            // The projection is part of the query, and ToList runs it once to return a
            // materialized list.
            return prmQuery
                .Select(p => new ParamViewItem
                {
                    Name = p.Code,
                    PrmType = p.PrmType,
                    PropertyPath = p.PropertyPath,
                    Text = p.Name,
                    AllowMultipleValue = p.AllowMultipleValue
                })
                .ToList();
        }
    }
}
