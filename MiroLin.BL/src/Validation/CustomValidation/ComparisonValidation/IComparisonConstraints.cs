/*
 * Declares a fluent constraint set for a property of T, covering comparison with a value,
 * nullness, emptiness and custom predicates, and an attribute that checks nullness.
 * NullComparisonAttribute.IsValid passes when the value's nullness matches IsNull; otherwise it
 * reports its own Message on Property.
 */
using System;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace MiroLin.BL.Validation.CustomValidation.ComparisonValidation
{
	public interface IComparisonConstraints<T, TProperty> : IConstraints where T : class
	{
		IChainableConstraint<IComparisonConstraints<T, TProperty>> Compare(Relation relation, IComparable value);
		IChainableConstraint<IComparisonConstraints<T, TProperty>> NotNullable();
		IChainableConstraint<IComparisonConstraints<T, TProperty>> Nullable();
		IChainableConstraint<IComparisonConstraints<T, TProperty>> NotNullableAndNotEmpty();
		IChainableConstraint<IComparisonConstraints<T, TProperty>> Satisfy(Func<TProperty, IConstraintValidatorContext, bool> isValidDelegate);
		IChainableConstraint<IComparisonConstraints<T, TProperty>> Satisfy(Func<TProperty, bool> isValidDelegate);
	}

	/// <summary> Requires the property to be null (isNull) or not null. </summary>
	[Serializable]
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
	public sealed class NullComparisonAttribute : BaseAttribute, NHibernate.Validator.Engine.IValidator
	{
		public NullComparisonAttribute(bool isNull) { IsNull = isNull; }

		public bool IsNull { get; }

		/// <summary>
		/// Returns null when the container type or property name is missing; otherwise it fills
		/// SR.ShouldbeEmptyOr with the localized property name and, only when IsNull is false,
		/// SR.Not, formatted with the invariant culture.
		/// </summary>
		protected override string GetErrorMessage()
			=> _containerType == null || string.IsNullOrWhiteSpace(Property) ? null
				: string.Format(Tools.Cult.Inv(), SR.ShouldbeEmptyOr, GetPropertyLoc(_containerType, Property), IsNull ? string.Empty : SR.Not);

		public bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext)
		{
			// Example: IsNull true and value null gives true == true, valid; IsNull false and
			// value null gives true == false, invalid.
			if ((value == null) == IsNull)
				return true;
			// The default error is turned off first, so only the message added next is reported
			// for the property.
			constraintValidatorContext.DisableDefaultError();
			constraintValidatorContext.AddInvalid(Message, Property);
			return false;
		}
	}
}
