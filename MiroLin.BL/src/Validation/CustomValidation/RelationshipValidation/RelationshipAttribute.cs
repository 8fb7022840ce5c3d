using System;
using NHibernate.Validator.Constraints;
using System.Linq.Expressions;
using MiroLin.Tools;

namespace MiroLin.BL.Validation.CustomValidation.RelationshipValidation
{
	/// <summary>
	/// Custom attribute for fluent validation
	/// <para>it is attribute for property to be check (for class use ClassRelationshipAttribute)</para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
	public sealed class RelationshipAttribute : Core.BaseAttribute, IRelationshipAttribute
	{
		/// <summary>
		/// Rise for IPersistantObject that has invalid information of date relation
		/// </summary>
		/// <param name="relation">relation (compare)</param>
		public RelationshipAttribute(Core.Relation relation)
		{
			// The relation is fixed here; property names are set later through SetProperty.
			Relation = relation;
		}

		/// <summary>
		/// Relationship (comparison)
		/// </summary>
		public Core.Relation Relation { get; }

		/// <summary>
		/// Property name to be check and compared with property being set
		/// </summary>
		public string PropertyToCompare { get; private set; }

		/// <summary>
		/// Left part lambda expression
		/// <para>used for strong typed validation</para>
		/// </summary>
		internal LambdaExpression Property1 { get; set; }

		/// <summary>
		/// Right part lambda expression
		/// <para>used for strong typed validation</para>
		/// </summary>
		internal LambdaExpression Property2 { get; set; }

		/// <inheritdoc />
		protected override string GetErrorMessage()
		{
			// Rebuilt from the container type and both property names, so it reflects the latest
			// SetProperty call.
			return GetPropertyRelationshipMessage(_containerType, Relation, Property, PropertyToCompare);
		}

		/// <summary>
		/// returns the class property relationship error message
		/// </summary>
		/// <param name="containerType">container of the class property</param>
		/// <param name="constraint">constraint</param>
		/// <param name="propertyChecked">property to check</param>
		/// <param name="propertyComparedWith">property to compare with</param>
		public static string GetPropertyRelationshipMessage(Type containerType, Core.Relation constraint, string propertyChecked, string propertyComparedWith)
		{
			// The enum caption is lower-cased because it is inserted mid-sentence.
			var relativeDescription = Localization.LocalizationHelper.GetEnumElementCaption(constraint).ToLowerInvariant();

			var propertyCaption = GetPropertyLoc(containerType, propertyChecked);
			var propertyToCompareCaption = GetPropertyLoc(containerType, propertyComparedWith);
			// Argument order matters to SR.Shouldbe: {0} is the checked property, {1} the compared
			// property, {2} the relation.
			return string.Format(Tools.Cult.Inv(), SR.Shouldbe, propertyCaption, propertyToCompareCaption, relativeDescription);
		}

		#region Internal

		/// <summary>
		/// Sets property with compared property name
		/// <para>note that property being set and another property to be compared
		/// should be of the same type</para>
		/// </summary>
		/// <typeparam name="T">class type</typeparam>
		/// <typeparam name="TProperty1">class property type</typeparam>
		/// <typeparam name="TProperty2">type property type</typeparam>
		/// <param name="property1">class property lambda expression</param>
		/// <param name="property2">type property lambda expression</param>
		/// <exception cref="ArgumentException">Thrown in case types of caparing propertirs are not the same</exception>
		internal void SetProperty<T, TProperty1, TProperty2>(Expression<Func<T, TProperty1>> property1, Expression<Func<T, TProperty2>> property2) where T : class
		{
			// A non-comparable left type is accepted only if it is nullable and the right type is
			// comparable or nullable; otherwise the comparison could not be evaluated later.
			var type1 = typeof(TProperty1);
			var type2 = typeof(TProperty2);
			if (!type1.IsImplementInterface(typeof(IComparable)))
				if (Core.RelationHelper.IsNotNulableProperty(type1) || (!type2.IsImplementInterface(typeof(IComparable)) && Core.RelationHelper.IsNotNulableProperty(type2)))
					throw new ArgumentException("Property types should be either comparable or nullable comparable");

			// The base property must be set before the compared name, since both feed the message.
			SetProperty(property1);
			PropertyToCompare = GetPropertyFromExpr(property2);
			Property1 = property1;
			Property2 = property2;
			// Clears any cached message so the next read is rebuilt with the new property names.
			_message = null;
		}

		#endregion
	}
}
