using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NHibernate.Mapping;
using NHibernate.Mapping.ByCode;
using MiroLin.BL.ShadowCopy;
using MiroLin.BL.XEye;
using MiroLin.Tools;

namespace MiroLin.BL
{
	/// <summary>
	/// Conventional mapping of the entities by the rules of MappingConvention: every IEntity class that is not
	/// marked NotMapped is an entity (one table per root entity, its subclasses joined), components are
	/// components, members MappingConvention leaves out are not mapped; numeric ids come from a hi/lo table.
	/// Names: table by TableNameByEntity, key column TABLE_ID (PKNameForEntity), reference column PROPERTY_ID
	/// (unless FkBaseNameForProperty has one registered), component columns COMPONENT_MEMBER.
	/// Each mapped class gets its EntityMapMetaData (mapper, table, key, references, details, subclasses), is
	/// queued for audit when its module is audited, and entities under XEye hide their shadow copies.
	/// </summary>
	public class MappingConventionMapper : ConventionModelMapper
	{
		public const string HI_LO_TABLE = "HILO_ID";
		private bool _usesHiLo;
		private readonly HashSet<MemberInfo> _componentParents = new HashSet<MemberInfo>();

		public void ConfigureMappings()
		{
			// A class under a declared entity is declared too; a view model (an interface marked NonMapped, IViewModel) is still none.
			IsEntity((t, declared) => declared && !MappingConvention.IsNotMapped(t) && !HasNonMappedInterface(t) || IsMappedEntity(t));
			IsRootEntity((t, declared) => declared || IsMappedEntity(t) && MappedBase(t) == null);
			IsTablePerClass((t, declared) => declared || IsMappedEntity(t));
			IsComponent((t, declared) => declared || MappingConvention.IsComponent(t));
			IsVersion((m, declared) => declared || m.Name == MappingConvention.VERSION_DEFAULT_PROPNAME);
			IsPersistentProperty((m, declared) => declared || m is System.Reflection.PropertyInfo && m.Name.IndexOf('.') < 0 /* not an explicit interface member */ && !MappingConvention.IsMemberNotMapped(m)
				&& !m.GetCustomAttributes(typeof(SkipPropertyInMappingAttribute), true).Any() && !_componentParents.Contains(m));
			// A component's member typed as the entity holding it (Contact.Container) is the component's parent, not a reference:
			// NHibernate finds a parent by itself only in a component held by a component.
			BeforeMapComponent += (inspector, member, map) =>
			{
				var holder = member.LocalMember.ReflectedType;
				var parent = member.LocalMember.GetPropertyOrFieldType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(p => IsMappedEntity(p.PropertyType) && p.PropertyType.IsAssignableFrom(holder));
				if (parent == null)
					return;
				_componentParents.Add(parent);
				map.Parent(parent);
			};
			BeforeMapClass += (inspector, type, cls) =>
			{
				var md = Register(type, cls);
				cls.Table(md.TableName);
				var idType = MappingConvention.GetIdType(type);
				// An extender shares its master's key (EntityExtenderNhibMap): the repositories load it by the master's id.
				var master = MappingConvention.GetEntityToExtendType(type);
				if (master != null)
					(MappingConvention._entityExtendersTypes.TryGetValue(master, out var exts) ? exts : MappingConvention._entityExtendersTypes[master] = new List<Type>()).Add(type);
				cls.Id(id =>
				{
					id.Column(md.PKName);
					if (master != null)
						id.Generator(Generators.Foreign(type.GetProperty(nameof(IEntityExtender.Master), master)));
					else if (idType == typeof(long) || idType == typeof(int) || idType == typeof(short))
					{
						_usesHiLo = true;
						id.Generator(Generators.HighLow, g => g.Params(new
						{
							table = HI_LO_TABLE,
							column = "NEXT_HI",
							max_lo = MappingConvention.GetHiLoIncrementSize(idType)
						}));
					}
				});
				// The version (Ver) is mapped by its class: the conventional model only leaves it out of the properties. A table made
				// before gets the column with its records at version 1, stored ones (version 0 is a record not stored yet).
				var version = type.GetProperties().FirstOrDefault(p => inspector.IsVersion(p) && inspector.IsPersistentProperty(p));
				if (version != null)
					cls.Version(version, v => v.Column(c => c.Default(1)));
				if (typeof(IEntityWithXEye).IsAssignableFrom(type))
					cls.Filter(ShadowCopyNhibFilter.FILTER_NAME, f => f.Condition(md.PKName + " >= 0"));
			};
			BeforeMapJoinedSubclass += (inspector, type, cls) =>
			{
				var md = Register(type, cls);
				cls.Table(md.TableName);
				cls.Key(k => k.Column(MappingConvention.PKNameForEntity(RootEntity(type))));
				Md(MappedBase(type) ?? type.BaseType).Relations[type.Name] = new EntityMapMetaDataRel { Role = EntityRelRole.SubClass, PropertyName = type.Name, MetaData = md };
			};
			// A subclass by discriminator (the saved structures' kinds) has the metadata of its root's table, so filters on it find its mapping.
			BeforeMapSubclass += (inspector, type, cls) =>
			{
				var md = Register(type, cls);
				md.TableName = MappingConvention.TableNameByEntity(RootEntity(type));
				md.PKName = MappingConvention.PKNameForEntity(RootEntity(type));
			};
			BeforeMapManyToOne += (inspector, member, map) =>
			{
				var owner = member.GetRootMember().ReflectedType;
				var target = member.LocalMember.GetPropertyOrFieldType();
				// An entity's only reference to an extender (a statement's Account2Rec or Account2Cash) is named by the extender's
				// key column (RC2ACC_ID, CSH2ACC_ID), as the modules' SQL joins it; a detail row's Owner (an import error's statement
				// link) keeps OWNER_ID, the key its owner's collection reads.
				var column = member.PreviousPath == null && MappingConvention.IsExtender(target) && !(MappingConvention.IsPsevdoComponent(owner) && member.LocalMember.Name == nameof(CmpPsevdoOwned<long, object>.Owner)) && owner.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Count(p => p.PropertyType == target && inspector.IsPersistentProperty(p)) == 1
					? MappingConvention.PKNameForEntity(target) : member.ToColumnName().ToUpperInvariant() + MappingConvention.PK_COL_SUFFIX;
				map.Column(column);
				// A registered FK name is the base of the constraint's name (several references may share it), not the column.
				var fkBase = MappingConvention.FkBaseNameForProperty(member, null);
				if (fkBase != null)
					map.ForeignKey(fkBase + "_" + column);
				if (member.PreviousPath == null && IsMappedEntity(owner) && IsMappedEntity(target))
					Md(owner).Relations[member.LocalMember.Name] = new EntityMapMetaDataRel
						{ Role = EntityRelRole.Ref, PropertyName = member.LocalMember.Name, DBColName = column, MetaData = Md(target) };
			};
			BeforeMapProperty += (inspector, member, map) =>
			{
				// An origin (a component holding only its Id) is stored in the column of the property holding it (Origin), as the modules' SQL reads it.
				if (member.PreviousPath != null)
					map.Column(member.LocalMember.Name == "Id" && member.PreviousPath.PreviousPath == null ? member.PreviousPath.ToColumnName() : member.ToColumnNameUnderscore());
				// Notes are a text of any length.
				if (MappingConventionChecks.IsStringClob(member.LocalMember))
					map.SetNVarcharMax();
			};
			// A link table's item column is the item's key column name (OWNER_ID, ITEM_ID), so both sides of a link read it alike.
			BeforeMapManyToMany += (inspector, member, map) =>
			{
				var item = member.LocalMember.GetPropertyOrFieldType().DetermineCollectionElementOrDictionaryValueType();
				if (MappingConvention.PKNameForEntity(item) != MappingConvention.PKNameForEntity(member.GetRootMember().ReflectedType))
					map.Column(MappingConvention.PKNameForEntity(item));
			};
			BeforeMapBag += (inspector, member, map) => MapDetails(inspector, member, map);
			BeforeMapSet += (inspector, member, map) => MapDetails(inspector, member, map);
			BeforeMapList += (inspector, member, map) => MapDetails(inspector, member, map);
			BeforeMapMap += (inspector, member, map) => MapDetails(inspector, member, map);
		}

