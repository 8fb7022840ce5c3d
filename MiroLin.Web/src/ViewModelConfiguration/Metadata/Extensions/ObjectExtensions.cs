namespace MiroLin.Web.ViewModelConfiguration.Metadata.Extensions
{
	using System;
	using BL;

	/// <summary>
	/// Class extension for objeсts
	/// </summary>
	public static class ObjectExtensions
	{
		/// <summary>Get ID <see langword="Value"/>.</summary>
		/// <param name="entity">Entity.</param>
		/// <returns>ID <see langword="Value"/>.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="entity"/> equale <see langword="Null"/>.</exception>
		public static object GetEntityIdValue(this object entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}

			// Types without IEntity<> fall back to IListEntity.Code, or null when neither applies.
			if (!entity.GetType().IsInstanceOfGenericInterface(typeof(IEntity<>)))
			{
				return (entity as IListEntity)?.Code;
			}

			// Dynamic dispatch reads Id whatever its key type, without naming the closed
			// IEntity<T>.
			return ((dynamic)entity).Id;
		}

		/// <summary>Get ID property name.</summary>
		/// <param name="property">Property.</param>
		/// <returns>ID property name.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="property"/> equale <see langword="Null"/>.</exception>
		public static string GetIdPropertyName(this object property)
		{
			if (property == null)
			{
				throw new ArgumentNullException("property");
			}

			// "Id" is preferred over "Code" when both exist; null when the type has neither.
			return property.GetType().GetPropertyByName("Id") != null
				? "Id"
				: property.GetType().GetPropertyByName("Code") != null
					? "Code"
					: null;
		}

		/// <summary>Get ID list property name.</summary>
		/// <param name="property">Specified property.</param>
		/// <returns>Result property name.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="property"/> equale <see langword="Null"/>.</exception>
		public static string GetListIdPropertyName(this object property)
		{
			if (property == null)
			{
				throw new ArgumentNullException("property");
			}

			// Enums pass IsListEntityProperty but are excluded here, so an enum value falls to the
			// IListEntity check and normally yields null.
			if (property.GetType().IsListEntityProperty() && !property.GetType().IsEnum)
			{
				return "Id";
			}

			if (property is IListEntity)
			{
				return "Code";
			}

			return null;
		}
	}
}
