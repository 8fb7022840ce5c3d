/*
 * Class attribute naming dotted property paths on an entity whose values are validated as separate
 * objects. The constructor checks each path by reflection and keys it by the declared type of its
 * last property. GetBLPropertiesVals walks the same paths on an instance and returns the values in
 * dictionary order, with null where a step is missing or null. TryGetProperty and GetPropertyValue
 * are the single-path forms of those two walks.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment.BLmanagement
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class EntityWithBLTypePropertyAttribute : Attribute
	{
		/// <summary>
		/// Keyed by property type, so two paths ending in the same type make Add throw
		/// ArgumentException in the constructor.
		/// </summary>
		private readonly Dictionary<Type, string> _blProperties;

		/// <summary>
		/// Returns a copy, so callers cannot change the attribute's map.
		/// </summary>
		public Dictionary<Type, string> BLProperties => new Dictionary<Type, string>(_blProperties);

		private EntityWithBLTypePropertyAttribute() { }

		public EntityWithBLTypePropertyAttribute(Type entityType, string[] blProperties)
		{
			if (entityType == null) throw new ArgumentNullException(nameof(entityType));
			if (blProperties == null) throw new ArgumentNullException(nameof(blProperties));
			if (blProperties.Length == 0) throw new ArgumentException("Array of properties cannot be empty", nameof(blProperties));
			_blProperties = new Dictionary<Type, string>();
			for (var i = 0; i < blProperties.Length; i++)
			{
				var property = blProperties[i];
				if (string.IsNullOrWhiteSpace(property))
					throw new ArgumentException($"Property with {i.ToStringInvariant()} index is null or empty!", nameof(blProperties));
				if (!TryGetProperty(entityType, property, out var prop))
					throw new ArgumentException(property + " property does not exist!", nameof(blProperties));
				_blProperties.Add(prop.PropertyType, property);
			}
		}

		public object[] GetBLPropertiesVals(object entity)
		{
			if (entity == null) return Array.Empty<object>();
			var result = new object[_blProperties.Count];
			var index = 0;
			foreach (var blProp in _blProperties)
			{
				// The first step is looked up on the instance's runtime type, later steps on the
				// declared type of the previous property.
				var names = blProp.Value.Split('.');
				var type = entity.GetType();
				var currVal = entity;
				for (var i = 0; i < names.Length; i++)
				{
					var propInfo = type.GetProperty(names[i]);
					if (propInfo == null)
					{
						currVal = null;
						break;
					}
					currVal = propInfo.GetValue(currVal, null);
					if (currVal == null) break;
					type = propInfo.PropertyType;
				}
				// Each map entry yields one slot, so the array length and order match
				// BLProperties.
				result[index++] = currVal;
			}

			return result;
		}

		public static bool TryGetProperty(Type entityType, string propertyNamePath, out PropertyInfo property)
		{
			if (entityType == null) throw new ArgumentNullException(nameof(entityType));
			if (propertyNamePath == null) throw new ArgumentNullException(nameof(propertyNamePath));
			property = null;
			var names = propertyNamePath.Split('.');
			var type = entityType;
			for (var index = 0; index < names.Length; index++)
			{
				property = type.GetProperty(names[index]);
				if (property == null) return false;
				type = property.PropertyType;
			}

			return true;
		}

		public static object GetPropertyValue(object entity, string propertyNamePath)
		{
			if (entity == null || string.IsNullOrWhiteSpace(propertyNamePath)) return null;
			var names = propertyNamePath.Split('.');
			var type = entity.GetType();
			var currVal = entity;
			for (var i = 0; i < names.Length; i++)
			{
				var propInfo = type.GetProperty(names[i]);
				if (propInfo == null) return null;
				currVal = propInfo.GetValue(currVal, null);
				if (currVal == null) return null;
				type = propInfo.PropertyType;
			}

			return currVal;
		}
	}
}
