using System;
using System.Collections;
using System.Collections.Generic;
using NHibernate.Validator.Engine;
using NHibernate.Mapping;
using NHibernate.Validator.Constraints;
using System.Linq;

namespace MiroLin.BL.Validation.CustomValidation.EmptinessValidation
{
	/// <summary>
	/// Custom attribute for fluent validation forces to ensure that property that is empty (e.g. null or empty collection) or that it he not
	/// <para>it is attribute for property to be check</para>
	/// </summary>
	[Serializable]
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
	public sealed class EmptyAttribute : Core.BaseAttribute, IPropertyConstraint, NHibernate.Validator.Engine.IValidator
	{
		/// <summary>
		/// Rise for IPersistantObject that has invalid information of non empty relation
		/// </summary>
		/// <param name="isEmpty">force to be empty if true, non empty if false</param>
		public EmptyAttribute(bool isEmpty = true)
		{
			IsEmpty = isEmpty;
		}

		/// <summary>
		/// Needs to be empty flag
		/// </summary>
		public bool IsEmpty { get; }


		/// <inheritdoc />
		protected override string GetErrorMessage()
		{
			// Without container or property there is nothing to name, so no message is built.
			if (_containerType == null || string.IsNullOrWhiteSpace(Property))
				return null;
			var propertyCaption = Localization.LocalizationHelper.GetPropertyCaption(_containerType, Property);
			var message = string.Format(Tools.Cult.Inv(), SR.ShouldbeEmptyOr, propertyCaption,
				IsEmpty ? string.Empty : SR.Not);
			return message;
		}

		/// <summary>
		/// Validator
		/// </summary>
		/// <param name="value">Target value</param>
		/// <param name="constraintValidatorContext">Validator context to be used validator if needed</param>
		/// <returns>True on success, false in case on error</returns>
		public bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext)
		{
			if (constraintValidatorContext == null)
			{
				throw new ArgumentNullException("constraintValidatorContext");
			}

			// Disable the global message.
			constraintValidatorContext.DisableDefaultError();

			bool isEmpty;
			if (value == null)
			{
				// Null counts as empty for every property type, so it is judged by the flag.
				if (IsEmpty)
					return true;
				constraintValidatorContext.AddInvalid(Message, Property);
				return false;
			}
			var s = value as string;
			var enumerable = value as IEnumerable;
			if (s != null)
			{
				// Whitespace-only strings count as empty.
				isEmpty = string.IsNullOrWhiteSpace(s);
			}
			else if (value is Guid)
			{
				var guidEmpty = Guid.Empty;
				// Guid.Empty counts as empty.
				isEmpty = guidEmpty.Equals(value);
			}
			else
			{
				// Collections count as empty with no items; any other non-null object is
				// non-empty.
				isEmpty = enumerable != null && !NHibernate.Validator.Util.EnumerableExtensions.Any(enumerable);
			}
			if (IsEmpty && isEmpty || (!IsEmpty && !isEmpty))
				return true;
			constraintValidatorContext.AddInvalid(Message, Property);
			return false;
		}

		/// <summary>
		/// Ensures that database schema or domain class property are actualy what is defined in this attribute
		/// <para>>Is used by HBM validator's initializator which reconstructs db schema (to turn off db pk column nullable)
		/// and to correct it's corresponding property definition (in case if no ValidOnClientAttribute attributes are presented)</para>
		/// </summary>
		/// <param name="property">Property to be appliead</param>
		public void Apply(Property property)
		{
			if (property == null)
			{
				throw new ArgumentNullException("property");
			}
			// Columns become NOT NULL only when a value is required, the rule has no tags, the
			// property is not composite, and the class is not a single-table subclass. Sibling
			// subclasses share that table and leave these columns null.
			var tagCollection = this.TagCollection;
			if (!IsEmpty && (tagCollection == null || tagCollection.Count == 0) && !property.IsComposite &&
				!(property.PersistentClass is SingleTableSubclass))
			{
				foreach (var column in property.ColumnIterator)
				{
					((Column)column).IsNullable = false;
				}
			}
		}
	}
}
