using System;
using NHibernate.Validator.Engine;

namespace MiroLin.BL.Validation.CustomValidation.RelationshipValidation
{
	/// <summary>
	/// Custom attribute for fluent validation
	/// <para>Using it as the class attribute will allow to validate date part of class object</para>
	/// <para>For date part of class object use ClassRelationshipValidationAttribute</para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	[ValidatorClass(typeof(RelationshipValidator))]
	public sealed class ClassRelationshipAttribute : Core.BaseAttribute, IRelationshipAttribute
	{
		/// <summary>
		/// All data lives in the wrapped property attribute; this class only exposes it at class
		/// level.
		/// </summary>
		readonly RelationshipAttribute _baseAttribute;

		/// <inheritdoc />
		public ClassRelationshipAttribute(RelationshipAttribute attribute)
		{
			_baseAttribute = attribute;
		}

		/// <summary>
		/// Relationship (comparison)
		/// </summary>
		public Core.Relation Relation => _baseAttribute.Relation;

		/// <summary>
		/// Property name to be check and compared with property being set
		/// </summary>
		public string PropertyToCompare => _baseAttribute.PropertyToCompare;

		/// <summary>
		/// Left part lambda expression
		/// <para>used for strong typed validation</para>
		/// </summary>
		internal System.Linq.Expressions.LambdaExpression Property1 => _baseAttribute.Property1;

		/// <summary>
		/// Right part lambda expression
		/// <para>used for strong typed validation</para>
		/// </summary>
		internal System.Linq.Expressions.LambdaExpression Property2 => _baseAttribute.Property2;

		/// <inheritdoc />
		protected override string GetErrorMessage()
		{
			// Message comes from the wrapped attribute so both report the same text.
			return _baseAttribute.Message;
		}

		/// <inheritdoc />
		protected override void SetMessageImpl(string value)
		{
			base.SetMessageImpl(value);
			// Sets both copies so the wrapper and the wrapped attribute stay in sync.
			_baseAttribute.Message = value;
		}

		/// <inheritdoc />
		protected override string GetPropertyImpl()
		{
			// Property and container type are those of the wrapped attribute, so errors point to
			// the checked property.
			return _baseAttribute.Property;
		}

		/// <inheritdoc />
		protected override Type GetContainerTypeImpl()
		{
			return _baseAttribute.ContainerType;
		}

	}
}
