/*
 * Declares the shared vocabulary of the custom validation rules: the comparison relations, how
 * rules are joined, the contracts of rules and property rules, the conditional chain built from
 * rules, the relationship attribute contract and the kinds and outcomes of user validation.
 */
using System;
using NHibernate.Validator.Engine;

namespace MiroLin.BL.Validation.CustomValidation.Core
{
	/// <summary> Relation between a value and the value it is compared with (see RelationHelper.Compare). </summary>
	public enum Relation
	{
		/// <summary>
		/// Each relation comes in four forms, plain and with Nullable before, after or on both
		/// sides. Values are implicit, so GreaterThan is 0 and In is 24, and inserting a member
		/// shifts the number of every later one.
		/// </summary>
		GreaterThan, NullableGreaterThan, GreaterThanNullable, NullableGreaterThanNullable,
		GreaterOrEqualTo, NullableGreaterOrEqualTo, GreaterOrEqualToNullable, NullableGreaterOrEqualToNullable,
		EqualTo, NullableEqualTo, EqualToNullable, NullableEqualToNullable,
		NotEqualTo, NullableNotEqualTo, NotEqualToNullable, NullableNotEqualToNullable,
		LessOrEqualTo, NullableLessOrEqualTo, LessOrEqualToNullable, NullableLessOrEqualToNullable,
		LessThan, NullableLessThan, LessThanNullable, NullableLessThanNullable,
		In,
	}

	/// <summary>
	/// And is 0, so it is the value of any ConditionalOperator left unset.
	/// </summary>
	public enum ConditionalOperator { And, Or }

	public interface IValidationRule
	{
		ConditionalOperator ConditionalOperator { get; set; }
		bool IsInstanceRule { get; }
		/// <summary>
		/// IsValid has the same signature as the NHibernate Validator IValidator, so a rule can be
		/// checked the same way as the attributes.
		/// </summary>
		bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext);
		BaseAttribute GetAttribute();
	}

	public interface IPropertyRule
	{
		Type ContainerType { get; }
		object GetPropertyValue(object entity);
	}
}

namespace MiroLin.BL.Validation.CustomValidation.ConditionalValidation
{
	using System.Collections.Generic;
	using MiroLin.BL.Validation.CustomValidation.Core;

	public interface IConditionalChain
	{
		IList<RuleGroup> RuleGroups { get; }
		/// <summary>
		/// Every method returns an IConditionalChain, so conditions can be added one call after
		/// another.
		/// </summary>
		IConditionalChain AndCondition(IValidationRule rule);
		IConditionalChain AndFinalCondition(IValidationRule rule);
		IConditionalChain OrCondition(IValidationRule rule);
		IConditionalChain OrFinalCondition(IValidationRule rule);
	}
}

namespace MiroLin.BL.Validation.CustomValidation.RelationshipValidation
{
	public interface IRelationshipAttribute
	{
		Core.Relation Relation { get; }
		string PropertyToCompare { get; }
	}
}

namespace MiroLin.BL.Validation.CustomValidation.UserValidation
{
	using System.Collections.Generic;

	public enum UserValidationType { Save, Delete, Warning }

	/// <summary>
	/// Warning appears both as a validation type and as a status, so the two enums are not
	/// interchangeable by value for the other members.
	/// </summary>
	public enum UserValidationStatus { NoException, Exception, Warning }

	public interface IUserValidatorExcecutor
	{
		IEnumerable<UserValidationResult> Validate(object ent, UserValidationType type);
	}
}
