/*
 * Copies a fixed set of changed property values from a source entity wrapper onto a target, reused
 * across many entity pairs. The first UpdateEntity call checks each dotted path against
 * configuration and attributes. It sorts each kept path into the plain, extender or UDF group and
 * resolves its PropertyInfo chain from that first pair, and later calls reuse these chains. Each
 * call then walks the chains on both objects, creating missing intermediate objects on the target
 * before assigning the leaf value. Extender paths also add or null out target extenders to match
 * the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.UDF;
using MiroLin.Tools;

namespace MiroLin.BL.BatchUpdate
{
	public class EntityUpdateHelper<TEntity, TId> where TEntity : class, IEntity<TId>, new() where TId : IEquatable<TId>
	{
		/// <summary>
		/// Cleared after the first UpdateEntity call, so parsing and resolution happen once from
		/// the first pair; later pairs must have the same shape, including extender and UDF
		/// positions.
		/// </summary>
		private bool _isFirstEntity = false;
		protected IList<string> ChangedProperies { get; }
		private IDictionary<string, PropInfo> _nestedProperies;
		/// <summary>
		/// Keyed by the full original path, so a duplicate path makes Initialize throw from
		/// Dictionary.Add.
		/// </summary>
		protected IDictionary<string, PropInfo> NestedProperies => _nestedProperies ??= new Dictionary<string, PropInfo>();

		private IDictionary<string, ExtenderInfo> _extendersProperies;
		protected IDictionary<string, ExtenderInfo> ExtendersProperies => _extendersProperies ??= new Dictionary<string, ExtenderInfo>();

		private IDictionary<string, UDFInfo> _udfsProperties;
		protected IDictionary<string, UDFInfo> UDFsProperties => _udfsProperties ??= new Dictionary<string, UDFInfo>();

		protected string ExtendersPropertyName => BasePropertyHelper.GetExtendersNameOfEntityWithExtenders();

		protected string UDFsPropertyName => BasePropertyHelper.GetUDFsNameOfEntityWithExtenders();

		protected string IdPropertyName => "Id";

		private EntityUpdateHelper()
		{

		}

		public EntityUpdateHelper(IList<string> changedProperies)
		{
			ChangedProperies = changedProperies ?? throw new ArgumentNullException(nameof(changedProperies));

			_isFirstEntity = true;
		}

		/// <summary>
		/// Copies from entity onto entityToUpdate. On the first call, building the caches can
		/// already create intermediate objects and extenders on entityToUpdate.
		/// </summary>
		public void UpdateEntity(EntityWithExtenders<TEntity, TId> entityToUpdate, EntityWithExtenders<TEntity, TId> entity)
		{
			if (_isFirstEntity)
			{
				Initialize(entityToUpdate, entity);
				_isFirstEntity = false;
			}

			UpdateProperties(entityToUpdate, entity);
			UpdateExtenders(entityToUpdate, entity);
			UpdateUDFs(entityToUpdate, entity);
		}

		private void Initialize(EntityWithExtenders<TEntity, TId> entityToUpdate, EntityWithExtenders<TEntity, TId> entity)
		{
			var ent = EntityConfiguration<TEntity>.GetConfiguration();
			var hasConfiguration = ent != null;

			// When the whole entity is excluded, no cache is filled and _isFirstEntity still turns
			// false, so every call on this helper copies nothing.
			if (IsEntityConfiguredToSkipUpdate(ent, hasConfiguration))
			{
				return;
			}

			foreach (var changedProperty in ChangedProperies)
			{
				var properties = changedProperty.Split('.').ToArray();
				// Configuration is checked against the path minus its first segment, e.g. A.B.C is
				// checked as B.C.
				var withoutFirstProperty = string.Join(".", properties.Skip(1));

				if (IsPropertyConfiguredToSkipUpdate(ent, hasConfiguration, withoutFirstProperty))
				{
					continue;
				}

				// The UDF prefix is tested first, so a path matching both prefixes is treated as a
				// UDF path.
				if (changedProperty.StartsWith(UDFsPropertyName, StringComparison.InvariantCulture))
				{
					var firstProperty = properties[0];
					// The index is read before the bracket is stripped: segment N[3] gives 3 and
					// becomes N, a plain property name on EntityWithExtenders.
					var index = GetIndex(firstProperty);

					properties[0] = firstProperty.Substring(0, firstProperty.IndexOf('['));

					UDFsProperties.Add(changedProperty, new UDFInfo(index, properties, GetUDFPropertiesInfo(index, properties, entityToUpdate, entity)));
				}
				else if (changedProperty.StartsWith(ExtendersPropertyName, StringComparison.InvariantCulture))
				{
					var firstProperty = properties[0];
					var index = GetIndex(firstProperty);

					properties[0] = firstProperty.Substring(0, firstProperty.IndexOf('['));
					
					ExtendersProperies.Add(changedProperty, new ExtenderInfo(index, properties, GetExtPropertiesInfo(index, properties, entityToUpdate, entity)));
				}
				else
				{
					NestedProperies.Add(changedProperty, new PropInfo(properties, GetPropertiesInfo(properties, entityToUpdate, entity)));
				}
			}
		}

		/// <summary>
		/// Resolves each segment on the current type, starting from the source's runtime type and
		/// then following declared property types, while reading the path on both objects. A null
		/// target intermediate is replaced by a new instance of the declared type. Arguments are
		/// target then source, the reverse of ProcessProperties.
		/// </summary>
		private static IReadOnlyList<PropertyInfo> GetPropertiesInfo(string[] properties, object entityToUpdate, object entity)
		{
			var pList = new List<PropertyInfo>();

			var type = entity.GetType();
			object newValue = entity;
			object prevValue = entityToUpdate;

			var propertyCount = properties.Length;
			var getValueForLastIndex = propertyCount - 1;

			for (var i = 0; i < propertyCount; i++)
			{
				var property = properties[i];
				var pi = type.GetPropertyOrRaise(property);
				pList.Add(pi);

				// A null intermediate on the source makes the next iteration's GetValue throw
				// TargetException.
				newValue = pi.GetValue(newValue);

				var tempObj = pi.GetValue(prevValue);

				if (i == getValueForLastIndex)
				{
					continue;
				}

				if (tempObj == default)
				{
					tempObj = Activator.CreateInstance(pi.PropertyType);
					pi.SetValue(prevValue, tempObj);
					prevValue = tempObj;
				}
				else
				{
					prevValue = tempObj;
				}

				type = pi.PropertyType;
			}

			return pList;
		}

		/// <summary>
		/// The chain always starts with the extender dictionary property and the KeyValuePair
		/// property named by segment two. The rest is added only when both extenders at index exist
		/// and segment three is not Id.
		/// </summary>
		private IReadOnlyList<PropertyInfo> GetExtPropertiesInfo(int index, string[] properties, EntityWithExtenders<TEntity, TId> entityToUpdate, EntityWithExtenders<TEntity, TId> entity)
		{
			var pList = new List<PropertyInfo>();
			var extenderPi = typeof(EntityWithExtenders<TEntity, TId>).GetPropertyOrRaise(properties[0]);
			pList.Add(extenderPi);

			var valuePi = typeof(KeyValuePair<Type, IEntityExtender>).GetPropertyOrRaise(properties[1]);
			pList.Add(valuePi);

			if (TryProcessExtenders(index, extenderPi, valuePi, entityToUpdate, entity, out var extOldValue, out var extNewValue) && IsNotServiceProperty(extOldValue, extNewValue, () => properties))
			{
				pList.AddRange(GetPropertiesInfo(properties.Skip(2).ToArray(), extOldValue, extNewValue));
			}

			return pList;
		}

		/// <summary>
		/// ElementAt follows each set's enumeration order. An index past the end throws
		/// ArgumentOutOfRangeException, and a value that is not a UDF set throws
		/// InvalidCastException.
		/// </summary>
		private static IReadOnlyList<PropertyInfo> GetUDFPropertiesInfo(int index, string[] properties, EntityWithExtenders<TEntity, TId> entityToUpdate, EntityWithExtenders<TEntity, TId> entity)
		{
			var pList = new List<PropertyInfo>();
			var udfsPropInfo = typeof(EntityWithExtenders<TEntity, TId>).GetPropertyOrRaise(properties[0]);
			pList.Add(udfsPropInfo);

			var oldValue = udfsPropInfo.GetValue(entityToUpdate) as ISet<IEntityUDFBase<TEntity, TId>> ?? throw new InvalidCastException();
			var newValue = udfsPropInfo.GetValue(entity) as ISet<IEntityUDFBase<TEntity, TId>> ?? throw new InvalidCastException();
			var oldUdf = oldValue.ElementAt(index);
			var newUdf = newValue.ElementAt(index);
			pList.AddRange(GetPropertiesInfo(properties.Skip(1).ToArray(), oldUdf, newUdf));

			return pList;
		}

		private static bool IsEntityConfiguredToSkipUpdate(IEntityConfiguration entityConfiguration, bool hasConfiguration)
		{
			return (hasConfiguration && entityConfiguration.HasEntityAttribute<ExcludeFromBatchUpdateAttribute>()) || EntityConfigurationAttribute.HasEntityAttribute<TEntity, ExcludeFromBatchUpdateAttribute>();
		}

		private static bool IsPropertyConfiguredToSkipUpdate(IEntityConfiguration entityConfiguration, bool hasConfiguration, string entityProperty)
		{
			// A property is skipped when configuration or an attribute excludes it, or when the
			// configuration marks the entity include-explicit and the property lacks the include
			// mark.
			return (hasConfiguration && entityConfiguration.HasPropertyAttribute<ExcludePropertyFromBatchUpdateAttribute>(entityProperty)) ||
			       EntityConfigurationAttribute.HasPropertyAttribute<TEntity, ExcludePropertyFromBatchUpdateAttribute>(entityProperty) ||
			       (hasConfiguration && entityConfiguration.HasEntityAttribute<IncludeToBatchUpdateExplicitAttribute>() && !entityConfiguration.HasPropertyAttribute<IncludePropertyToBatchUpdateAttribute>(entityProperty));
		}

		private void UpdateProperties(EntityWithExtenders<TEntity, TId> entityToUpdate, EntityWithExtenders<TEntity, TId> entity)
		{
			object entityToUpdateObj = entityToUpdate;
			object entityObj = entity;

			foreach (var prop in NestedProperies)
			{
				ProcessProperties(prop.Value.PropertiesInfo, entityObj, entityToUpdateObj);
			}
		}

		/// <summary>
		/// Walks the chain on source and target together, creating missing target intermediates,
		/// then sets the target's last property to the value read from the source. E.g. for Entity,
		/// Address, City, Entity and Address are made to exist on the target, then its Address.City
		/// is set. An empty chain leaves prop null, so nothing is set.
		/// </summary>
		private static void ProcessProperties(IReadOnlyList<PropertyInfo> propertiesInfo, object newValue, object oldValue)
		{
			var propertyInfoCount = propertiesInfo.Count;
			var setValueForLastIndex = propertyInfoCount - 1;
			PropertyInfo prop = null;

			for (var i = 0; i < propertyInfoCount; i++)
			{
				prop = propertiesInfo[i];
				newValue = prop.GetValue(newValue);
				var prevValue = prop.GetValue(oldValue);

				if (i == setValueForLastIndex)
				{
					continue;
				}

				if (prevValue == null)
				{
					// This uses the source value's runtime type, whereas setup used the declared
					// type. A null source intermediate throws NullReferenceException here.
					prevValue = Activator.CreateInstance(newValue.GetType());
					prop.SetValue(oldValue, prevValue);
					oldValue = prevValue;
				}
				else
				{
					oldValue = prevValue;
				}
			}

			prop?.SetValue(oldValue, newValue);
		}

		/// <summary>
		/// The extenders at each cached position are fetched again for every pair, so the target's
		/// extenders are matched per call, not only during setup.
		/// </summary>
		private void UpdateExtenders(EntityWithExtenders<TEntity, TId> entityToUpdate, EntityWithExtenders<TEntity, TId> entity)
		{
			using var enumerator = ExtendersProperies.GetEnumerator();
			while (enumerator.MoveNext())
			{
				var extInfo = enumerator.Current;
				var propertiesInfo = extInfo.Value.PropertiesInfo;

				var extendersPropInfo = propertiesInfo[0];
				var index = extInfo.Value.Index;

				var valuePropInfo = propertiesInfo[1];

				if (TryProcessExtenders(index, extendersPropInfo, valuePropInfo, entityToUpdate, entity, out var extOldValue, out var extNewValue) && IsNotServiceProperty(extOldValue, extNewValue, () => extInfo.Key.Split('.')))
				{
					// Skip(2) drops the dictionary and KeyValuePair properties. If setup stored
					// only those two, the chain is empty and nothing is set.
					ProcessProperties(propertiesInfo.Skip(2).ToArray(), extNewValue, extOldValue);
				}
			}
		}

		/// <summary>
		/// Returns false only when the target has an extender at index and the source does not; the
		/// target entry for that type is then set to null, not removed. When only the source has
		/// one, a new instance of its runtime type gets the target's Entity as Master and is stored
		/// under that type. Both present or both absent return true, and IsNotServiceProperty
		/// rejects the absent case.
		/// </summary>
		private static bool TryProcessExtenders(int index, PropertyInfo extendersPropInfo, PropertyInfo valuePropInfo, EntityWithExtenders<TEntity, TId> entityToUpdate, EntityWithExtenders<TEntity, TId> entity, out object extOldValue, out object extNewValue)
		{
			var oldValue = extendersPropInfo.GetValue(entityToUpdate) as IDictionary<Type, IEntityExtender> ?? throw new InvalidCastException();

			extOldValue = GetExtender(valuePropInfo, index, oldValue);
			extNewValue = GetExtender(valuePropInfo, index, extendersPropInfo.GetValue(entity) as IDictionary<Type, IEntityExtender>);

			if (extOldValue != null && extNewValue == null)
			{
				var type = extOldValue.GetType();
				oldValue[type] = null;

				return false;
			}

			if (extOldValue == null && extNewValue != null)
			{
				var type = extNewValue.GetType();
				extOldValue = Activator.CreateInstance(type);
				((IEntityExtender)extOldValue).Master = entityToUpdate.Entity;
				oldValue[type] = extOldValue as IEntityExtender;
			}

			return true;
		}

		/// <summary>
		/// Picks the entry at the given position in enumeration order, so the index is meaningful
		/// only while both dictionaries enumerate their extenders in the same order. If index is
		/// past the end, null is returned.
		/// </summary>
		private static IEntityExtender GetExtender(PropertyInfo pi, int index, IDictionary<Type, IEntityExtender> dictionary)
		{
			var i = 0;
			KeyValuePair<Type, IEntityExtender>? pairExtender = null;

			foreach (var keyValuePair in dictionary)
			{
				if (index == i++)
				{
					pairExtender = keyValuePair;
					break;
				}
			}

			return pairExtender.HasValue ? pi.GetValue(pairExtender.Value) as IEntityExtender : null;
		}

		/// <summary>
		/// Rejects pairs missing either extender and paths whose third segment is exactly Id, e.g.
		/// N[0].Value.Id, so an extender's Id is never copied. The path is only split once both
		/// extenders exist.
		/// </summary>
		private bool IsNotServiceProperty(object extOldValue, object extNewValue, Func<string[]> getProperties)
		{
			if (extOldValue == null || extNewValue == null)
			{
				return false;
			}

			var properties = getProperties();

			return properties.Length < 3 || string.CompareOrdinal(properties[2], IdPropertyName) != 0;
		}

		/// <summary>
		/// Unlike extenders, UDF elements are not added or removed; both sets need an element at
		/// each cached index, or ElementAt throws.
		/// </summary>
		private void UpdateUDFs(EntityWithExtenders<TEntity, TId> entityToUpdate, EntityWithExtenders<TEntity, TId> entity)
		{
			foreach (var udfInfo in UDFsProperties)
			{
				var propertiesInfo = udfInfo.Value.PropertiesInfo;

				var udfsPropInfo = propertiesInfo[0];
				var index = udfInfo.Value.Index;

				TryGetProcessUDFs(udfsPropInfo, index, entityToUpdate, entity, out var oldUdf, out var newUdf);
				ProcessProperties(propertiesInfo.Skip(1).ToArray(), newUdf, oldUdf);
			}
		}

		private static void TryGetProcessUDFs(PropertyInfo udfsPropInfo, int index, EntityWithExtenders<TEntity, TId> entityToUpdate, EntityWithExtenders<TEntity, TId> entity, out IEntityUDFBase<TEntity, TId> oldUdf, out IEntityUDFBase<TEntity, TId> newUdf)
		{
			var oldValue = udfsPropInfo.GetValue(entityToUpdate) as ISet<IEntityUDFBase<TEntity, TId>> ?? throw new InvalidCastException();
			var newValue = udfsPropInfo.GetValue(entity) as ISet<IEntityUDFBase<TEntity, TId>> ?? throw new InvalidCastException();

			oldUdf = oldValue.ElementAt(index);
			newUdf = newValue.ElementAt(index);
		}

		/// <summary>
		/// Parses the text between the first [ and the first ], e.g. N[12] gives 12. Without a ]
		/// the length is negative and Substring throws ArgumentOutOfRangeException, and non-numeric
		/// text throws FormatException.
		/// </summary>
		private static int GetIndex(string property)
		{
			var indexStart = property.IndexOf('[') + 1;
			var indexEnd = property.IndexOf(']');

			return int.Parse(property.Substring(indexStart, indexEnd - indexStart));
		}

		/// <summary>
		/// Cached per plain path: the split segments and the PropertyInfo chain from the wrapper
		/// down to the leaf.
		/// </summary>
		protected readonly struct PropInfo : IEquatable<PropInfo>
		{
			public PropInfo(IReadOnlyList<string> properties, IReadOnlyList<PropertyInfo> propertiesInfo)
			{
				Properties = properties;
				PropertiesInfo = propertiesInfo;
			}

			public IReadOnlyList<string> Properties { get; }

			public IReadOnlyList<PropertyInfo> PropertiesInfo { get; }

			public bool Equals(PropInfo other) => Properties.SequenceEqual(other.Properties) && PropertiesInfo.SequenceEqual(other.PropertiesInfo);

			public override bool Equals(object obj) => obj is PropInfo other && Equals(other);

			public override int GetHashCode()
			{
				unchecked
				{
					return ((Properties != null ? Properties.GetHashCode() : 0) * 397) ^ (PropertiesInfo != null ? PropertiesInfo.GetHashCode() : 0);
				}
			}

			public static bool operator ==(PropInfo data1, PropInfo data2) => data1.Equals(data2);

			public static bool operator !=(PropInfo data1, PropInfo data2) => !data1.Equals(data2);
		}

		/// <summary>
		/// Index is the bracket position, and the first segment in Properties has its bracket
		/// removed. PropertiesInfo holds the dictionary property and the KeyValuePair property,
		/// plus the rest of the chain when setup found both extenders.
		/// </summary>
		protected readonly struct ExtenderInfo : IEquatable<ExtenderInfo>
		{
			public ExtenderInfo(int index, IReadOnlyList<string> properties, IReadOnlyList<PropertyInfo> propertiesInfo)
			{
				Index = index;
				Properties = properties;
				PropertiesInfo = propertiesInfo;
			}
			
			public int Index { get; }

			public IReadOnlyList<string> Properties { get; }

			public IReadOnlyList<PropertyInfo> PropertiesInfo { get; }

			public bool Equals(ExtenderInfo other) => Index == other.Index && Properties.SequenceEqual(other.Properties) && PropertiesInfo.SequenceEqual(other.PropertiesInfo);
			
			public override bool Equals(object obj) => obj is ExtenderInfo other && Equals(other);

			public override int GetHashCode()
			{
				unchecked
				{
					var hashCode = ((Index * 397) ^ (Properties != null ? Properties.GetHashCode() : 0));
					return (hashCode * 397) ^ (PropertiesInfo != null ? PropertiesInfo.GetHashCode() : 0);
				}
			}

			public static bool operator ==(ExtenderInfo data1, ExtenderInfo data2) => data1.Equals(data2);

			public static bool operator !=(ExtenderInfo data1, ExtenderInfo data2) => !data1.Equals(data2);
		}

		/// <summary>
		/// Same layout for UDF paths: PropertiesInfo starts with the UDF set property, followed by
		/// the chain inside the element.
		/// </summary>
		protected readonly struct UDFInfo : IEquatable<UDFInfo>
		{
			public UDFInfo(int index, string[] properties, IReadOnlyList<PropertyInfo> propertiesInfo)
			{
				Index = index;
				Properties = properties;
				PropertiesInfo = propertiesInfo;
			}
			
			public int Index { get; }

			public IReadOnlyList<string> Properties { get; }

			public IReadOnlyList<PropertyInfo> PropertiesInfo { get; }

			public bool Equals(UDFInfo other) => Index == other.Index && Equals(Properties, other.Properties) && Equals(PropertiesInfo, other.PropertiesInfo);

			public override bool Equals(object obj) => obj is UDFInfo other && Equals(other);

			public override int GetHashCode()
			{
				unchecked
				{
					var hashCode = ((Index * 397) ^ (Properties != null ? Properties.GetHashCode() : 0));
					return (hashCode * 397) ^ (PropertiesInfo != null ? PropertiesInfo.GetHashCode() : 0);
				}
			}

			public static bool operator ==(UDFInfo data1, UDFInfo data2) => data1.Equals(data2);

			public static bool operator !=(UDFInfo data1, UDFInfo data2) => !data1.Equals(data2);
		}
	}
}