		/// <summary>
		/// A collection of pseudo-components owned by the entity is the inverse side of their Owner reference
		/// (column OWNER_ID), in a component too, and saved and deleted with it (a detail); other collections are keyed by the owner's key column
		/// (a many-to-many link, or a relation).
		/// A many-to-many link table takes the name registered for the property, else OWNER_2_PROPERTY, with the owner's module prefix;
		/// a collection of plain values likewise, else OWNER_PROPERTY.
		/// </summary>
		private void MapDetails(IModelInspector inspector, PropertyPath member, ICollectionPropertiesMapper map)
		{
			var owner = member.GetRootMember().ReflectedType;
			var item = member.LocalMember.GetPropertyOrFieldType().DetermineCollectionElementOrDictionaryValueType();
			var name = member.LocalMember.Name;
			var link = MappingConvention._tableNamesForProp.FirstOrDefault(kv => kv.Key.Name == name && kv.Key.DeclaringType.IsAssignableFrom(owner)).Value;
			if (item == null || !IsMappedEntity(item))
			{
				// A collection of plain values (an enum set, strings, a dictionary) lies in a table of its owner, keyed by the owner's key column.
				map.Key(k => k.Column(MappingConvention.PKNameForEntity(owner)));
				map.Table(link != null ? MappingConvention.GetTablePrefixByEntity(owner) + link : MappingConvention.TableNameByEntity(owner) + "_" + name.ToUpperInvariant());
				// Its values are the owner's own detail (copied with it on a clone); their metadata is no entity's, so it is not registered.
				if (member.PreviousPath == null)
					Md(owner).Relations[name] = new EntityMapMetaDataRel { Role = EntityRelRole.Detail, PropertyName = name, MetaData = new EntityMapMetaData { EntityType = item } };
				return;
			}
			// A pseudo-component refers to its owner by Owner, or by a reference of the owner's type kept out of its JSON as Owner is (a process's rule link, Process).
			var ownedBy = (item.GetProperty(nameof(CmpPsevdoOwned<long, object>.Owner)) ?? (MappingConvention.IsPsevdoComponent(item) ? item.GetProperties().FirstOrDefault(p =>
				IsMappedEntity(p.PropertyType) && p.PropertyType.IsAssignableFrom(owner) && p.IsDefined(typeof(Newtonsoft.Json.JsonIgnoreAttribute), true)) : null))?.PropertyType;
			var isDetail = ownedBy != null && ownedBy.IsAssignableFrom(owner);
			map.Key(k => k.Column(isDetail ? nameof(CmpPsevdoOwned<long, object>.Owner).ToUpperInvariant() + MappingConvention.PK_COL_SUFFIX : MappingConvention.PKNameForEntity(owner)));
			if (isDetail)
			{
				map.Inverse(true);
				map.Cascade(Cascade.All | Cascade.DeleteOrphans);
			}
			if (inspector.IsManyToManyItem(member.LocalMember))
			{
				// The other side of a link registered on the item's collection of owners reads that link.
				var back = MappingConvention._tableNamesForProp.FirstOrDefault(kv => kv.Key.DeclaringType.IsAssignableFrom(item)
					&& (kv.Key as PropertyInfo)?.PropertyType.DetermineCollectionElementOrDictionaryValueType() == owner).Value;
				map.Table(link != null ? MappingConvention.GetTablePrefixByEntity(owner) + link
					: back != null ? MappingConvention.GetTablePrefixByEntity(item) + back
					: MappingConvention.TableNameByEntity(owner) + MappingConvention.LINK_2_ + name.ToUpperInvariant());
			}
			// A property handing out an evented wrapper keeps the collection in _name: NHibernate uses that field.
			if (member.LocalMember.DeclaringType.GetField("_" + char.ToLowerInvariant(name[0]) + name.Substring(1), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null)
				map.Access(Accessor.Field);
			if (member.PreviousPath == null) // a component's collection is no relation of the entity's own
			Md(owner).Relations[member.LocalMember.Name] = new EntityMapMetaDataRel
				{ Role = isDetail ? EntityRelRole.Detail : inspector.IsManyToManyItem(member.LocalMember) ? EntityRelRole.Many2Many : EntityRelRole.Relation, PropertyName = member.LocalMember.Name, MetaData = Md(item) };
		}

		private EntityMapMetaData Register(Type type, IEntityAttributesMapper mapper)
		{
			var md = Md(type);
			md.Mapped = true;
			md.Mapper = mapper;
			md.TableName = MappingConvention.TableNameByEntity(type);
			md.PKName = MappingConvention.PKNameForEntity(type);
			md.PKType = MappingConvention.GetIdType(type);
			md.Role = MappingConvention.IsPsevdoComponent(type) ? EntityRole.Detail
				: MappingConvention.IsExtender(type) ? EntityRole.Extender
				: MappingConvention.IsUDF(type) ? EntityRole.UDF : EntityRole.Entity;
			MappingConvention.AuditIfNeeded(type);
			return md;
		}

		private static EntityMapMetaData Md(Type type)
		{
			var md = EntityMetaDataManager.EntityMetaData(type);
			if (md == null)
				EntityMetaDataManager.AddMd(type, md = new EntityMapMetaData { EntityType = type });
			return md;
		}

		public void FinishMappingCompilation()
		{
		}

		/// <summary>The table of the hi/lo generator with its first row, or null when no entity uses it.</summary>
		public IAuxiliaryDatabaseObject CreateHighLowScript() => _usesHiLo
			? new SimpleAuxiliaryDatabaseObject(
				"CREATE TABLE " + HI_LO_TABLE + " (NEXT_HI BIGINT NOT NULL); INSERT INTO " + HI_LO_TABLE + " VALUES (1)",
				"DROP TABLE " + HI_LO_TABLE)
			: null;

		/// <summary>The generic bases (Entity&lt;&gt;, EntityVersioned&lt;&gt;, ...) are not entities: the first concrete class is the root.</summary>
		private static Type RootEntity(Type t) => MappedBase(t) is Type b ? RootEntity(b) : t;

		/// <summary>The nearest mapped entity t derives from, past generic intermediate classes, or null.</summary>
		private static Type MappedBase(Type t)
		{
			for (var b = t.BaseType; b != null; b = b.BaseType)
				if (IsMappedEntity(b))
					return b;
			return null;
		}

		private static bool IsMappedEntity(Type t) =>
			t.IsClass && typeof(IEntity).IsAssignableFrom(t) && !t.IsGenericType
			&& !MappingConvention.IsNotMapped(t) && !MappingConvention.IsComponent(t) && !t.IsDefined(typeof(MiroLin.Tools.NotInspectTypeAttribute), false)
			&& !t.IsDefined(typeof(NonMappedAttribute), true) && !HasNonMappedInterface(t);

		private static bool HasNonMappedInterface(Type t) => t.GetInterfaces().Any(i => i.IsDefined(typeof(NonMappedAttribute), false));
	}
}
