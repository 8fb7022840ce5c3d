/*
 * Wraps a ComparisonAttribute as a validation rule for one property of T. The constructor checks
 * the comparison value against TProperty, builds the attribute and binds it to the property
 * expression. IsValid rebinds the attribute to the current Property before delegating the check to
 * it.
 */
using System;
using System.Linq.Expressions;
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tools;


namespace MiroLin.BL.Validation.CustomValidation.ComparisonValidation
{
    public class ComparisonRule<T, TProperty> : PropertyRule<T, TProperty> where T : class
    {
        private readonly ComparisonAttribute _attribute;

        /// <summary>
        /// Leaves _attribute unset, so GetAttribute returns null for instances built this way.
        /// </summary>
        protected ComparisonRule()
        {
            
        }

        public ComparisonRule(Expression<Func<T, TProperty>> property, Relation relation, IComparable value)
            : base(property)
        {
            // The type check runs before any field is assigned or the attribute is built.
            ComparisonAttribute.PropertyTypeCheck(typeof(TProperty), value);

            Property = property;
            _attribute = new ComparisonAttribute(relation, value, true);
            _attribute.SetProperty(property);
            IsInstanceRule = TypeExts.IsInstanceAttribute(typeof(ComparisonAttribute));
        }

        public override BaseAttribute GetAttribute()
        {
            return _attribute;
        }

        public override bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext)
        {
            // Rebinds on every call because Property can hold a different expression from the one
            // bound in the constructor.
            _attribute.SetProperty(Property);
            return _attribute.IsValid(value, constraintValidatorContext);
        }
    }
}
