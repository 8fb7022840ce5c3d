/*
 * Answers queries about attributes on an entity type and on its properties, where a property is
 * named by a string or selected by a lambda expression.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Envers;

namespace MiroLin.BL.EntityConfiguration
{
	public interface IEntityConfiguration
	{
		TAttribute GetEntityAttribute<TAttribute>();

		bool HasEntityAttribute<TAttribute>();

		IReadOnlyCollection<EntityPropertyAttribute> GetPropertyAttributes(string property);

		/// <summary>
		/// The expression overloads take a lambda such as x =&gt; x.Code in place of a property
		/// name string.
		/// </summary>
		IReadOnlyCollection<EntityPropertyAttribute> GetPropertyAttributes<T, TPropertyType>(
			System.Linq.Expressions.Expression<System.Func<T, TPropertyType>> propertyExpression)
			where T : class;

		/// <summary>
		/// The property checks accept only EntityPropertyAttribute subclasses, while the
		/// entity-level methods take any TAttribute.
		/// </summary>
		bool HasPropertyAttribute<TAttribute>(string property)
			where TAttribute : EntityPropertyAttribute;

		bool HasPropertyAttribute<TAttribute, T, TPropertyType>(
			System.Linq.Expressions.Expression<System.Func<T, TPropertyType>> propertyExpression)
			where TAttribute : EntityPropertyAttribute
			where T : class;
	}
}
