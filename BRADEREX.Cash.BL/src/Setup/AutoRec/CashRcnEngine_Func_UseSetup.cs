/*
 * Expands every process rule marked UseSetup into concrete rules built from correspondence setup,
 * and passes the other rules through unchanged. The account's identification rules are loaded by
 * account, branch, bank or country, with a fallback to generic rules. The most specific level that
 * has rules is then picked. For each setup rule, each qualifying correspondence row yields a copy
 * of the rule. That copy gets grouping settings, group record conditions, grouping scripts and
 * parameter values taken from the row. When no identification rules apply at either stage, the
 * result is empty, so even the non-setup rules are dropped.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
  using System;
  using System.Collections.Generic;
  using System.Collections.Immutable;
  using System.Diagnostics;
  using System.Globalization;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Runtime;
  using BRADEREX.Cash.BL.Data.CorrespondenceTable;
  using BRADEREX.GeneralSetup.BL;
  using NHibernate.Linq;
  using MiroLin.BL;
  using MiroLin.BL.NhibTune.IdGenerators;
  using MiroLin.Tech.BL;
  using MiroLin.Tech.BL.RecEngine;
  using MiroLin.Tools;

  using BnkFlow = BRADEREX.Cash.BL.Data.RcnBnkFlowResult;
  using Flow = BRADEREX.Cash.BL.Data.CashFlow;
  using Bnk = BRADEREX.Cash.BL.Data.BankTransaction;
  using RcnBnkFlow2Bnk = BRADEREX.Cash.BL.Data.RcnBnkFlow2Bnk;
  using RcnBnkFlow2Flow = BRADEREX.Cash.BL.Data.RcnBnkFlow2Flow;
  using BnkPrm = BRADEREX.Cash.BL.Data.BankTransaction;
  using FlwPrm = BRADEREX.Cash.BL.Data.CashFlow;
  using ProcessPrm = CashRcnProcessParams;
  using AutoRecProcess = CashRcnProcess;
  using AutoRecProcessRule = CashRcnProcess2Rule;
  using ProcessLocallPrm = CashRcnProcess2Params;
  using AutoRecRule = CashRcnRule;
  using AutoRecRulePrm = CashRcnPrm;
  using AutoRecRuleElement = CashRcnRuleElement;

  public partial class CashRcnEngine
  {
    /// <summary>
    /// Setup Rules and ther corresponding Document Types 
    /// </summary>
    protected override IReadOnlyCollection<AutoRecProcessRule> UseSetup(
        IReadOnlyCollection<AutoRecProcessRule> rules, string accId)
    {

      if (rules == null)
        throw new ArgumentNullException(nameof(rules));
      // Rules that are not setup rules go straight into the result set, and the generated rules
      // are later added to the same set.
      var list = new HashSet<AutoRecProcessRule>(rules.Where(x => x.Rule.StatementRelation != StatementRelation.UseSetup));

      // Only these setup rules are expanded; their own instances never reach the result.
      List<AutoRecProcessRule> ruleListIs =
          new List<AutoRecProcessRule>(rules.Where(x => x.Rule.StatementRelation == StatementRelation.UseSetup));

      this.LogAdd("Setup rules [" + ruleListIs.Count.ToStringInvariant() + "] found");

      // accId must parse as a long. If no account matches, acc and the branch, bank and country
      // derived from it are all null.
      var acc = IocContainer.Get<IRepository<Account2Cash, long>>().Queryable.FirstOrDefault(a => a.Id == long.Parse(accId));
      var accBr = ((Account)acc?.Master.GetUnproxied())?.Branch;
      var accBnk = ((Account)acc?.Master.GetUnproxied())?.Branch.Bank;
      var accCry = ((Account)acc?.Master.GetUnproxied())?.Branch.Country;

      // The filter matches identification rules tied to the account, its branch, its bank or its
      // country, joined through CombineORIdExpression.
      Expression<Func<Btc2FlowCorrespondenceIdentificRule, bool>> accrestrictions = null;

      if (acc != null)
        accrestrictions = x => x.Account.Id == acc.Id;
      if (accBr != null)
        accrestrictions = accrestrictions.CombineORIdExpression(x => x.BankBranch.Id == accBr.Id);
      if (accBnk != null)
        accrestrictions = accrestrictions == null
            ? (Expression<Func<Btc2FlowCorrespondenceIdentificRule, bool>>)(x => x.Bank.Id == accBnk.Id)
            : accrestrictions.CombineORIdExpression(x => x.Bank.Id == accBnk.Id);
      if (accCry != null)
        accrestrictions = accrestrictions == null
            ? (Expression<Func<Btc2FlowCorrespondenceIdentificRule, bool>>)(x => x.Country.Id == accCry.Id)
            : accrestrictions.CombineORIdExpression(x => x.Country.Id == accCry.Id);
      // With no account data to filter on, this predicate matches nothing, so the query returns no
      // rows and the generic fallback below takes over.
      if (accrestrictions == null)
        accrestrictions = _ => false;

      List<Btc2FlowCorrespondenceIdentificRule> identificRules = IocContainer.Get<IBtc2FlowCorrespondenceIdentificRuleRepository>().Queryable.Where(accrestrictions).ToList();

      // Fallback: when nothing matched the account, only rules with neither bank nor country are
      // used.
      identificRules = identificRules.IsNullOrEmpty()
          ? IocContainer.Get<IBtc2FlowCorrespondenceIdentificRuleRepository>().Queryable.Where(x => x.Bank == null && x.Country == null)
                                                .ToList()
          : identificRules;
      if (identificRules.IsNullOrEmpty())
      {
        this.LogAdd("Correspondence rules not found");
        // Clearing also discards the non-setup rules, so the caller receives an empty collection.
        list.Clear();
        return list;
      }

      // Chooses the most specific level that has rules: account first, then branch rules with no
      // account, then bank rules with no branch, then country rules with no bank, then generic
      // rules. For example, an account with no rule of its own but a branch rule uses only the
      // branch rules.
      var accountRules = identificRules.Where(x => acc != null && x.Account?.Id == acc.Id).ToList();
      accountRules = accountRules.IsNullOrEmpty() && accBr != null
          ? identificRules.Where(x => x.BankBranch?.Id == accBr.Id && x.Account == null).ToList()
          : accountRules;
      accountRules = accountRules.IsNullOrEmpty() && accBnk != null
          ? identificRules.Where(x => x.Bank?.Id == accBnk.Id && x.BankBranch == null).ToList()
          : accountRules;
      accountRules = accountRules.IsNullOrEmpty() && accCry != null
          ? identificRules.Where(x => x.Country?.Id == accCry.Id && x.Bank == null).ToList()
          : accountRules;
      accountRules = accountRules.IsNullOrEmpty()
          ? identificRules.Where(x => x.Country == null && x.Bank == null).ToList()
          : accountRules;
      if (accountRules.IsNullOrEmpty())
      {
        // As above, an empty result is returned, not the pass-through rules.
        this.LogAdd("Correspondence rules for executed account not found");
        list.Clear();
        return list;
      }

      // Output size is setup rules × chosen identification rules × qualifying rows of each
      // correspondence.
      foreach (var ruleis in ruleListIs)
      {
        var correspondenceList = accountRules.Select(x => x.Correspondence);
        foreach (var correspondence in correspondenceList)
        {
          // Only rows whose ids appear in this result for the account and rule type are kept. It
          // is fetched again for every correspondence.
          var corrIdsWithEntries = GetCorrespondenceIdsWithEntries(accId, ruleis.Rule.RuleType);

          // Generation rules take rows of Generation type that carry the AutomaticGen flag. Other
          // rule types take rows that are of Reconciliation type or whose ApplicableInRec equals
          // AutomaticRec.
          List<Btc2FlowCorrespondenceRow> correspondenceRows = ruleis.Rule.RuleType == RuleType.Generation
              ? correspondence.Correspondences.AsEnumerable()
                .Where(c => c.CorrespondenceType == CorrespondenceType.Generation
                             && c.ApplicableInGen.HasFlags(CorrespondenceApplicabilityGen.AutomaticGen)
                             && corrIdsWithEntries.Contains(c.Id))
                .ToList()
              : correspondence.Correspondences.AsEnumerable()
                .Where(c => (c.CorrespondenceType == CorrespondenceType.Reconciliation
                              || c.ApplicableInRec == CorrespondenceApplicabilityRec.AutomaticRec)
                             && corrIdsWithEntries.Contains(c.Id))
                .ToList();
          this.LogAdd("Setup rules correspondences [" + correspondenceRows.Count.ToStringInvariant() + "] found");

          foreach (var correspondenceRow in correspondenceRows)
          {
            // A fresh rule per row, with the setup rule's identity and settings, so that the
            // grouping changes below stay off the setup rule itself.
            var criteFlow = new AutoRecRule()
            {
              Id = ruleis.Rule.Id,
              Code = ruleis.Rule.Code,
              Description = ruleis.Rule.Description,
              CopyScheme = ruleis.Rule.CopyScheme,
              Elements = ruleis.Rule.Elements,
              IsMetaRule = ruleis.Rule.IsMetaRule,
              IsSimplifiedRule = ruleis.Rule.IsSimplifiedRule,
              Params = ruleis.Rule.Params,
              Processes = ruleis.Rule.Processes,
              RuleType = ruleis.Rule.RuleType,
              StatementRelation = ruleis.Rule.StatementRelation,
              Ver = ruleis.Rule.Ver
            };

            // Keeps the setup rule's process and order, so each generated rule runs in its place.
            var processRule = new AutoRecProcessRule()
            {
              Process = ruleis.Process,
              Rule = criteFlow,
              Order = ruleis.Order
            };

            // The left side of a correspondence row drives Ent1, and the right side drives Ent2.
            criteFlow.Grouping.Clear();
            if (correspondenceRow.LeftGroupingType == CorrespondenceGroupingType.One)
              processRule.Rule.Ent1GroupingType = RcnRuleGroupingType.One;
            if (correspondenceRow.LeftGroupingType == CorrespondenceGroupingType.Group)
            {
              processRule.Rule.Ent1GroupingType = RcnRuleGroupingType.Group;
              processRule.Rule.UseSmartGrouping = correspondenceRow.UseSmartGrouping;
              processRule.Rule.MaxGroupCapacity = correspondenceRow.MaxGroupCapacity;
            }

            // Exact grouping adds one condition per left map id, numbered from 1. For example, ids
            // 4 and 9 give conditions 1 and 2 with scripts "{SimplCrBnkTp} = 4" and
            // "{SimplCrBnkTp} = 9".
            if (correspondenceRow.LeftGroupingType == CorrespondenceGroupingType.Exact)
            {
              processRule.Rule.Ent1GroupingType = RcnRuleGroupingType.Exact;
              byte i = 1;
              var d = correspondenceRow.LeftMap.Select(x => x.Id);
              foreach (var s in d)
              {
                processRule.Rule.GrpRecordCond.Add(new GroupRecordCond()
                {
                  IsEnt1 = true,
                  IsAdvanced = false,
                  Num = i++,
                  Script = "{SimplCrBnkTp} = " + s.ToStringInvariant()
                });
              }
            }

            if (correspondenceRow.RightGroupingType == CorrespondenceGroupingType.One)
              processRule.Rule.Ent2GroupingType = RcnRuleGroupingType.One;
            // When both sides are Group, the values are set twice from the same row, so they are
            // the same.
            if (correspondenceRow.RightGroupingType == CorrespondenceGroupingType.Group)
            {
              processRule.Rule.Ent2GroupingType = RcnRuleGroupingType.Group;
              processRule.Rule.UseSmartGrouping = correspondenceRow.UseSmartGrouping;
              processRule.Rule.MaxGroupCapacity = correspondenceRow.MaxGroupCapacity;
            }

            // Mirrors the left Exact case for Ent2, matching the cash type criterion against each
            // right map id.
            if (correspondenceRow.RightGroupingType == CorrespondenceGroupingType.Exact)
            {
              processRule.Rule.Ent2GroupingType = RcnRuleGroupingType.Exact;
              byte k = 1;
              var cashMap = correspondenceRow.RightMap.Select(x => x.Id);
              foreach (int cashCode in cashMap)
              {
                processRule.Rule.GrpRecordCond.Add(new GroupRecordCond()
                {
                  IsEnt1 = false,
                  IsAdvanced = false,
                  Num = k++,
                  Script = "{SimplCrCashTp} = " + cashCode.ToStringInvariant()
                });
              }
            }

            // For a non-One Ent1, every Ent1 criterion except the bank type criterion becomes a
            // grouping script such as "{Name}". This excludes the criterion that the Exact
            // conditions already fix.
            if (processRule.Rule.Ent1GroupingType != RcnRuleGroupingType.One)
            {
              foreach (var c in processRule.Rule.Criterias.Where(x => x.IsEnt1 && x.Name != "SimplCrBnkTp"))
              {
                processRule.Rule.Grouping.Add(new Grouping()
                {
                  Id = LongIdGenerator.GetNext(),
                  IsEnt1 = true,
                  Script = "{" + c.Name + "}"
                });
              }

              // When no Ent1 grouping was produced, a "*" grouping is added so that Ent1 still has
              // one. This entry gets no Id from the generator.
              if (processRule.Rule.Grouping.All(g => !g.IsEnt1))
              {
                processRule.Rule.Grouping.Add(new Grouping() { IsEnt1 = true, IsCorrelated = false, Script = "*" });
              }
            }

            if (processRule.Rule.Ent2GroupingType != RcnRuleGroupingType.One)
            {
              foreach (var c in processRule.Rule.Criterias.Where(x => !x.IsEnt1 && x.Name != "SimplCrCashTp"))
              {
                processRule.Rule.Grouping.Add(new Grouping()
                {
                  Id = LongIdGenerator.GetNext(),
                  IsEnt1 = false,
                  Script = "{" + c.Name + "}"
                });
              }

              // Checks that no Ent2 grouping exists yet. Ent1 groupings may already be in the
              // list.
              if (processRule.Rule.Grouping.All(g => g.IsEnt1))
              {
                processRule.Rule.Grouping.Add(new Grouping() { IsEnt1 = false, IsCorrelated = false, Script = "*" });
              }
            }

            // Generation and reconciliation rules receive their map ids under different parameter
            // names and separators. For example, left ids 3 and 7 become "3, 7" under BnkTp2 here,
            // but "3,7" under BnkTp1 below.
            if (processRule.Rule.RuleType == RuleType.Generation)
            {
              processRule.ActualParamValues.Add("BnkTp2", string.Join(", ", correspondenceRow.LeftMap.Select(x => x.Id).ToArray()));
              processRule.ActualParamValues.Add("FlwCode2", string.Join(", ", correspondenceRow.RightMap.Select(x => x.Id).ToArray()));
            }

            if (processRule.Rule.RuleType == RuleType.Reconciliation)
            {
              processRule.ActualParamValues.Add("BnkTp1", string.Join(",", correspondenceRow.LeftMap.Select(x => x.Id).ToArray()));
              processRule.ActualParamValues.Add("FlwCode1", string.Join(",", correspondenceRow.RightMap.Select(x => x.Id).ToArray()));
            }

            // A zero DiscrAmount adds no DiscrepancyLimit. Otherwise the amount is written with up
            // to three decimals. As a percentage, 2.5 becomes "2.5 * (ABS(CrBnkAmnt)/100)", which
            // scales with the bank amount.
            if (correspondenceRow.DiscrAmount != 0)
            {
              var krit = !correspondenceRow.DiscrIsPercentage
                  ? correspondenceRow.DiscrAmount.ToString("0.###", CultureInfo.InvariantCulture)
                  : correspondenceRow.DiscrAmount.ToString("0.###", CultureInfo.InvariantCulture) + " * (ABS(CrBnkAmnt)/100)";
              processRule.ActualParamValues.Add("DiscrepancyLimit", krit);
            }

            // Each generated rule joins the pass-through rules in the set.
            list.Add(processRule);
          }
        }
      }

      // The result is a HashSet, so callers should order by Order rather than by position.
      return list;
    }
  }
}
