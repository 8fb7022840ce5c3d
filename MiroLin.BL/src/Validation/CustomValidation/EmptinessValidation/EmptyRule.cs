using System;
using System.Linq.Expressions;
using NHibernate.Validator.Engine;
using MiroLin.Tools;

namespace MiroLin.BL.Validation.CustomValidation.EmptinessValidation
{
	/// <summary>
	/// Rule for EmptyAttribute
	/// </summary>
	/// <typeparam name="T">Class</typeparam>
	/// <typeparam name="TProperty">Property</typeparam>
	public class EmptyRule<T, TProperty> : Core.PropertyRule<T, TProperty> where T : class
	{
		/// <summary>
		/// The attribute holds the flag and the property; the rule hands validation to it.
		/// </summary>
		readonly EmptyAttribute _attribute;

		/// <summary>Constructs EmptyRule that in fact can not used outside this class' succesors</summary>
		protected EmptyRule()
		{
		}

		/// <summary>Constructs EmptyRule</summary>
		/// <param name="property">Lambda expression which defines class/property to be validated</param>
		/// <param name="isEmpty">Force to be empty (true) of non empty (false)</param>
		public EmptyRule(Expression<Func<T, TProperty>> property, bool isEmpty = true)
		{
			Property = property;
			_attribute = new EmptyAttribute(isEmpty);
			// The property must be set before the attribute checks values, because null checks
			// look up its type.
			_attribute.SetProperty(Property);
			// Instance-rule status follows EmptyAttribute, since the rule checks a single property
			// value.
			IsInstanceRule = _attribute.GetType().IsInstanceAttribute();
		}

		/// <inheritdoc />
		public override Core.BaseAttribute GetAttribute()
		{
			return _attribute;
		}

		/// <inheritdoc />
		public override bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext)
		{
			return _attribute.IsValid(value, constraintValidatorContext);
		}
	}
}
