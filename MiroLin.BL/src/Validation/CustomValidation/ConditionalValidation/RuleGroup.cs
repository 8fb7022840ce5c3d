/*
 * Pairs a rule with a group number in a value type whose equality compares only the group number
 * and the rule's IsInstanceRule and ConditionalOperator, so different rules that share those
 * values count as equal keys.
 */
using System;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace MiroLin.BL.Validation.CustomValidation.ConditionalValidation
{
    public struct RuleGroup : IEquatable<RuleGroup>
    {
        public RuleGroup(int group, IValidationRule rule)
        {
            Group = group;
            Rule = rule;
        }

        public int Group { get; }

        public IValidationRule Rule { get; }

        public override bool Equals(object obj)
        {
            if (obj is RuleGroup ruleGroup)
            {
                return Equals(ruleGroup);
            }
            return false;
        }

        public bool Equals(RuleGroup other)
        {
            // A null Rule equals only another null Rule, because each lifted comparison of null
            // against a value is false.
            return Group == other.Group
                   && Rule?.IsInstanceRule == other.Rule?.IsInstanceRule
                   && Rule?.ConditionalOperator == other.Rule?.ConditionalOperator;
        }

        public override int GetHashCode()
        {
            // Hashes exactly the three values Equals compares, so equal instances always produce
            // equal hash codes.
            return (Group, Rule?.IsInstanceRule, Rule?.ConditionalOperator).GetHashCode();
        }

        public static bool operator ==(RuleGroup left, RuleGroup right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(RuleGroup left, RuleGroup right)
        {
            return !(left == right);
        }
    }
}
