/*
 * Recognises child entities by their implementation of the generic IChildEntity interface and
 * reads the owner property name and owner type from it.
 */
using System;
using MiroLin.Tools;

namespace MiroLin.BL
{
	public static class ChildEntityHelper
	{
		public static string GetChildOwnerPropertyName() => nameof(IChildEntity<IEntity, Guid>.Owner);

		/// <summary>
		/// Ordinal comparison, so case must match exactly.
		/// </summary>
		public static bool IsChildOwnerPropertyName(this string propertyName)
			=> string.CompareOrdinal(propertyName, GetChildOwnerPropertyName()) == 0;

		/// <summary>
		/// Null input or no implementation gives null; otherwise the interface's first generic
		/// argument.
		/// </summary>
		public static Type? GetChildOwnerType(this Type? type) =>
			type == null
				? null
				: type.GetImplementedGenericInterface(typeof(IChildEntity<,>))?.GetGenericArguments()[0];

		public static bool IsChildEntity(this Type? type) => type != null && type.IsGenericInterfaceImplementation(typeof(IChildEntity<,>));
	}
}
