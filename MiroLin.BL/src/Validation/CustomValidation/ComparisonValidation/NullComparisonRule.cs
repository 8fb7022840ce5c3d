/*
 * A rule used as a condition in a conditional chain; it holds when the nullness of the property
 * value matches the flag given at construction, and it supplies no attribute of its own.
 */
using System;
using System.Linq.Expressions;
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace MiroLin.BL.Validation.CustomValidation.ComparisonValidation
{
    /// <summary>Condition of a conditional chain: the property is null (isNull) or is not null (!isNull).</summary>
    public class NullComparisonRule<T, TProperty> : PropertyRule<T, TProperty> where T : class
    {
        private readonly bool _isNull;

        public NullComparisonRule(Expression<Func<T, TProperty>> property, bool isNull)
            : base(property)
        {
            _isNull = isNull;
        }

        /// <summary>
        /// No attribute is returned; the rule acts only through IsValid.
        /// </summary>
        public override BaseAttribute GetAttribute() => null;

        public override bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext) => (value == null) == _isNull;
    }
}
