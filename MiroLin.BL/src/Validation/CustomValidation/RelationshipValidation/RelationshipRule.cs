using System;
using System.Linq.Expressions;
using NHibernate.Validator.Engine;
using MiroLin.Tools;

namespace MiroLin.BL.Validation.CustomValidation.RelationshipValidation
{
	/// <summary>
	/// Rule for RelationshipAttribute
	/// </summary>
	/// <typeparam name="T">Class</typeparam>
	/// <typeparam name="TProperty1">Property being checked</typeparam>
	/// <typeparam name="TProperty2">Property being compared with</typeparam>
	public class RelationshipRule<T, TProperty1, TProperty2> : Core.PropertyRule<T, TProperty1> where T : class
	{
		/// <summary>
		/// Holds the property pair and relation; every IsValid call wraps it in a class-level
		/// attribute.
		/// </summary>
		readonly RelationshipAttribute _attribute;

		/// <summary>Constructs RelationshipRule that in fact can not used outside this class' succesors</summary>
		protected RelationshipRule()
		{
		}

		/// <summary>Constructs RelationshipRule</summary>
		/// <param name="property1">Lambda expression which defines class/property to be validated</param>
		/// <param name="relation">Relation (comparison)</param>
		/// <param name="property2">Lambda expression which defines class/property to be compared with</param>
		/// <exception cref="ArgumentException">Thrown in case types of comparing properties are not comparable</exception>
		public RelationshipRule(Expression<Func<T, TProperty1>> property1, Core.Relation relation, Expression<Func<T, TProperty2>> property2)
		{
			// Same type check as RelationshipAttribute.SetProperty, done here so a bad pair fails
			// when the rule is built.
			var type1 = typeof(TProperty1);
			var type2 = typeof(TProperty2);
			if (!type1.IsImplementInterface(typeof(IComparable)))
				if (Core.RelationHelper.IsNotNulableProperty(type1) || (!type2.IsImplementInterface(typeof(IComparable)) && Core.RelationHelper.IsNotNulableProperty(type2)))
					throw new ArgumentException("Property types should be either comparable or nullable comparable");

			// SetProperty repeats the check and records both expressions and the compared name.
			_attribute = new RelationshipAttribute(relation);
			_attribute.SetProperty(property1, property2);
			// Instance-rule status follows the class attribute, because validation runs against
			// the whole entity.
			IsInstanceRule = typeof(ClassRelationshipAttribute).IsInstanceAttribute();
		}

		/// <inheritdoc />
		public override Core.BaseAttribute GetAttribute()
		{
			return _attribute;
		}

		/// <inheritdoc />
		public override bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext)
		{
			// A new validator per call keeps no state between validations.
			var validator = new RelationshipValidator();
			validator.Initialize(new ClassRelationshipAttribute(_attribute));
			return validator.IsValid(value, constraintValidatorContext);
		}
	}
}
