using System;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;

namespace MiroLin.BL.Validation.CustomValidation.RelationshipValidation
{
	/// <summary>
	/// Class that perform the relationship validation defined in a <see cref="ClassRelationshipAttribute"/> instance.
	/// <para>Used for validation on IPersistantObject members. For validation on member (property) use
	/// RelationshipValidationAttribute</para>
	/// </summary>
	public class RelationshipValidator : IInitializableValidator<ClassRelationshipAttribute>
	{
		/// <summary>
		/// These are copied in Initialize and reused on every IsValid call.
		/// </summary>
		private Type _containerType;
		private string _message;
		private string _propertyName;

		/// <summary>
		/// Property be used to get relative comparison opeator for property being set.
		/// </summary>
		public Core.Relation Relation { get; private set; }

		/// <summary>
		/// Lambda expression pointed on property being set from ClassRelationshipAttribute
		/// </summary>
		internal System.Linq.Expressions.LambdaExpression Property1 { get; set; }

		/// <summary>
		/// Lambda expression pointed on property being compared from ClassRelationshipAttribute
		/// </summary>
		internal System.Linq.Expressions.LambdaExpression Property2 { get; set; }

		/// <summary>
		/// Class attribute that defines rule realted
		/// to this validator.
		/// </summary>
		/// <param name="parameters">Validator parameters</param>
		public void Initialize(ClassRelationshipAttribute parameters)
		{
			// Initialize must run before IsValid; Property1 and Property2 come from the attribute
			// and must not be null.
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}

			Relation = parameters.Relation;
			Property1 = parameters.Property1;
			Property2 = parameters.Property2;

			_containerType = parameters.ContainerType;
			_message = parameters.Message;
			_propertyName = parameters.Property;
		}

		/// <summary>
		/// Performs the relationship validation to check if one is <i>smaller</i>, <i>greater</i> or
		/// <i>equal</i> to the other one.
		/// </summary>
		/// <param name="value">Corresponds with the property value of the defined
		/// Property in <see cref="Initialize"/> method.
		/// ("to be checked" property)</param>
		/// <param name="constraintValidatorContext">Validatior context to define validator default message</param>
		/// <returns>True if the value of Property is <i>smaller</i>, <i>greater</i> or
		/// <i>equal</i> than 'PropertyToCompare' property value. Otherwise returns false.</returns>
		public bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext)
		{
			// Values that are not entities, or not of the declaring container type, pass without
			// checking, so the rule only applies where it was declared.
			if (!(value is IEntity) || _containerType?.IsInstanceOfType(value) == false)
				return true;

			if (constraintValidatorContext == null)
			{
				throw new ArgumentNullException("constraintValidatorContext");
			}
			// Both sides are read as object; RelationHelper.Compare decides how mixed or null
			// values compare.
			var propertyToBeChecked = Core.BaseAttribute.GetPropertyValue<object>(value, Property1);
			var propertyToCompare = Core.BaseAttribute.GetPropertyValue<object>(value, Property2);
			if (Core.RelationHelper.Compare(propertyToBeChecked, Relation, propertyToCompare))
				return true;

			// Disable the global message.
			constraintValidatorContext.DisableDefaultError();
			// The error is attached to the checked property, not to the class, so it shows beside
			// that field.
			constraintValidatorContext.AddInvalid(_message, _propertyName);

			return false;
		}
	}
}
