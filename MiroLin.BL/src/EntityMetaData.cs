/*
 * Keeps the mapping metadata of each entity type, read lazily from NHibernate's class mapping, in
 * a static registry indexed both by Type and by full type name. Registration code fills each
 * entry's fields and Relations dictionary, and lookups then answer questions about tables, primary
 * keys, inheritance, relations and UDF companions. Relation lookups walk up registered base
 * classes. The foreign-key inspector scans every registered relation for an FK name that appears
 * in a database error text and turns the match into technical and localized messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using NHibernate.Mapping;
using NHibernate.Mapping.ByCode;
using MiroLin.BL.UDF;
using MiroLin.Tools;

namespace MiroLin.BL {
	/// <summary>
	/// Metadata of one mapped entity; most derived values are computed on first read and cached in
	/// the private fields below, so EntityType and Relations must be filled before those reads.
	/// </summary>
	public class EntityMapMetaData {
		private PersistentClass _nhibMap;
		/// <summary>
		/// Volatile so the unlocked first check in PropertiesNames sees a list only after it has
		/// been fully assigned.
		/// </summary>
		private volatile List<string> _propNames;
		private string _tableName;
		private Type _baseMapedClass;
		private List<EntityMapMetaDataRel> _joinedSubclasses;
		private List<Type> _joinedSubclassesTypes;
		/// <summary>
		/// Null means not computed yet, which keeps it apart from a cached false.
		/// </summary>
		private bool? _hasJoinedSubclass;
		private readonly object _lck = new object();

		public IDictionary<string, EntityMapMetaDataRel> Relations { get; } = new Dictionary<string, EntityMapMetaDataRel>();

		public EntityMapMetaData() {
			Mapped = false;
		}

		public Type EntityType { get; set; }

		public bool Mapped { get; set; }

		public EntityRole Role { get; set; }

		public IEntityAttributesMapper Mapper { get; set; }

		/// <summary>
		/// The first read builds an NHibernate configuration through the factory from IocContainer
		/// and keeps the class mapping for EntityType.
		/// </summary>
		public PersistentClass NhibMap => _nhibMap ?? (_nhibMap = IocContainer.Get<INhibConfigurationFactory>().Create().GetClassMapping(EntityType));

		public IReadOnlyList<string> PropertiesNames {
			get {
				if(_propNames != null) {
					return _propNames;
				}
				// Double-checked locking: a second thread waiting here finds the list already
				// built and returns it without rebuilding.
				lock(_lck) {
					if(_propNames != null) {
						return _propNames;
					}
					List<string> names = NhibMap.PropertyIterator.Select(x => x.Name).ToList();
					// The full list is built in a local and assigned to the field once, so a reader
					// outside the lock never sees a list that lacks inherited names.
					_propNames = names.Union(NhibMap.PropertyClosureIterator.Select(x => x.Name).ToList()).ToList();
				}
				return _propNames;
			}
		}

		public string TableName {
			// When the temp prefix is not "#" and the stored name starts with "#", every "#" in it
			// is swapped for the prefix, so "#Orders" with prefix P becomes "POrders"; a null
			// stored name is returned as null.
			get => TempTablesManager.TEMP_PREFIX != "#" && (_tableName?.StartsWith("#", StringComparison.InvariantCultureIgnoreCase) ?? false) ? _tableName.Replace("#", TempTablesManager.TEMP_PREFIX) : _tableName;
			set => _tableName = value;
		}

		public string PKName { get; set; }

		public Type PKType { get; set; }

		/// <summary>
		/// PKType must be set before this is read; inherited CompositeIdAttribute declarations
		/// count too.
		/// </summary>
		public bool IsCompositePK => PKType.GetCustomAttributes(typeof(CompositeIdAttribute), true).Length != 0;

		public bool IsInherited => NhibMap is Subclass;

		public Type BaseClass {
			get {
				// A root mapping is not a Subclass, so it has no base class and the cache is not
				// touched.
				if(!(NhibMap is Subclass s)) {
					return null;
				}
				if(_baseMapedClass != null) {
					return _baseMapedClass;
				}
				// The search starts at the hierarchy root because a Subclass mapping is matched
				// from its parent's list of direct subclasses.
				_baseMapedClass = GetMapeBaseClassFromRoot(s.RootClazz);
				return _baseMapedClass;
			}
		}
		/// <summary>
		/// Depth-first search for the parent of EntityType: for root A → B → C and EntityType C,
		/// A's child B does not match, so the search goes into B, finds C and returns B's mapped
		/// class; null when no match.
		/// </summary>
		private Type GetMapeBaseClassFromRoot(PersistentClass root) {
			foreach(Subclass child in root.DirectSubclasses) {
				if(child.EntityName == EntityType.FullName) {
					return root.MappedClass;
				}
				Type result;
				if(child.HasSubclasses) {
					result = GetMapeBaseClassFromRoot(child);
					if(result != null) {
						return result;
					}
				}
			}
			return null;
		}
		public EntityMapMetaData SecuredBy { get; set; }

		/// <summary>
		/// Built from Relations once, so relations added after the first read are not reflected.
		/// </summary>
		public IReadOnlyList<EntityMapMetaDataRel> JoinedSubclasses => _joinedSubclasses ?? (_joinedSubclasses = Relations.Values.Where(x => x.Role == EntityRelRole.SubClass).ToList());

		public IReadOnlyList<Type> JoinedSubclassesTypes => _joinedSubclassesTypes ?? (_joinedSubclassesTypes = JoinedSubclasses.Select(x => x.MetaData.EntityType).ToList());

		/// <summary>
		/// Cached apart from JoinedSubclasses, so it can be read without building that list.
		/// </summary>
		public bool HasJoinedSubclass => (_hasJoinedSubclass ?? (_hasJoinedSubclass = Relations.Any(x => x.Value.Role == EntityRelRole.SubClass))).Value;
	}

	/// <summary>
	/// One relation from an entity to another; MetaData is the entity at the far end and BackRel
	/// the same link seen from that side.
	/// </summary>
	public class EntityMapMetaDataRel {
		public EntityRelRole Role { get; set; }
		public bool IsOne2One { get; set; }
		public string PropertyName { get; set; }
		public string DBColName { get; set; }
		public bool IsPsevdoCmp { get; set; }
		public string FKName { get; set; }
		public string M2NTableName { get; set; }
		public EntityMapMetaData MetaData { get; set; }
		public EntityMapMetaDataRel BackRel { get; set; }
	}

  public static class EntityMetaDataManager {
		/// <summary>Initial data structure provider</summary>
		internal static IReadOnlyDictionary<string, EntityMapMetaData> Inst { get; } = new Dictionary<string, EntityMapMetaData>();
		
		internal static IReadOnlyDictionary<Type, EntityMapMetaData> InstByTp { get; } = new Dictionary<Type, EntityMapMetaData>();

		/// <summary>
		/// Dictionary.Add throws on a duplicate Type or full name, so each type can be registered
		/// once.
		/// </summary>
		public static void AddMd(Type tp, EntityMapMetaData md) {
			if(tp == null) {
				throw new ArgumentNullException(nameof(tp));
			}
			((Dictionary<Type, EntityMapMetaData>)InstByTp).Add(tp, md);
			((Dictionary<string, EntityMapMetaData>)Inst).Add(tp.FullName, md);
		}

		/// <summary>
		/// Entries added here are found only by the string lookups, not by Type lookups or by scans
		/// over InstByTp.
		/// </summary>
		public static void AddMdByNamdeOnly(string name, EntityMapMetaData md) {
			((Dictionary<string, EntityMapMetaData>)Inst).Add(name, md);
		}

		public static bool ContainsEntityMetaData(Type entityType) {
			if(entityType == null) {
				throw new ArgumentNullException(nameof(entityType));
			}
			return InstByTp.ContainsKey(entityType);
		}

		/// <summary>Get metadata by element type</summary>
		public static EntityMapMetaData EntityMetaData(Type entityType) {
			if(entityType == null) {
				throw new ArgumentNullException(nameof(entityType));
			}
			return InstByTp.TryGetValue(entityType, out EntityMapMetaData md) ? md : null;
		}

		/// <summary>Get metadata by element type</summary>
		public static EntityMapMetaData EntityMetaData(string fullTypeName) {
			if(fullTypeName == null) {
				throw new ArgumentNullException(nameof(fullTypeName));
			}
			return Inst.TryGetValue(fullTypeName, out EntityMapMetaData md) ? md : null;
		}

		/// <summary>
		/// Looks in the entity's own relations, then recurses through registered base classes; for
		/// C deriving from B that declares "Owner", a call on C returns (B's metadata, Owner
		/// relation), and when nothing matches it returns (currentMd, null).
		/// </summary>
		public static (EntityMapMetaData currentMd, EntityMapMetaDataRel targetMd) GetMetaDataByRelationProp(EntityMapMetaData currentMd, string propName) {
			if(currentMd == null) {
				throw new ArgumentNullException(nameof(currentMd));
			}
			if(currentMd.Relations.TryGetValue(propName, out EntityMapMetaDataRel result)) {
				return (currentMd, result);
			}
			if(currentMd.BaseClass == null) {
				return (currentMd, null);
			}
			EntityMapMetaData entityMapMetaData = EntityMetaData(currentMd.BaseClass);
			if(entityMapMetaData == null) {
				return (currentMd, null);
			}
			(EntityMapMetaData currentMd, EntityMapMetaDataRel targetMd) tuple = GetMetaDataByRelationProp(entityMapMetaData, propName);
			if(tuple.targetMd == null) {
				return (currentMd, null);
			}
			return tuple;
		}

		public static string ActualTableNameByEntity(Type entityType) {
			if(entityType == null) {
				throw new ArgumentNullException(nameof(entityType));
			}
			// The indexer throws KeyNotFoundException for an unregistered type, unlike
			// EntityMetaData, which returns null.
			return InstByTp[entityType].TableName;
		}

		public static string ActualTableNameByEntity(string entityFullName) {
			if(entityFullName == null) {
				throw new ArgumentNullException(nameof(entityFullName));
			}
			return Inst[entityFullName].TableName;
		}

		public static string ActualTablePKColNameByEntity(Type entityType) {
			if(entityType == null) {
				throw new ArgumentNullException(nameof(entityType));
			}
			return InstByTp[entityType].PKName;
		}

		public static string ActualTablePKColNameByEntity(string entityFullName) {
			if(entityFullName == null) {
				throw new ArgumentNullException(nameof(entityFullName));
			}
			return Inst[entityFullName].PKName;
		}

		public static string ActualTableColName(Type entityType, string propName) {
			// Takes the first mapped column of the property; an unregistered type or unknown
			// property ends in an exception rather than null.
			return ((Column) EntityMetaData(entityType).NhibMap.GetProperty(propName).ColumnIterator.First()).Name;
		}

		public static Type EntityTypeByFullName(string entityFullName) {
			return Inst.TryGetValue(entityFullName, out EntityMapMetaData md) ? md.EntityType : null;
		}

		public static Type EntityTypeByShortName(string shortName) {
			// When several types share a short name, the first one met in dictionary enumeration
			// wins.
			return InstByTp.Values.FirstOrDefault(x => x.EntityType.Name == shortName)?.EntityType;
		}

		public static IEnumerable<Type> GetUdfsEntitiesTypes() {
			// The owner of a UDF is the entity its IEntityUDFBase<TEntity, TId> names (its key's owner is no relation of the mapping's).
			return InstByTp.Values.Where(x => x.Role == EntityRole.UDF).Select(metaData => metaData.EntityType.GetImplementedGenericInterface(typeof(IEntityUDFBase<,>)).GetGenericArguments()[0]);
		}

		/// <returns>Entities sorted by alphabet</returns>
		public static IList<KeyValuePair<Guid, string>> GetEntitiesTypeClassIds() {
			// Keyed by class Guid, so two types with one Guid make ToDictionary throw; the pairs
			// are then sorted by localized caption.
			return GetEntitiesTypes().
				ToDictionary(ClassesByIdRegistry.GetIdByTypeAsGuid, LocalizationHelper.GetEntityCaption).
				AsEnumerable().
				OrderBy(x => x.Value).ToList();
		}

		public static IEnumerable<Type> GetEntitiesTypes() {
			return InstByTp.Values.Where(x => x.Role == EntityRole.Entity).Select(metaData => metaData.EntityType).
				Where(t => GenericTools.SubclassOfGenericLevel(typeof(Entity<>), t) != 0 && ClassesByIdRegistry.IdByType.ContainsKey(t));
		}

		public static Type GetEntityTypeByTableName(string tableName) {
			// Compares against the TableName getter, so the name after temp-prefix substitution
			// must be passed.
			return InstByTp.Values.FirstOrDefault(x => x.TableName == tableName)?.EntityType;
		}

		public static bool IsUDFSupported(Type entityType) {
			return GetUDFMetaData(entityType) != null;
		}

		/// <summary>
		/// Results are memoized globally under the given cache key, so a type is not rescanned on
		/// each call.
		/// </summary>
		private static readonly Func<Type, EntityMapMetaData> _getUDFMetaDataImpl = CacheHelper.MemoizeGlobal<Type, EntityMapMetaData>(entityType => {
			// The UDF of an entity is the one whose IEntityUDFBase<TEntity, TId> names it (its key's owner is no relation of the mapping's).
			return InstByTp.Values.FirstOrDefault(x => x.Role == EntityRole.UDF && x.EntityType.GetImplementedGenericInterface(typeof(IEntityUDFBase<,>)).GetGenericArguments()[0] == entityType);
		}, "EntityMapMetaData#_getUDFMetaDataImpl");
		internal static EntityMapMetaData GetUDFMetaData(Type entityType) {
			return _getUDFMetaDataImpl(entityType);
		}

		public static Type GetEntityUdfType(Type entityType) {
			return GetUDFMetaData(entityType)?.EntityType;
		}

		/// <returns>For entities without UDF support null will be returned</returns>
		public static IEntityUDFBase<T, TId> CreateUDFInstanceForType<T, TId>() where T : IEntity<TId> {
			EntityMapMetaData udfMd = GetUDFMetaData(typeof(T));
			// Needs a public parameterless constructor on the UDF type; the cast throws if it does
			// not implement IEntityUDFBase<T, TId>.
			return udfMd != null ? (IEntityUDFBase<T, TId>) Activator.CreateInstance(udfMd.EntityType) : null;
		}

		// STATIC METHODS
		// Вытащите тип связи и сущность, нарушивших ограничение, которые находятся в сообщении.

		public static bool InspectFKViolationExceptionMsg(string exceptionMsg, out string fkName, out string newMsg, out string entFullName, out string userFriendlyMsg) {
			if(exceptionMsg == null) {
				throw new ArgumentNullException(nameof(exceptionMsg));
			}
			// The out values start empty so callers get defined values on a false return, though
			// entFullName becomes null when no relation matches.
			fkName = string.Empty;
			newMsg = string.Empty;
			entFullName = string.Empty;
			userFriendlyMsg = string.Empty;
			// Relations of the Ref role whose FK name occurs in the message are preferred; any
			// other role is the fallback.
			EntityMapMetaData pointedTableMd = InstByTp.Values.FirstOrDefault(x => x.Relations.Values.Any(y => exceptionMsg.Contains(y.FKName) && y.Role == EntityRelRole.Ref)) ?? InstByTp.Values.FirstOrDefault(x => x.Relations.Values.Any(y => exceptionMsg.Contains(y.FKName)));
			entFullName = pointedTableMd?.EntityType.FullName;
			EntityMapMetaDataRel pointingTableRelMd = pointedTableMd != null ? pointedTableMd.Relations.Values.FirstOrDefault(y => exceptionMsg.Contains(y.FKName)) : null;
			if(pointingTableRelMd == null) {
				return false;
			}
			fkName = pointingTableRelMd.FKName;
			newMsg = exceptionMsg;
			Type entType = pointingTableRelMd.MetaData.EntityType;
			Type relEntType = pointedTableMd.EntityType;
			var entityCaption = LocalizationHelper.GetEntityCaption(entType);
			var relEntityCaption = LocalizationHelper.GetEntityCaption(relEntType);
			// Only the last segment of a dotted property path is captioned, so "Address.City" is
			// looked up as "City".
			var relPropCaption = LocalizationHelper.GetPropertyCaption(relEntType, pointingTableRelMd.PropertyName?.Split('.').Last());
			// The keywords are tested in INSERT, UPDATE, DELETE order; if none occurs, newMsg
			// keeps the original message and the details are appended to it.
			if(pointingTableRelMd.Role == EntityRelRole.Ref) {
				if(exceptionMsg.Contains("INSERT ")) {
					newMsg = "Cannot create entity." + Environment.NewLine;
				} else if(exceptionMsg.Contains("UPDATE ")) {
					newMsg = "Cannot update entity." + Environment.NewLine; ;
				} else if(exceptionMsg.Contains("DELETE ")) {
					newMsg = "Cannot delete entity." + Environment.NewLine; ;
				}
				if(exceptionMsg.Contains("DELETE ")) {
					newMsg += "Entity " + entType.Name + " is referenced by " + relEntType.Name + "." + pointingTableRelMd.PropertyName + Environment.NewLine;
					userFriendlyMsg = SR.CantDeleteReferencedEntity(entityCaption, relPropCaption, relEntityCaption);
				} else {
					newMsg += "Wrong reference in " + relEntType.Name + "." + pointingTableRelMd.PropertyName + " property to " + entType.Name + Environment.NewLine;
					userFriendlyMsg = SR.CantInsertUpdateReferencedEntity(relEntityCaption, relPropCaption, entityCaption);
				}
				newMsg += pointingTableRelMd.FKName + " violated." + Environment.NewLine;
			} else {
				// For links other than Ref only the technical message is built, and
				// userFriendlyMsg stays empty.
				newMsg = "Cannot modify entity." + Environment.NewLine;
				newMsg += "Link between " + relEntType.Name + "." + pointingTableRelMd.PropertyName + " and " + entType.Name + " is invalid" + Environment.NewLine;
				newMsg += pointingTableRelMd.FKName + " violated." + Environment.NewLine;
			}
			return true;
		}
	}
}
