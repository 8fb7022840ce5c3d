/*
 * Builds a fluent chain of validation constraints for one property of T. Each method creates a
 * validator attribute and hands it to the base class's AddWithConstraintsChain, which returns the
 * chain so further constraints can be added. The comparison, null and emptiness attributes are
 * bound to the stored property expression through SetProperty. The Satisfy overloads wrap a
 * delegate and add it without that binding.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation.CustomValidation.EmptinessValidation;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Cfg.Loquacious.Impl;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using NHibernate.Validator.Util;


namespace MiroLin.BL.Validation.CustomValidation.ComparisonValidation
{
    public class ComparisonConstraints<T, TProperty> : BaseConstraints<IComparisonConstraints<T, TProperty>>, IComparisonConstraints<T, TProperty> where T : class
    {
        /// <summary>
        /// The base constructor only receives the member decoded from this expression, so the
        /// expression itself is kept here for binding each attribute created later.
        /// </summary>
        private readonly Expression<Func<T, TProperty>> _property;

        public ComparisonConstraints(IConstraintAggregator parent, Expression<Func<T, TProperty>> property)
            : base(parent, TypeUtils.DecodeMemberAccessExpression(property))
        {
            _property = property;
        }

        public IChainableConstraint<IComparisonConstraints<T, TProperty>> Compare(Relation relation, IComparable value)
        {
            // Passes false as the third argument, whereas ComparisonRule passes true to the same
            // constructor.
            var attribute = new ComparisonAttribute(relation, value, false);
            attribute.SetProperty(_property);

            return AddWithConstraintsChain(attribute);
        }

        /// <summary>
        /// Nullable and NotNullable share this path and differ only in the flag: Nullable passes
        /// true, NotNullable passes false.
        /// </summary>
        private IChainableConstraint<IComparisonConstraints<T, TProperty>> GetNullableConstraintsChain(bool isNull = true)
        {
            var attribute = new NullComparisonAttribute(isNull);
            attribute.SetProperty(_property);

            return AddWithConstraintsChain(attribute);
        }

        public IChainableConstraint<IComparisonConstraints<T, TProperty>> NotNullable()
        {
            return GetNullableConstraintsChain(false);
        }

        public IChainableConstraint<IComparisonConstraints<T, TProperty>> Nullable()
        {
            return GetNullableConstraintsChain();
        }

        public IChainableConstraint<IComparisonConstraints<T, TProperty>> NotNullableAndNotEmpty()
        {
            // Uses one EmptyAttribute constructed with false rather than chaining a NotNullable
            // constraint with a separate emptiness check.
            var attribute = new EmptyAttribute(false);
            attribute.SetProperty(_property);

            return AddWithConstraintsChain(attribute);
        }

        /// <summary>
        /// This overload's delegate receives the validator context along with the property value.
        /// </summary>
        public IChainableConstraint<IComparisonConstraints<T, TProperty>> Satisfy(Func<TProperty, IConstraintValidatorContext, bool> isValidDelegate)
        {
            var attribute = new DelegatedValidatorAttribute(new DelegatedConstraint<TProperty>(isValidDelegate));

            return AddWithConstraintsChain(attribute);
        }

        /// <summary>
        /// This overload's delegate sees only the property value.
        /// </summary>
        public IChainableConstraint<IComparisonConstraints<T, TProperty>> Satisfy(Func<TProperty, bool> isValidDelegate)
        {
            var attribute = new DelegatedValidatorAttribute(new DelegatedSimpleConstraint<TProperty>(isValidDelegate));

            return AddWithConstraintsChain(attribute);
        }
    }
}
