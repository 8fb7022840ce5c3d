/*
 * Evaluates a class-level conditional chain against an entity for NHibernate Validator. Initialize
 * copies the rule groups, message and reported property name from a ClassConditionalAttribute.
 * IsValid then runs the rules, combines their results by group and by each rule's
 * ConditionalOperator, and adds a single error with the stored message when the whole chain fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Validator.Engine;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace MiroLin.BL.Validation.CustomValidation.ConditionalValidation;

public class ConditionalValidator : IInitializableValidator<ClassConditionalAttribute> 
{
    private IList<RuleGroup> _ruleGroups = null!;
    private string _message = null!;
    private string? _propertyName;

    public void Initialize(ClassConditionalAttribute parameters)
    {
        if (parameters == null)
        {
            throw new ArgumentNullException("parameters");
        }
        _ruleGroups = parameters.ConditionalChain!.RuleGroups!;
        // Uses the attribute's own property if one is set. Otherwise it takes the property of the
        // last rule in the chain, read from a public Property expression found by reflection, or
        // null if that rule has none.
        if (!string.IsNullOrEmpty(parameters.Property))
        {
            _propertyName = parameters.Property;
        }
        else
        {
            _propertyName = parameters.ConditionalChain?.RuleGroups
                ?.Select(rg => rg.Rule) // Извлекаем Rule из каждого RuleGroup
                .ToList()             // Преобразуем в список для дальнейшей обработки
                .Select(SelectPropertyName)
                .ToList()?.LastOrDefault();
        }
        _message = parameters.Message;
    }

    static string SelectPropertyName(IValidationRule r)
    {
        if (r.GetType().GetProperty("Property")?.GetValue(r) is not System.Linq.Expressions.Expression property)
        {
            return null;
        }
        return BaseAttribute.GetPropertyFromExpr(property);
    }
    
    public bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext)
    {
        if (constraintValidatorContext == null)
            throw new ArgumentNullException("constraintValidatorContext");
        // Gives the individual rules a separate context, so their errors stay out of the caller's
        // context and only _message is reported.
        ConstraintValidatorContext objSavedState = new(_propertyName, constraintValidatorContext.DefaultErrorMessage);
        constraintValidatorContext.DisableDefaultError();
        
        // Anything that is not an entity, including null, passes.
        if (value is not IEntity)
            return true;

        // An empty chain counts as a failure.
        if (_ruleGroups.Count == 0)
        {
            constraintValidatorContext.AddInvalid(_message, _propertyName);
            return false;
        }
        
        var ruleGroup = _ruleGroups[0];
        var ruleResult = IsRuleValid(ruleGroup.Rule, value, objSavedState);
        var rulesCount = _ruleGroups.Count;

        if (rulesCount == 1)
        {
            if (!ruleResult)
                constraintValidatorContext.AddInvalid(_message, _propertyName);

            return ruleResult;
        }

        //Conditional chain
        var currentGroup = ruleGroup.Group;
        var currentCondOper = ConditionalOperator.And;

        bool groupResult = true;
        // Example with rules A and B in group 1, then C (Or) and D (And) in group 2. After B,
        // ruleResult is A&&B. At C the group changes: groupResult becomes A&&B, the operator
        // becomes Or, and because C is not last in its group, ruleResult becomes (A&&B)||C. D then
        // gives ((A&&B)||C)&&D, and the final result is (A&&B) || that.
        for (int i = 1; i < rulesCount; i++)
        {
            ruleGroup = _ruleGroups[i];
            var validationRule = ruleGroup.Rule;

            //если это правила из текущей группы и у них AND отношение,
            //то сразу проверяем их иначе GroupOr следующему правилу...!
            if (ruleGroup.Group == currentGroup && (validationRule.ConditionalOperator == ConditionalOperator.And))
            {
                // Short-circuits, so once the running result is false, later rules of the group
                // are not evaluated.
                ruleResult = ruleResult && IsRuleValid(validationRule, value, objSavedState);
            }
            else
            {
                //combine grouped conditions
                groupResult = CombineConditions(currentCondOper, groupResult, ruleResult);
                currentCondOper = validationRule.ConditionalOperator;
                // When the next rule belongs to another group, or none follows, this rule is
                // evaluated alone; otherwise it is joined to groupResult by its own operator.
                ruleResult = IsLastInGroup(i, ruleGroup.Group, rulesCount) ?
                        IsRuleValid(validationRule, value, objSavedState) :
                        currentCondOper == ConditionalOperator.And ?
                        (groupResult && IsRuleValid(validationRule, value, objSavedState)) :
                        (groupResult || IsRuleValid(validationRule, value, objSavedState));

                currentGroup = ruleGroup.Group;
            }
        }

        if (CombineConditions(currentCondOper, groupResult, ruleResult))
        {
            return true;
        }
        else
        {
            constraintValidatorContext.AddInvalid(_message, _propertyName);
            return false;
        }
    }

    private bool IsLastInGroup(int currentIndex, int currentGroup, int ruleGroupsCount)
    {
        return (currentIndex != ruleGroupsCount - 1) ?
                (_ruleGroups[currentIndex + 1].Group != currentGroup) : true;
    }

    private static bool CombineConditions(ConditionalOperator condOperator, bool operand1, bool operand2)
    {
        return (condOperator == ConditionalOperator.And) ? operand1 && operand2 : operand1 || operand2;
    }

    private static bool IsRuleValid(IValidationRule rule, object entity ,IConstraintValidatorContext constraintValidatorContext)
    {
        // Instance rules get the whole entity. Property rules get the property's value when the
        // entity's type, or the base type of an NHibernate proxy, equals the rule's ContainerType;
        // otherwise the entity itself is passed on.
        if (rule.IsInstanceRule)
            return rule.IsValid(entity, constraintValidatorContext);
        object val = entity;
        if (entity != null)
        {
            Type entityType = entity.GetType();
            var propertyRule = (IPropertyRule) rule;
            if (entityType.IsNHibProxy() && entityType.BaseType == propertyRule.ContainerType
                || entityType == propertyRule.ContainerType)
                val = propertyRule.GetPropertyValue(entity);
        }
        return rule.IsValid(val, constraintValidatorContext);
    }
}
