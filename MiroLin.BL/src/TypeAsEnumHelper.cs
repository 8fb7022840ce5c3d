/*
 * Builds a key/value map for a type implementing ITypeAsEnum by creating an instance; other types
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using NHibernate.UserTypes;
using MiroLin.Tools;

namespace MiroLin.BL
{
	public static class TypeAsEnumHelper
	{
		public static Dictionary<string, string> GetKeyValuePairs(Type type)
		{
			if (!type.IsImplementInterface(typeof(ITypeAsEnum)))
				throw new NotSupportedException();
			// Needs a public parameterless constructor for Activator.CreateInstance.
			return ((ITypeAsEnum)Activator.CreateInstance(type)).GetKeyValuePairs();
		}
	}
}
