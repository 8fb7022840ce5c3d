using System;
using System.Linq.Expressions;
using System.Reflection;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;

namespace MiroLin.BL {

	/// <summary>
	/// Helper class for retireving property names
	/// </summary>
	public class BasePropertyHelper {

		#region [======== Static Propeties and Constructors ========]
		#region [======== Constructors ========]
		/// <summary>
		/// Construcor
		/// </summary>
		protected BasePropertyHelper() {
		}
		#endregion
		#endregion

		#region [ Static ]
		#region [ Methods ]

		/// <summary>
		/// Get the name of a property
		/// </summary>
		/// <typeparam name="T">DataType</typeparam>
		/// <param name="property">A expression to a property</param>
		/// <returns>PropertyInfo for the property expression</returns>
		/// <exception cref="ArgumentException">Throws an ArgumentException if the expression does not point to a valid Property in the DataType of the expression</exception>
		public static PropertyInfo GetPropertyInfo<T>(Expression<Func<T, object>> property) {
			// Throws ArgumentNullException, not ArgumentException, for a null expression.
			if (property == null)
				throw new ArgumentNullException(nameof(property));
			// A null result means the lambda body is not a member access, for example a method
			// call.
			var propertyExpression = property.ToMemberExpression();
			if(propertyExpression == null) {
				throw new ArgumentException("The lambda expression 'property' should point to a valid Property", nameof(property));
			}
			// Returns null when the member is a field, so callers that need a property must check
			// for null.
			return propertyExpression.Member as PropertyInfo;
		}

		/// <summary>
		/// Get the name of a property
		/// </summary>
		/// <typeparam name="T">DataType</typeparam>
		/// <param name="property">A expression to a property</param>
		/// <returns>Property name string</returns>
		/// <exception cref="ArgumentException">Throws an ArgumentException if the expression does not point to a valid Property in the DataType of the expression</exception>
		public static string GetPropertyName<T>(Expression<Func<T, object>> property) {
			// GetPropertyInfo gives null for fields; this turns that into the documented
			// ArgumentException.
			var propertyInfo = GetPropertyInfo(property);
			if(propertyInfo == null) {
				throw new ArgumentException("The lambda expression 'property' should point to a valid Property", nameof(property));
			}
			return propertyInfo.Name;
		}

		/// <summary>
		/// Get the path from root entity for property of possibly sub entity
		/// </summary>
		/// <typeparam name="T">DataType</typeparam>
		/// <param name="property">A expression to a property</param>
		/// <returns>Property path string</returns>
		/// <exception cref="ArgumentException">Throws an ArgumentException if the expression does not point to a valid Property in the DataType of the expression</exception>
		public static string GetPropertyPath<T>(Expression<Func<T, object>> property) {
			if(property == null) {
				throw new ArgumentNullException(nameof(property));
			}
			// PropertyPathFromRoot holds the full path across sub entities, not only the last
			// member name.
			var propertyInfo = new PropertyPathInfo(property);
			return propertyInfo.PropertyPathFromRoot;
		}

		/// <summary>
		/// Compare properties names case sensitive and culture insensitive 
		/// </summary>
		/// <param name="propertyName">Some property name</param>
		/// <param name="name">Property name to compare with</param>
		/// <returns></returns>
		public static bool IsPropertyNameIs(string propertyName, string name) {
			// Ordinal comparison is case sensitive and ignores culture; two nulls compare equal.
			return string.CompareOrdinal(propertyName, name) == 0;
		}

		/// <summary>
		/// Member names of the entity-with-extenders wrapper. They must match the wrapper's
		/// property names, which are matched by string.
		/// </summary>
		public static string GetEntityNameOfEntityWithExtenders() {
			return "Entity";
		}
		public static string GetExtendersNameOfEntityWithExtenders() {
			return "Extenders";
		}
		public static string GetUDFsNameOfEntityWithExtenders() {
			return "UDFs";
		}

		#endregion
		#region [ Proptrty Helper Names ] 
		/// <summary>
		/// Suffixes that mark helper properties for drop-down list and single-select lookup ids.
		/// </summary>
		public const string DROP_DOWN_LIST_PROPERTY_SUFFIX = "_DDL_Id";
		public const string SINGLE_SELECT_LOOKUP_PROPERTY_SUFFIX = "_SSL_Id";
		public const string ID_NAME = "Id";
		public const string CODE_NAME = "Code";


		#endregion
		#endregion
	}
}
