/*
 * Collects validation rules in order, each tagged with an And or Or operator and the current group
 * index, for ConditionalValidator to fold into one result. The condition methods return the chain
 * for fluent calls; the Final variants add their rule and then advance the group index, so the
 * next rule opens a new group.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace MiroLin.BL.Validation.CustomValidation.ConditionalValidation;

/// <summary>
/// Builds groups of rules; each Final call closes the current group, so later rules start a new
/// group index.
/// </summary>
public class ConditionalChain : IConditionalChain
{
    /// <summary>
    /// Returns a copy, so callers cannot change the chain's list.
    /// </summary>
    public IList<RuleGroup> RuleGroups => new List<RuleGroup>(_ruleGroups);

    private readonly List<RuleGroup> _ruleGroups = new();
    /// <summary>
    /// Starts at 0 and rises by one after each Final call; rules added in between share one group
    /// number.
    /// </summary>
    private int _currentConditionGroup;

    public static ConditionalChain Create()
    {
        return new ConditionalChain();
    }

    protected IValidationRule AndRule(IValidationRule nextRule)
    {
        if (nextRule == null)
            throw new ArgumentNullException("nextRule");
        // The operator is stored on the rule object itself, so one rule instance added twice ends
        // with the last operator set.
        nextRule.ConditionalOperator = ConditionalOperator.And;
        _ruleGroups.Add(new RuleGroup(_currentConditionGroup, nextRule));
        return nextRule;
    }

    protected IValidationRule OrRule(IValidationRule nextRule)
    {
        if (nextRule == null)
            throw new ArgumentNullException("nextRule");
        nextRule.ConditionalOperator = ConditionalOperator.Or;
        _ruleGroups.Add(new RuleGroup(_currentConditionGroup, nextRule));
        return nextRule;
    }

    public IConditionalChain AndCondition(IValidationRule rule)
    {
        AndRule(rule);
        return this;
    }

    public IConditionalChain AndFinalCondition(IValidationRule rule)
    {
        AndCondition(rule);
        // Example: AndCondition(a), AndFinalCondition(b), OrCondition(c) gives groups 0, 0 and 1.
        _currentConditionGroup++;
        return this;
    }
    
    public IConditionalChain OrCondition(IValidationRule rule)
    {
        OrRule(rule);
        return this;
    }

    public IConditionalChain OrFinalCondition(IValidationRule rule)
    {
        OrRule(rule);
        _currentConditionGroup++;
        return this;
    }
}
