/*
 * Extension methods on ISessionHelper work out which mapped properties of an entity differ from
 * the state NHibernate loaded into the session, and report dirty names, old and current values, or
 * a rebuilt copy of the old object. GetOldEntry finds the persistence-context entry, and
 * GetDirtyPropsImpl builds one PropertyEntity per mapped property by comparing the loaded state
 * with current values through the persister's FindDirty. Depending on the DirtyAnalysisMode flags,
 * it then descends into collections (GetCollectionProps), referenced entities (a recursive call)
 * and components (GetComponentEntities). An entity with no loaded state that IsNewEntity accepts
 * is reported through GetNewEntityProps with every non-null property marked Inserted. The public
 * predicates and getters only filter these lists, and PreprocessState can force uninitialized
 * collections to load as a side effect.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using log4net;
using NHibernate;
using NHibernate.Collection;
using NHibernate.Engine;
using NHibernate.Persister.Entity;
using NHibernate.Proxy;
using NHibernate.Tuple;
using NHibernate.Tuple.Entity;
using NHibernate.Type;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;

namespace MiroLin.BL
{
    /// <summary>Содержит расширения и процедуры отслеживания изменения состояния сущности</summary>
    public static class EntityDirtyStateHelper
    {
        /// <summary>
        /// Name of the back-reference property. It is skipped when descending into referenced
        /// entities and set to null on rebuilt old collection elements, so that the rebuilt copies
        /// do not point back at the live owner.
        /// </summary>
        private const string OWNER_PROP = "Owner";
        /// <summary>
        /// Timestamp property names. They are matched by exact top-level name, so a prefixed name
        /// such as "Address.CreationDateTime" never matches; GetPropsToCheck drops them when
        /// excludeModificationTimeStamps is set.
        /// </summary>
        private static readonly string[] _timeStampNames = {"CreationDateTime", "ModificationDateTime"};
        /// <summary>
        /// One-element name buffer for the single-name overloads, reached only through WorkArr1El.
        /// Each thread gets its own array, and the next single-name call on that thread overwrites
        /// it.
        /// </summary>
        [ThreadStatic] private static string[] _workArr1El;

        /// <summary>
        /// Returns the entry holding the loaded snapshot plus the persister. entity is passed by
        /// ref because a proxy is replaced with the real instance, and callers go on using that
        /// instance. When the object is not in this session's context, the same Id is loaded with
        /// session.Get and that instance's entry is used. The values are still read from the passed
        /// object, so a detached object is compared against the freshly loaded state. A null entry
        /// means there is no snapshot.
        /// </summary>
        internal static (EntityEntry oldEntry, IEntityPersister entityPersister) GetOldEntry(ISessionHelper session,
            ISessionImplementor sessionImpl, ref object entity)
        {
            IPersistenceContext persistenceContext = sessionImpl.PersistenceContext;
            if (entity is INHibernateProxy castEntity)
            {
                // An uninitialized proxy is initialized and reassociated, so its target exists
                // before GetEntry looks it up; an initialized one is simply unwrapped.
                entity = castEntity.HibernateLazyInitializer.IsUninitialized
                    ? persistenceContext.UnproxyAndReassociate(castEntity)
                    : persistenceContext.Unproxy(castEntity);
            }

            EntityEntry oldEntry = persistenceContext.GetEntry(entity);
            if (oldEntry == null)
            {
                // The cast requires an IEntity and throws InvalidCastException otherwise.
                // GetDirtyPropsImpl checks this before calling, GetDirtyPropsEx does not.
                object foundEntity = session.Get(entity.GetType().FullName, ((IEntity) entity).Id);
                if (foundEntity is INHibernateProxy)
                {
                    foundEntity = persistenceContext.Unproxy(foundEntity);
                }

                oldEntry = persistenceContext.GetEntry(foundEntity);
            }

            // The entry's own entity name is preferred; the runtime type's full name is only the
            // fallback when no entry exists.
            string entityName = oldEntry == null ? entity.GetType().FullName : oldEntry.EntityName;
            IEntityPersister entityPersister = sessionImpl.Factory.GetEntityPersister(entityName);
            return (oldEntry, entityPersister);
        }

        /// <summary>Имеются ли в наличии свойства-метки времени, отслеживающие изменения сущности</summary>
        /// <param name="session">Сессия</param>
        /// <param name="entity">Объект для анализа</param>
        /// <param name="restoreIfModified">Нужно ли восстановить свойства-метки времени, если они были изменены?</param>
        /// <returns>true, если свойства-метки времени в наличии.</returns>
        public static bool CheckTimeStampsModified(this ISessionHelper session, object entity,
            bool restoreIfModified = false)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // Timestamps are deliberately kept in the analysis here. For a new entity
            // GetDirtyPropsImpl puts everything in the second slot, so dirtyProps is empty and the
            // result is false.
            IReadOnlyList<PropertyEntity> dirtyProps =
                GetDirtyPropsImpl(session, entity, excludeModificationTimeStamps: false).dirtyProps;
            bool modified = dirtyProps.Any(x => _timeStampNames.Contains(x.Name));
            if (!modified || !restoreIfModified)
            {
                return modified;
            }

            // PropertyEntity.Id is the index into the persister's property arrays, which is why it
            // can be passed straight to SetPropertyValue. The persister is resolved from the
            // unproxied type.
            IEntityPersister entityPersister =
                session.GetSessionImplementation().Factory.GetEntityPersister(entity.GetEntityType().FullName);
            foreach (PropertyEntity entity1 in dirtyProps)
            {
                if (_timeStampNames.Contains(entity1.Name))
                {
                    entityPersister.SetPropertyValue(entity, entity1.Id, entity1.OldValue);
                }
            }

            // After the old values are written back, the timestamps no longer differ from the
            // snapshot, but true is still returned to report that they had been modified.
            return true;
        }

        /// <summary>
        ///     Имеет ли сущность измененные свойства по сравнению с исходным состоянием, загруженным из БД (вызов не
        ///     сетит грязные пропы)
        /// </summary>
        /// <param name="session">Сессия</param>
        /// <param name="entity">Объект для анализа</param>
        /// <param name="analysisMode">Уровень отслеживания (по умолчанию <see cref="DirtyAnalysisMode.CmpSimple" />)</param>
        public static bool IsDirtyEntity(this ISessionHelper session, object entity,
            DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // GetDirtyPropNames excludes timestamps by default, so a change to only
            // CreationDateTime or ModificationDateTime gives false. A new entity with any non-null
            // property gives true, because its inserted properties are returned as names.
            return session.GetDirtyPropNames(entity, analysisMode: analysisMode)?.Count > 0;
        }

        /// <summary>
        ///     Имеет ли сущность измененное свойство <paramref name="propertyName" /> по сравнению с исходным состоянием,
        ///     загруженным из БД
        /// </summary>
        /// <param name="session">Сессия</param>
        /// <param name="entity">Объект</param>
        /// <param name="propertyName">Имя свойства для проверки</param>
        /// <param name="analysisMode">
        ///     Уровень отслеживания (по умолчанию
        ///     <see       cref="DirtyAnalysisMode.ColElementsState|DirtyAnalysisMode.CmpSimple" />
        ///     )
        /// </param>
        public static bool IsDirtyProperty(this ISessionHelper session, object entity,
            string propertyName,
            DirtyAnalysisMode analysisMode =
                DirtyAnalysisMode.ColElementsState | DirtyAnalysisMode.CmpSimple)
        {
            // The thread's reusable buffer is handed over as a one-name collection. This works
            // because IsDirtyProperties enumerates it completely before returning.
            WorkArr1El[0] = propertyName;
            return IsDirtyProperties(session, entity, WorkArr1El, analysisMode);
        }

        /// <summary>
        ///     Имеет ли сущность измененное(ые) свойство(а) <paramref name="propertyNames" /> по сравнению с исходным
        ///     состоянием, загруженным из БД
        /// </summary>
        /// <param name="session">Сессия</param>
        /// <param name="entity">Объект</param>
        /// <param name="propertyNames">Имена свойств для проверки</param>
        /// <param name="analysisMode">Уровень отслеживания (по умолчанию <see cref="DirtyAnalysisMode.CmpSimple" />)</param>
        public static bool IsDirtyProperties(this ISessionHelper session, object entity,
            IReadOnlyCollection<string> propertyNames,
            DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (propertyNames == null)
            {
                throw new ArgumentNullException(nameof(propertyNames));
            }

            // Timestamps are included, so they can be asked about by name. Names are compared
            // exactly, so nested entries are only matched by their prefixed form, e.g.
            // "Address.City". The loop stops at the first requested name found.
            foreach (string dirtyPropName in session.GetDirtyPropNamesImpl(entity, false, analysisMode))
            {
                if (propertyNames.Contains(dirtyPropName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///     Проверить, что только свойства <paramref name="propertyNames" /> сущности
        ///     <paramref name="entity" /> были изменены
        /// </summary>
        /// <param name="session">Сессия</param>
        /// <param name="entity">Объект</param>
        /// <param name="propertyNames">Имена проверяемых свойств</param>
        /// <param name="analysisMode">Уровень отслеживания (по умолчанию <see cref="DirtyAnalysisMode.CmpSimple" />)</param>
        public static bool IsOnlyPropertiesDirty(this ISessionHelper session, object entity,
            IReadOnlyCollection<string> propertyNames,
            DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (propertyNames == null)
            {
                throw new ArgumentNullException(nameof(propertyNames));
            }

            // True is also returned when nothing is dirty at all. Example: dirty {A, B} with
            // propertyNames {A} returns false at B; dirty {} returns true.
            foreach (string dirtyPropName in session.GetDirtyPropNamesImpl(entity, false, analysisMode))
            {
                if (!propertyNames.Contains(dirtyPropName))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>Получить имена грязных свойств сущности</summary>
        /// <param name="session">Сессия</param>
        /// <param name="entity">Объект для анализа</param>
        /// <param name="excludeModificationTimeStamps">
        ///     Исключать ли даты модификации <see cref="IEntity.CreationDateTime" /> и
        ///     <see cref="IEntity.ModificationDateTime" />?
        /// </param>
        /// <param name="analysisMode">Уровень отслеживания.</param>
        public static IReadOnlyCollection<string> GetDirtyPropNames(this ISessionHelper session, object entity,
            bool excludeModificationTimeStamps = true, DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
        {
            // The defaults drop timestamps and use CmpSimple, so only top-level properties that
            // pass GetPropsToCheck are named unless deeper flags are passed.
            return session.GetDirtyPropNamesImpl(entity, excludeModificationTimeStamps, analysisMode).AsReadOnlyCollection();
        }

        /// <summary>Получить имена грязных свойств сущности <paramref name="entity" /> и её дочерних компонентов</summary>
        /// <param name="session">Сессия</param>
        /// <param name="entity">Сущность</param>
        /// <param name="excludeModificationTimeStamps">
        ///     Исключать ли свойства-метки дат и времени создания/модификации
        ///     объекта
        /// </param>
        /// <param name="analysisMode">Уровень анализа</param>
        /// <exception cref="ArgumentException">Параметр <paramref name="entity" /> не является экземпляром <see cref="IEntity" /></exception>
        private static IEnumerable<string> GetDirtyPropNamesImpl(this ISessionHelper session, object entity,
            bool excludeModificationTimeStamps = true, DirtyAnalysisMode analysisMode =
                DirtyAnalysisMode.CmpSimple)
        {
            (IReadOnlyList<PropertyEntity> dirtyProps, IReadOnlyList<PropertyEntity> notDirtyProps, bool isInsert) =
                session.GetDirtyPropsImpl(entity, excludeModificationTimeStamps: excludeModificationTimeStamps,
                    analysisMode: analysisMode);
            // For an existing entity the dirty names are returned. For an insert,
            // GetDirtyPropsImpl carries the inserted properties in the second slot, so those names
            // are returned instead.
            if (!isInsert)
            {
                return dirtyProps.Count == 0 ? Array.Empty<string>() : dirtyProps.Select(x => x.Name);
            }

            return notDirtyProps.Count == 0
                ? Array.Empty<string>()
                : notDirtyProps.Select(x => x.Name);
        }

        /// <summary>Получить грязные свойства сущности <paramref name="entity" /> и её дочерних компонентов</summary>
        /// <param name="session">Сессия</param>
        /// <param name="entity">Сущность</param>
        /// <param name="parentEntityType">Тип родительской сущности</param>
        /// <param name="excludeModificationTimeStamps">
        ///     Исключать ли свойства-метки дат и времени создания/модификации
        ///     объекта
        /// </param>
        /// <param name="analysisMode">Уровень анализа</param>
        /// <returns>true – если у сущности был Insert, иначе – false</returns>
        /// <exception cref="ArgumentException">Параметр <paramref name="entity" /> не является экземпляром <see cref="IEntity" /></exception>
        private static (IReadOnlyList<PropertyEntity> dirtyProps, IReadOnlyList<PropertyEntity> notDirtyProps, bool isInsert) GetDirtyPropsImpl(
            this ISessionHelper session, object entity, Type parentEntityType = null,
            bool excludeModificationTimeStamps = true, DirtyAnalysisMode analysisMode =
                DirtyAnalysisMode.CmpSimple)
        {
            // Every path below relies on IEntity (Id, IsNewEntity, recursion into children), so
            // other objects are rejected up front.
            if (!(entity is IEntity))
            {
                throw new ArgumentException("Parameter must derives from IEntity", nameof(entity));
            }

            ISessionImplementor sesImpl = session.GetSessionImplementation();
            (EntityEntry oldEntry, IEntityPersister entityPersister) = GetOldEntry(session, sesImpl, ref entity);
            // LoadedState is null both when no entry was found and when the entry has no snapshot;
            // either way control goes to the new-entity branch at the end.
            object[] oldState = oldEntry?.LoadedState;
            if (oldState != null)
            {
                EntityMetamodel entMetamodel =
                    ((AbstractEntityPersister) entityPersister).EntityMetamodel;
                // PreprocessState rewrites the current values: null sets become empty HashSets,
                // persistent collections become their entries and evented wrappers are unwrapped.
                // The old state keeps the persistent collection objects, and the collection
                // branches below depend on that.
                object[] newState =
                    PreprocessState(entityPersister.GetPropertyValues(entity), sesImpl, entMetamodel, oldState);
                // allProps holds every mapped property in persister order. It is still used at the
                // end to build the not-dirty list, so properties filtered out of propsToCheck are
                // reported as not dirty.
                List<PropertyEntity> allProps = new List<PropertyEntity>(newState.Length);
                for (int i = 0; i < newState.Length; i++)
                {
                    allProps.Add(new PropertyEntity
                    {
                        Id = i,
                        Name = entityPersister.PropertyNames[i],
                        CurrentValue = newState[i],
                        OldValue = oldState[i]
                    });
                }

                IReadOnlyCollection<PropertyEntity> propsToCheck = GetPropsToCheck(entMetamodel, allProps, analysisMode,
                    excludeModificationTimeStamps);
                List<PropertyEntity> curIEntityDirtyProps = new List<PropertyEntity>();
                List<PropertyEntity> curIEntityNotDirtyProps = new List<PropertyEntity>();
                List<int> dirtyPropIds = null;
                // FindDirty returns the indexes of differing properties, or null when nothing
                // differs.
                int[] dirtyState =  entityPersister.FindDirty(newState, oldState, entity, sesImpl);
                if (dirtyState?.Length > 0)
                {
                    dirtyPropIds = new List<int>(dirtyState.Length);
                    foreach (int d in dirtyState)
                    {
                        // Collection indexes are dropped here, so collections are reported only by
                        // the Collections branch and never by this plain comparison.
                        if (!(oldState[d] is IPersistentCollection))
                        {
                            dirtyPropIds.Add(d);
                        }
                    }
                }


                // Only dirty indexes that survive GetPropsToCheck are marked Modified, so excluded
                // or filtered properties never appear as dirty.
                if (dirtyPropIds?.Count > 0)
                {
                    foreach (PropertyEntity prop in propsToCheck)
                    {
                        if (!dirtyPropIds.Contains(prop.Id))
                        {
                            continue;
                        }

                        prop.DirtyState = DirtyState.Modified;
                        curIEntityDirtyProps.Add(prop);
                    }
                }

                if (analysisMode.HasFlags(DirtyAnalysisMode.Collections))
                {
                    foreach (PropertyEntity colProp in propsToCheck)
                    {
                        if (!(colProp.OldValue is IPersistentCollection oldPersistentCollection))
                        {
                            continue;
                        }

                        // A collection whose element type is the parent's type is the way back to
                        // the entity that started this recursion, so it is skipped to avoid
                        // cycling. The first generic argument is taken as the element type.
                        if (parentEntityType == oldPersistentCollection.GetType().GenericTypeArguments[0])
                        {
                            continue;
                        }

                        // When NHibernate does not flag the collection itself as dirty, each
                        // element is inspected and additions and removals are found by Id. When it
                        // is flagged, one entry for the whole collection is added with the stored
                        // snapshot as its old value, and the elements are not examined.
                        if (!oldPersistentCollection.IsDirty)
                        {
                            (IReadOnlyList<PropertyEntity> notDirtyCollectionProps, IReadOnlyList<PropertyEntity> dirtyCollectionProps) =
                                GetCollectionProps(session, colProp, entity.GetType(), excludeModificationTimeStamps, analysisMode);

                            curIEntityNotDirtyProps.AddRange(notDirtyCollectionProps);
                            curIEntityDirtyProps.AddRange(dirtyCollectionProps);
                        }
                        else
                        {
                            curIEntityDirtyProps.Add(new PropertyEntity
                            {
                                Id = colProp.Id,
                                Name = colProp.Name,
                                CurrentValue = colProp.CurrentValue,
                                OldValue = oldPersistentCollection.StoredSnapshot,
                                DirtyState = DirtyState.Modified
                            });
                        }
                    }
                }

                if (analysisMode.HasFlags(DirtyAnalysisMode.ColElementsState))
                {
                    // для всех свойств, которые есть в сущности проверяем на наличие внутренних сущностей и наличие их изменений
                    foreach (PropertyEntity entProp in propsToCheck)
                    {
                        // Only properties whose current value is an entity are followed, which
                        // covers many-to-one style references.
                        if (!(entProp.CurrentValue is IEntity curItemOfCollectionInHouse))
                        {
                            continue;
                        }
                        // The owner reference is not followed, so a child never re-analyses its
                        // owner.
                        if (entProp.Name == OWNER_PROP)
                        {
                            continue;
                        }

                        // A reference back to the parent's type is skipped for the same cycle
                        // reason as the collection check above.
                        if (parentEntityType == curItemOfCollectionInHouse.GetType())
                        {
                            continue;
                        }

                        (IReadOnlyList<PropertyEntity> dirtyEntProps, IReadOnlyList<PropertyEntity> notDirtyEntProps, _) =
                            session.GetDirtyPropsImpl(entProp.CurrentValue, entity.GetType(), excludeModificationTimeStamps,
                                analysisMode);
                        if (dirtyEntProps.Count > 0)
                        {
                            // The child's own dirty properties, taken before any prefixing and
                            // without nested names, keep their old values so the referenced
                            // entity's stored state can be rebuilt below.
                            List<PropertyEntity> unchangedProps = new List<PropertyEntity>();
                            foreach (PropertyEntity up in dirtyEntProps)
                            {
                                // The dot check must come before the rename on the next line,
                                // which always adds a dot.
                                if (!up.Name.Contains("."))
                                {
                                    unchangedProps.Add(new PropertyEntity {Name = up.Name, OldValue = up.OldValue});
                                }

                                // The child's entries are renamed in place with the reference's
                                // name, e.g. "City" becomes "Address.City".
                                up.Name = entProp.Name + "." + up.Name;
                                curIEntityDirtyProps.Add(up);
                            }
                            entProp.DirtyState = DirtyState.Modified;
                            // The reference's old value becomes a detached copy of the old
                            // referenced entity, with its loaded state and the recorded old values
                            // applied; it is null when the old value was not an entity.
                            entProp.OldValue = entProp.OldValue is IEntity oldEntPropValue
                                ? RecreateEntityDBState(oldEntPropValue, sesImpl, unchangedProps)
                                : null;
                            curIEntityDirtyProps.Add(entProp);
                        }

                        // The child's unchanged properties are prefixed the same way so that
                        // callers can look them up by dotted name.
                        foreach (PropertyEntity up in notDirtyEntProps)
                        {
                            up.Name = entProp.Name + "." + up.Name;
                            curIEntityNotDirtyProps.Add(up);
                        }
                    }
                }

                if (analysisMode.HasFlags(DirtyAnalysisMode.CmpDeep))
                {
                    foreach (PropertyEntity entProp in propsToCheck)
                    {
                        // Only component-mapped properties are expanded. Their sub-properties come
                        // back with dotted names and are added next to the top-level entry.
                        if (!(entMetamodel.Properties[entProp.Id].Type is ComponentType curEntPropAsComponent))
                        {
                            continue;
                        }
                        (IReadOnlyList<PropertyEntity> compDirtyEntProps, IReadOnlyList<PropertyEntity> compNotDirtyEntProps) =
                            GetComponentEntities(curEntPropAsComponent, entProp, sesImpl);
                        curIEntityDirtyProps.AddRange(compDirtyEntProps);
                        curIEntityNotDirtyProps.AddRange(compNotDirtyEntProps);
                    }
                }

                
                // Own dirty entries are those without a dot. Names such as "Items[0].X",
                // "Address.City" and "Items[].Id" are nested and are ignored here.
                List<PropertyEntity> tmpListOwnDirtyProps = curIEntityDirtyProps.Where(y => !y.Name.Contains('.')).ToList();
                // Every top-level property not matched by Id among the own dirty entries is added
                // as not dirty. Example: with properties 0..4 and own dirty Ids {1, 3}, entries 0,
                // 2 and 4 are added.
                curIEntityNotDirtyProps.AddRange(allProps.Where(x => 
                    tmpListOwnDirtyProps.All(y => y.Id != x.Id)));
                return (curIEntityDirtyProps, curIEntityNotDirtyProps, false);
            }

            // With no snapshot, the entity is either new, and all its set properties are reported
            // as inserted in the second slot, or not tracked at all, and both lists are empty.
            PropertyEntity[] emptyProps = Array.Empty<PropertyEntity>();
            if (!NhibTune.TypeExtentions.IsNewEntity((IEntity) entity))
            {
                return (emptyProps, emptyProps, false);
            }

            return (emptyProps, session.GetNewEntityProps(entity, analysisMode), true);
        }

        /// <summary>
        /// Get the list of states of the <see cref="PropertyEntity"/> for the <see cref="PersistentBag{T}"/> and <see cref="PersistentIdentifierBag{T}"/> <paramref name="colProp"/>
        /// </summary>
        /// <param name="sesHelper">Session</param>
        /// <param name="colProp">The PersistentBag collection property</param>
        /// <param name="mainEntityType">The type of entity</param>
        /// <param name="excludeModificationTimeStamps">
        ///     Исключать ли свойства-метки дат и времени создания/модификации
        ///     объекта
        /// </param>
        /// <param name="analysisMode">Уровень анализа</param>
        /// <returns>Collections of states of the <see cref="PropertyEntity"/> for the <see cref="PersistentBag{T}"/> and <see cref="PersistentIdentifierBag{T}"/></returns>
        private static (IReadOnlyList<PropertyEntity> notDirtyCollectionProps, IReadOnlyList<PropertyEntity> dirtyCollectionProps) GetCollectionProps(
            ISessionHelper sesHelper, PropertyEntity colProp, Type mainEntityType, bool excludeModificationTimeStamps,
            DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
        {
            // The result lists are created lazily so that a collection with no findings allocates
            // nothing.
            List<PropertyEntity> collectionsNotDirtyProps = null;
            List<PropertyEntity> collectionsDirtyProps = null;
            // Maps each surviving element's Id string to its own dirty properties with old values,
            // used later to rebuild the old elements.
            Dictionary<string, IList<PropertyEntity>> notDirtyPropsCollection = new Dictionary<string, IList<PropertyEntity>>();
            IReadOnlyCollection<IEntity> currentCollectionItemsFlat = ((IEnumerable<IEntity>)colProp.CurrentValue).AsReadOnlyCollection();

            // index is the element's position in the current collection and becomes the "[n]" part
            // of the reported names.
            int index = 0;
            foreach (IEntity currentCollectionItem in currentCollectionItemsFlat)
            {
                (IReadOnlyList<PropertyEntity> dirtyProps, IReadOnlyList<PropertyEntity> notDirtyCollectionProps,
                    bool isInsert) = sesHelper.GetDirtyPropsImpl(currentCollectionItem, mainEntityType, excludeModificationTimeStamps, analysisMode);

                // A new element contributes all of its inserted properties as dirty, named e.g.
                // "Items[2].Name". It is not recorded for rebuilding because it has no old state.
                if (isInsert)
                {
                    foreach (PropertyEntity dirtyCollectionProp in notDirtyCollectionProps)
                    {
                        dirtyCollectionProp.Name = colProp.Name + "[" + index.ToStringInvariant() + "]." +
                                                   dirtyCollectionProp.Name;
                        //при создании коллекции в rel-property список элементов = полному списку элементов коллекции
                        (collectionsDirtyProps ?? (collectionsDirtyProps = new List<PropertyEntity>())).Add(dirtyCollectionProp);
                    }

                    index++;
                    continue;
                }

                //for each element of the collection
                notDirtyPropsCollection.Add(currentCollectionItem.Id.ToString(), dirtyProps
                                                .Where(p => !p.Name.Contains("."))
                                                .Select(p=> new PropertyEntity{ Name = p.Name, OldValue = p.OldValue}).ToList());

                // Dirty properties of an existing element are prefixed with its position, e.g.
                // "Items[0].Price".
                foreach (PropertyEntity dirtyCollectionProp in dirtyProps) //all dirty property for not dirty element
                {
                    dirtyCollectionProp.Name = colProp.Name + "[" + index.ToStringInvariant() + "]." + dirtyCollectionProp.Name;
                    (collectionsDirtyProps ?? (collectionsDirtyProps = new List<PropertyEntity>())).Add(dirtyCollectionProp);
                }

                // Unchanged properties are prefixed in the same way and go to the not-dirty
                // result.
                foreach (PropertyEntity notDirtyCollectionProp in notDirtyCollectionProps)
                {
                    notDirtyCollectionProp.Name = colProp.Name + "[" + index.ToStringInvariant() + "]." +
                                               notDirtyCollectionProp.Name;
                    (collectionsNotDirtyProps ?? (collectionsNotDirtyProps = new List<PropertyEntity>())).Add(
                        notDirtyCollectionProp);
                }

                index++;
            }

            ISessionImplementor sessionImplementor = sesHelper.GetSessionImplementation();
            // The stored snapshot is the element set NHibernate last saw in the database and is
            // compared below with the current elements by Id.
            IReadOnlyCollection<IEntity> oldEntitys =
                ((IEnumerable<IEntity>)((IPersistentCollection)colProp.OldValue).StoredSnapshot).AsReadOnlyCollection();
            // The Ids are sorted as strings so that SequenceEqual below compares membership
            // regardless of element order; duplicates still count.
            List<string> curBaggedIds =
                currentCollectionItemsFlat.Select(c => c.Id.ToString()).OrderBy(t => t).ToList();

            foreach (IEntity oldEntity in oldEntitys)
            {
                // An old element with no current counterpart gets a Deleted entry numbered after
                // the current elements. Example: with 2 current items, the first removed one is
                // "Items[2].Id", whose CurrentValue is the removed Id.
                if (!curBaggedIds.Contains(oldEntity.Id.ToString()))
                {
                    (collectionsDirtyProps ?? (collectionsDirtyProps = new List<PropertyEntity>())).Add(
                    new PropertyEntity
                    {
                        Id = int.MaxValue,
                        Name = colProp.Name + "[" + index.ToStringInvariant() + "].Id",
                        CurrentValue = oldEntity.Id,
                        DirtyState = DirtyState.Deleted
                    });
                    index++;
                }
            }


            IReadOnlyList<PropertyEntity> notDirtyProps =
                collectionsNotDirtyProps ?? (IReadOnlyList<PropertyEntity>) Array.Empty<PropertyEntity>();
            // When no element changed, was added or was removed, the collection entry itself is
            // not reported as dirty.
            if ((collectionsDirtyProps == null || collectionsDirtyProps.Count == 0))
            {
                return (notDirtyProps, Array.Empty<PropertyEntity>());
            }

            List<string> collectionIds =
                oldEntitys.Select(c => c.Id.ToString()).OrderBy(t => t).ToList();

            // A membership change adds one summary entry with comma-joined sorted Ids. Example:
            // current "3,7" against old "3,5,7".
            if (!curBaggedIds.SequenceEqual(collectionIds))
            {
                collectionsDirtyProps.Add(new PropertyEntity
                {
                    Id = colProp.Id,
                    Name = colProp.Name + "[].Id",
                    CurrentValue = string.Join(",",  curBaggedIds),
                    OldValue = string.Join(",",  collectionIds),
                    DirtyState = DirtyState.Modified
                });
            }

            // An empty instance of the current collection's type is created with a capacity
            // argument and copied into a List, so newCurBaggedArray starts empty.
            List<IEntity> newCurBaggedArray =
                ((IEnumerable<IEntity>) Activator.CreateInstance(currentCollectionItemsFlat.GetType(), oldEntitys.Count)).ToList();
            // Each old element is rebuilt from its loaded state, overlaid with the old values
            // recorded for it. Elements that are no longer present get no overrides.
            for (int i = 0; i < oldEntitys.Count; i++)
            {
                IEntity oldEntity = oldEntitys.ElementAt(i);
                notDirtyPropsCollection.TryGetValue(oldEntity.Id.ToString(), out IList<PropertyEntity> props);
                if (props == null)
                {
                    props = new List<PropertyEntity>();
                }
                // A public Owner property, when the element type has one, is forced to null on the
                // rebuilt copy.
                PropertyInfo propONPI = oldEntity.GetType().GetProperty(OWNER_PROP, BindingFlags.Instance | BindingFlags.Public);
                if (propONPI != null)
                {
                    props.Add(new PropertyEntity{ Name = propONPI.Name, OldValue = null });
                }
                newCurBaggedArray.Add(RecreateEntityDBState(oldEntity, sessionImplementor, props));
            }

            // This happens only when the snapshot held no elements, so there is no rebuilt old set
            // to report.
            if (newCurBaggedArray.Count == 0)
            {
                return (notDirtyProps, collectionsDirtyProps);
            }

            colProp.DirtyState = DirtyState.Modified;
            // The collection's old value becomes a set of detached, rebuilt elements rather than
            // the persistent collection.
            colProp.OldValue = newCurBaggedArray.ToHashSet();

            collectionsDirtyProps.Add(colProp);

            return (notDirtyProps, collectionsDirtyProps);
        }

        /// <summary>
        /// Получить все заполненные свойства новой сущности, помеченные как вставленные
        /// </summary>
        /// <param name="sesHelper">Session</param>
        /// <param name="entity">Новая сущность</param>
        /// <param name="analysisMode">Уровень анализа</param>
        private static IReadOnlyList<PropertyEntity> GetNewEntityProps(this ISessionHelper sesHelper, object entity,
            DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
        {
            ISessionImplementor sesImpl = sesHelper.GetSessionImplementation();
            // The persister is resolved from the runtime type name, so a proxy would resolve to
            // its proxy type here.
            IEntityPersister entPersister = sesImpl.Factory.GetEntityPersister(entity.GetType().FullName);
            EntityMetamodel entMetaModel = ((AbstractEntityPersister) entPersister).EntityMetamodel;
            // No old state is passed, and after preprocessing a null set property becomes an empty
            // HashSet, so it counts as set and is reported as inserted.
            object[] newState = PreprocessState(entPersister.GetPropertyValues(entity), sesImpl, entMetaModel);
            List<PropertyEntity> allProps = new List<PropertyEntity>(newState.Length);
            for (int i = 0; i < newState.Length; i++)
            {
                // Only non-null values are reported as inserted.
                if (newState[i] != null)
                {
                    allProps.Add(new PropertyEntity
                    {
                        Id = i,
                        Name = entPersister.PropertyNames[i],
                        CurrentValue = newState[i],
                        OldValue = null
                    });
                }
            }

            List<PropertyEntity> collectionDirtyProps = null;
            if (analysisMode.HasFlags(DirtyAnalysisMode.Collections))
            {
                foreach (PropertyEntity prop in allProps)
                {
                    // Every element of a set collection property is treated as new and expanded
                    // recursively, named e.g. "Lines[0].Qty".
                    if (!prop.CurrentValue.GetType().IsGenericInterfaceImplementation(typeof(ICollection<>)))
                    {
                        continue;
                    }

                    int i = 0;
                    foreach (object obj in (IEnumerable) prop.CurrentValue)
                    {
                        foreach (PropertyEntity dirtyCollectionProp in sesHelper.GetNewEntityProps(obj, analysisMode))
                        {
                            (collectionDirtyProps ?? (collectionDirtyProps = new List<PropertyEntity>())).Add(
                            new PropertyEntity
                                {
                                    Id = dirtyCollectionProp.Id,
                                    Name = prop.Name + "[" + i.ToStringInvariant() + "]." + dirtyCollectionProp.Name,
                                    CurrentValue = dirtyCollectionProp.CurrentValue,
                                    OldValue = null
                                });
                        }

                        ++i;
                    }
                }
            }

            // Components contribute only the sub-properties that compare dirty against a null old
            // value.
            if (analysisMode.HasFlags(DirtyAnalysisMode.CmpDeep))
            {
                foreach (PropertyEntity prop in allProps)
                {
                    if (!(((AbstractEntityPersister)entPersister).EntityMetamodel.Properties[prop.Id].Type is ComponentType
                        componentType))
                    {
                        continue;
                    }

                    IReadOnlyList<PropertyEntity> cmpDirtyProps =
                        GetComponentEntities(componentType, prop, sesImpl).dirtyProps;
                    (collectionDirtyProps ?? (collectionDirtyProps = new List<PropertyEntity>())).AddRange(cmpDirtyProps);
                }
            }

            if (collectionDirtyProps != null)
            {
                allProps.AddRange(collectionDirtyProps);
            }

            // Every entry, including nested collection and component entries, ends up marked
            // Inserted.
            allProps.ForEach(p => p.DirtyState = DirtyState.Inserted);
            return allProps;
        }
        

        /// <summary>
        /// Builds a detached instance of the unproxied type holding the state NHibernate loaded for
        /// entity. Each writable mapped property gets its loaded value unless oldStateProps holds
        /// an entry with the same name, whose OldValue wins. entity must have an entry in the
        /// persistence context, and the type needs a parameterless constructor.
        /// </summary>
        private static IEntity RecreateEntityDBState(IEntity entity,
            ISessionImplementor sesImpl, IList<PropertyEntity> oldStateProps)
        {
            Type entType = entity.GetTypeUnproxied();
            IEntity clear = (IEntity) Activator.CreateInstance(entType);
            object[] loadedState = sesImpl.PersistenceContext.GetEntry(entity).LoadedState;

            IEntityPersister entPersister = sesImpl.Factory.GetEntityPersister(entType.FullName);
            for (int i = 0; i < loadedState.Length; i++)
            {
                string propName = entPersister.PropertyNames[i];
                // Properties are looked up by the persister's name on the unproxied type;
                // read-only ones are left at the fresh instance's defaults.
                PropertyInfo pi = entType.GetProperty(propName);
                if (!pi.CanWrite)
                {
                    continue;
                }

                PropertyEntity dirtyEntProp = oldStateProps != null
                    ? oldStateProps.FirstOrDefault(p => p.Name == propName)
                    : null;
                object oldListVal = dirtyEntProp != null
                    ? dirtyEntProp.OldValue
                    : loadedState[i];
                // Loaded values are assigned as they are, so collection properties receive the
                // loaded-state objects themselves.
                pi.SetValue(clear, oldListVal);
            }

            // The identifier is not among the persister's property names, so it is copied
            // separately.
            clear.Id = entity.Id;
            return clear;
        }

        // Component of component
        private static
            (IReadOnlyList<PropertyEntity> dirtyProps, IReadOnlyList<PropertyEntity> notDirtyProps) GetComponentEntities(
                ComponentType type, PropertyEntity entity, ISessionImplementor sessionImpl)
        {
            // Compares every sub-property of component entity, naming each one parentName.subName
            // with Id being the position inside the component. Collection sub-properties use
            // NHibernate's dirty flag, others the subtype's IsDirty, and nested components recurse
            // with the already-prefixed entry, e.g. "Addr.Geo.Lat".
            List<PropertyEntity> allDirtyCompProps = new List<PropertyEntity>();
            List<PropertyEntity> allNotDirtyCompProps = new List<PropertyEntity>();
            for (int i = 0; i < type.Subtypes.Length; i++)
            {
                IType curSubType = type.Subtypes[i];
                string curPropName = type.PropertyNames[i];
                // A null old component yields null old sub-values, so every sub-property is
                // compared against null.
                object oldCompProp = entity.OldValue?.GetPropertyValue(curPropName);
                object newCompProp = entity.CurrentValue.GetPropertyValue(curPropName);
                PropertyEntity cmpProp = new PropertyEntity
                {
                    Id = i,
                    Name = entity.Name + "." + curPropName,
                    CurrentValue = newCompProp,
                    OldValue = oldCompProp
                };
                if (curSubType.IsCollectionType)
                {
                    // An evented wrapper is unwrapped to reach the persistent collection that
                    // carries the dirty flag and snapshot.
                    IPersistentCollection pcol = cmpProp.OldValue is IEventedCollection eCol
                            ? (IPersistentCollection) eCol.InternalCol
                            : (IPersistentCollection) cmpProp.OldValue;
                    if (!pcol.IsDirty)
                    {
                        allNotDirtyCompProps.Add(cmpProp);
                        continue;
                    }

                    // A dirty collection reports its stored snapshot as the old value.
                    cmpProp.OldValue = pcol.StoredSnapshot;
                    allDirtyCompProps.Add(cmpProp);
                }
                // A dirty collection subtype is added once, above; other subtypes are compared
                // here.
                else if (curSubType.IsDirty(oldCompProp, newCompProp, sessionImpl))
                {
                    allDirtyCompProps.Add(cmpProp);
                }
                else {
                    allNotDirtyCompProps.Add(cmpProp);
                }

                // Re-marks every dirty entry gathered so far on each pass; entries from the nested
                // call are marked inside that call.
                allDirtyCompProps.ForEach(p => p.DirtyState = DirtyState.Modified);
                if (curSubType is ComponentType cType)
                {
                    (IReadOnlyList<PropertyEntity> dirtyProps, IReadOnlyList<PropertyEntity> notDirtyProps) =  GetComponentEntities(cType, cmpProp, sessionImpl);
                    allDirtyCompProps.AddRange(dirtyProps);
                    allNotDirtyCompProps.AddRange(notDirtyProps);
                }
            }

            return (allDirtyCompProps, allNotDirtyCompProps);
        }

        /// <summary>
        /// Rewrites state in place, and returns the same array, so that FindDirty and the later
        /// branches compare plain element enumerations. When a persistent collection is
        /// uninitialized and attaches to this session, the matching old collection is initialized
        /// and the new one is registered as an uninitialized detached collection before it is
        /// forced to load, which can query the database. oldState must be non-null whenever such a
        /// collection exists.
        /// </summary>
        private static object[] PreprocessState(object[] state, ISessionImplementor sesImpl,
            EntityMetamodel entMetamodel, object[] oldState = null)
        {
            for (int i = 0; i < state.Length; i++)
            {
                // Only null properties mapped as ISet<T> collections are replaced, using HashSet
                // of the same element type.
                if (state[i] == null && entMetamodel.PropertyTypes[i].IsCollectionType &&
                    entMetamodel.PropertyTypes[i].ReturnedClass.IsGenericTypeOf(typeof(ISet<>)))
                {
                    // иногда бывают проблемы с пустыми сетами, решаем их так
                    state[i] = Activator.CreateInstance(typeof(HashSet<>).MakeGenericType(entMetamodel.PropertyTypes[i].ReturnedClass.GenericTypeArguments[0]));
                }

                if (state[i] is IPersistentCollection col)
                {
                    if (!col.WasInitialized)
                    {
                        if (col.SetCurrentSession(sesImpl))
                        {
                            var oldCol = (IPersistentCollection) oldState[i];
                            if (!oldCol.WasInitialized)
                            {
                                oldCol.ForceInitialization();
                            }

                            sesImpl.PersistenceContext.AddUninitializedDetachedCollection(
                                sesImpl.Factory.GetCollectionPersister(col.Role), col);
                        }

                        col.ForceInitialization();
                    }

                    // The persistent collection is replaced by its entries, so the new state no
                    // longer holds the wrapper.
                    state[i] = col.Entries(sesImpl.Factory.GetCollectionPersister(col.Role));
                }

                // This runs after the persistent-collection step, so only values that are still
                // evented wrappers are unwrapped.
                if (state[i] is IEventedCollection cachedCol)
                {
                    state[i] = cachedCol.InternalCol;
                }
            }

            return state;
        }

        private static IReadOnlyCollection<PropertyEntity> GetPropsToCheck(EntityMetamodel entMetamodel,
            List<PropertyEntity> allProps, DirtyAnalysisMode analysisMode, bool excludeModificationTimeStamps)
        {
            // Keeps a property unless CmpIgnore is set and it is a component, it is a timestamp
            // being excluded, or the exclusion table lists its name for the entity type. That
            // table is looked up by exact type only.
            return allProps
                .Where(prop =>
                {
                    Type entType = entMetamodel.Type;
                    if (analysisMode.HasFlags(DirtyAnalysisMode.CmpIgnore) &&
                        entMetamodel.Properties[prop.Id].Type is ComponentType)
                    {
                        return false;
                    }

                    if (excludeModificationTimeStamps && _timeStampNames.Contains(prop.Name))
                    {
                        return false;
                    }

                    return
                        !MappingConvention._typesPropertiesToExcludeFromDirtyCheck.TryGetValue(entType,
                            out List<string> excludedProps)
                        || !excludedProps.Contains(prop.Name);
                })
                .AsReadOnlyCollection();
        }

        /// <summary>
        /// Returns an enumerable of original property values starting from the oldest/root state of entity
        /// </summary>
        /// <exception cref="ArgumentNullException">If parameter <paramref name="entity"/> is null</exception>
        public static IEnumerable<(string propName, object originalValue)> GetAllOriginalPropValues(
            this ISessionHelper session, object entity, DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
        {
            // The check runs here, outside the iterator, so a null entity throws at the call and
            // not at the first MoveNext. A null session fails only when the result is enumerated.
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            return GetAllOriginalPropValuesIterator(session, entity, analysisMode);
        }

        private static IEnumerable<(string propName, object originalValue)> GetAllOriginalPropValuesIterator(
            ISessionHelper session, object entity, DirtyAnalysisMode analysisMode)
        {
            // Every property name known to the metadata manager for the unproxied type is
            // requested.
            IReadOnlyList<string> propsNames = EntityMetaDataManager.EntityMetaData(entity.GetEntityType()).PropertiesNames;
            var allProps = session.GetOriginalEntityProperties(entity, propsNames, analysisMode);
            foreach (var prop in allProps)
            {
                yield return (prop.propName, prop.originalValue);
            }
        }

        public static IEnumerable<(string propName, object originalValue)> GetOriginalEntityProperties(
            this ISessionHelper session, object entity, IReadOnlyCollection<string> propertyNames, DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (propertyNames == null)
            {
                throw new ArgumentNullException(nameof(propertyNames));
            }

            return GetOriginalEntityPropertiesIterator(session, entity, propertyNames, analysisMode);
        }

        private static IEnumerable<(string propName, object originalValue)> GetOriginalEntityPropertiesIterator(
            ISessionHelper session, object entity, IReadOnlyCollection<string> propertyNames, DirtyAnalysisMode analysisMode)
        {
            // Any dotted name switches on referenced-entity and component analysis, because only
            // those produce dotted names.
            if (propertyNames.Any(x => x.Contains('.')))
            {
                analysisMode |= DirtyAnalysisMode.ColElementsState | DirtyAnalysisMode.CmpDeep;
            }
            
            // Timestamps are kept so they can be asked for.
            var (dirtyProps, notDirtyProps, isInsert) = session.GetDirtyPropsImpl(entity
                ,analysisMode:analysisMode
                ,excludeModificationTimeStamps:false);
            // When the entity is new, or there is no snapshot and the entity is not new, every
            // requested name yields null.
            if (isInsert || (notDirtyProps.IsNullOrEmpty() && dirtyProps.IsNullOrEmpty()))
            {
                // Every requested name is returned with null in this case, in request order.
                foreach (string propertyName in propertyNames)
                {
                    yield return (propertyName, null);
                }

                yield break;
            }

            // Dirty entries are returned first with their old value, then unchanged ones with
            // their current value, which equals the original. A requested name that the analysis
            // never produced is silently left out, so fewer pairs than names can come back.
            foreach (var dirtyProp in dirtyProps)
            {
                if (propertyNames.Contains(dirtyProp.Name))
                {
                    yield return (dirtyProp.Name, dirtyProp.OldValue);
                }
            }

            foreach (var notDirtyProp in notDirtyProps)
            {
                if (propertyNames.Contains(notDirtyProp.Name))
                {
                    // For an unchanged property the current value stands in as the original, since
                    // the two are equal.
                    yield return (notDirtyProp.Name, notDirtyProp.CurrentValue);
                }
            }
        }

        /// <summary>
        /// Returns original property value
        /// </summary>
        /// <exception cref="ArgumentNullException">If parameter <paramref name="entity"/> is null</exception>
        public static object GetOriginalEntityProperty(this ISessionHelper session, object entity, string propertyName,
                                                       DirtyAnalysisMode analysisMode =
                                                           DirtyAnalysisMode.CmpSimple)
        {
            // First throws InvalidOperationException when the name is not produced, for example
            // when the name is unknown or the entity is new but has no such property among the
            // returned pairs.
            WorkArr1El[0] = propertyName;
            return GetOriginalEntityProperties(session, entity, WorkArr1El, analysisMode).First().originalValue;
        }

        /// <summary>
        /// A ThreadStatic field initializer would run for one thread only, so the array is created
        /// lazily on each thread's first use.
        /// </summary>
        private static string[] WorkArr1El => _workArr1El ?? (_workArr1El = new string[1]);

        public static IReadOnlyCollection<PropertyEntity> GetDirtyProps(this ISessionHelper sesHelper, object entity,
                                                                        bool excludeModificationTimeStamps = true,
                                                                        DirtyAnalysisMode analysisMode =
                                                                            DirtyAnalysisMode.CmpSimple)
        {
            // No parent type is given, so no collection or reference is skipped as a way back to a
            // parent.
            var (dirtyProps, notDirtyProps, isInsert) =
                sesHelper.GetDirtyPropsImpl(entity, null, excludeModificationTimeStamps, analysisMode);
            // For a new entity the inserted properties are returned, for an existing one the
            // modified ones.
            return !isInsert ? dirtyProps: notDirtyProps;
        }
        
        /// <summary>
        /// EX-метод (не сетит грязность entity)
        /// </summary>
        public static IEnumerable<string> GetDirtyPropsEx(this ISessionHelper session, object entity)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // Unlike GetDirtyPropsImpl, this path does no preprocessing, filtering or mode flags.
            // It assumes an entry exists, reads raw property values and reports collections by
            // plain comparison.
            ISessionImplementor sesImpl = session.GetSessionImplementation();
            (EntityEntry oldEntry, IEntityPersister entityPersister) = GetOldEntry(session, sesImpl, ref entity);
            object[] oldState = oldEntry.LoadedState;
            object[] newState = entityPersister.GetPropertyValues(entity);
            int[] dirtyState = entityPersister.FindDirty(newState, oldState, entity, sesImpl);
            if (dirtyState is null)
            {
                return Enumerable.Empty<string>();
            }

            List<string> diffState = new List<string>();
            foreach (int d in dirtyState)
            {
                bool isThereNestedDirtyProperty = false;
                // A non-component dirty property is reported by its own name.
                if (!(((AbstractEntityPersister) entityPersister).EntityMetamodel.Properties[d].Type is ComponentType
                    componentType))
                {
                    diffState.Add(entityPersister.PropertyNames[d]);
                    continue;
                }

                // For a component, only the first dirty sub-property is named, e.g.
                // "Address.City"; if none compares dirty the component's own name is used.
                for (int i = 0; i < componentType.Subtypes.Length; i++)
                {
                    IType curSubType = componentType.Subtypes[i];
                    string curPropName = componentType.PropertyNames[i];
                    object oldCompProp = oldState[d]?.GetPropertyValue(curPropName);
                    object newCompProp = newState[d]?.GetPropertyValue(curPropName);
                    if (!curSubType.IsDirty(oldCompProp, newCompProp, sesImpl))
                    {
                        continue;
                    }

                    diffState.Add($"{entityPersister.PropertyNames[d]}.{curPropName}");
                    isThereNestedDirtyProperty = true;
                    break;
                }

                if (!isThereNestedDirtyProperty)
                {
                    diffState.Add(entityPersister.PropertyNames[d]);
                }
            }

            return diffState;
        }

        /// <summary>
        /// Получить состояние сущности до внесения изменений (для несохранённой сущности – default)
        /// </summary>
        public static TEntity GetOldState<TEntity, TId>(this ISessionHelper session, TEntity entity)
            where TEntity : Entity<TId>, new() where TId : IEquatable<TId>
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            TId id = entity.Id;
            // An Id equal to default(TId), such as 0 for an int or null for a reference type,
            // marks the entity as unsaved, so the default for TEntity (null) is returned without
            // touching the session.
            return id == null || id.Equals(default(TId))
                ? default
                : (TEntity) session.GetOldState(entity);
        }

        /// <summary>
        /// Метод для получения состояния сущности entity до внесения изменений (в рамках текущей сессии) непосредственно с БД (checkDBValue). 
        /// </summary>
        /// <param name="session"></param>
        /// <param name="entity"></param>
        /// <param name="analysisMode"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static object GetOldState(this ISessionHelper session, object entity,
                                         DirtyAnalysisMode analysisMode = DirtyAnalysisMode.CmpSimple)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            Type entityType = entity.GetEntityType();
            // A fresh instance of the unproxied type receives the original values of top-level
            // properties; dotted nested names are filtered out before this loop.
            object oldState = Activator.CreateInstance(entityType);
            foreach ((string propName, object originalValue) in session.GetAllOriginalPropValues(entity, analysisMode)
                                                                        .Where(x => !x.propName.Contains('.')))
            {
                // Свойства компонент, узнанные из основного объекта добавляются с их именем включая точки, а не реальным именем проперти из компоненты

                PropertyInfo pi = entityType.GetProperty(propName);
                // Names with no public property, or with no setter, are skipped and keep the
                // instance's defaults.
                if (pi is null || !pi.CanWrite)
                {
                    continue;
                }

                // For a new entity every original value is null, so each writable property is set
                // to null.
                pi.SetValue(oldState, originalValue);
            }

            // восстановка id
            if (entity is IEntity castEntity)
            {
                ((IEntity) oldState).Id = castEntity.Id;
            }

            return oldState;
        }

        /// <summary>
        /// Resolves the mapped type: IEntity values through GetTypeUnproxied, other values by
        /// unwrapping an NHibernate proxy type.
        /// </summary>
        private static Type GetEntityType(this object entity)
        {
            if (entity is IEntity iEntity)
            {
                return iEntity.GetTypeUnproxied();
            }

            Type type = entity.GetType();
            return NhibTune.TypeExtentions.IsNHibProxy(type) ? NhibTune.TypeExtentions.GetNHibUnProxyType(entity) : type;
        }

        /// <summary>
        /// True when the type is listed in the audit exclusion table and, in the session from
        /// RepositoryHelper, only listed properties are dirty. Timestamps count unless they are
        /// listed, and an unchanged entity of a listed type also gives true.
        /// </summary>
        public static bool IsOnlyAuditExcludedPropertiesDirtyCheck(this object entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            Type type = entity.GetEntityType();
            Dictionary<Type, List<string>> dict = MappingConvention._typesPropertiesToExcludeFromAudit;
            return dict.ContainsKey(type) && RepositoryHelper.GetSession()
                                                             .IsOnlyPropertiesDirty(entity, dict[type]);
        }

        /// <summary>
        /// Decides from state arrays handed in by the caller, in propertyNames order, without
        /// asking the session. Unlike the other overload, it returns false when nothing differs.
        /// </summary>
        public static bool IsOnlyAuditExcludedPropertiesDirtyCheck(this object entity, object[] currentState,
                                                                   object[] previousState, string[] propertyNames)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            Type type = entity.GetEntityType();
            Dictionary<Type, List<string>> dict = MappingConvention._typesPropertiesToExcludeFromAudit;
            if (!dict.ContainsKey(type))
            {
                return false;
            }

            // Values are compared with object.Equals. With no previous state, every non-null
            // current value counts as changed.
            int[] dirtyIndexes = previousState == null
                ? currentState
                                    .Select((item, i) => new {item, index = i})
                                    .Where(s => !object.Equals(s.item, null))
                                    .Select(s => s.index)
                                    .ToArray()
                : currentState
                                    .Select((item, i) => new {item, index = i})
                                    .Where(s => !object.Equals(s.item, previousState[s.index]))
                                    .Select(s => s.index)
                                    .ToArray();
            if (dirtyIndexes.Length == 0)
            {
                return false;
            }

            // True only when every changed index belongs to an excluded name; a listed name
            // missing from propertyNames maps to -1, which matches nothing. Example: names [Name,
            // Note, Stamp] with Note excluded gives true for a change at 1, and false for changes
            // at 0 and 1.
            return !dirtyIndexes.Except(dict[type].Select((item, _) => Array.IndexOf(propertyNames, item)))
                                .Any();
        }
    }
}
