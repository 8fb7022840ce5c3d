/*
 * Keeps track of entity clones saved as shadow copies and rewrites their unique string values so
 * they differ from the source entity's values. RegisterShadowCopy adds a random prefix to each
 * unique string, and the Restore overloads strip it again. The instance holds two pieces of state:
 * a list of registered clones and detail objects, and a map from each shadow-copy detail to the id
 * of the source detail. Id correspondences are also stored through a repository and read back by
 * class id. Static helpers make a shadow-copy id by negating the source id, and reorder
 * pseudo-component collections so that items with negative ids come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NHibernate.Mapping;
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation.CustomValidation.UniqueValidation;
using MiroLin.Tools;

namespace MiroLin.BL.ShadowCopy
{
    public class ShadowCopyManager : IShadowCopyManager
    {
        /// <summary>
        /// Marks the end of the random prefix. RemoveUniquePrefix cuts the string at the first
        /// occurrence of this marker.
        /// </summary>
        private const string UNIQUE_PREFIX_PART = "^%";
        private readonly IValidator _validator;
        private readonly IRepository<ShadowCopyIdCorrespondance, long> _detaillCorrespRepo;
        /// <summary>
        /// Holds every clone passed to RegisterShadowCopy and every detail passed to
        /// AddDetailCorrespondance. The same object can appear more than once.
        /// </summary>
        private readonly IList<object> _shadowCopies = new List<object>();
        /// <summary>
        /// Maps a shadow-copy detail object to the source entity's detail id. Dictionary.Add throws
        /// ArgumentException if the same detail is added twice.
        /// </summary>
        private readonly IDictionary<object, object> _detailCorrespondance = new Dictionary<object, object>();

        public ShadowCopyManager(IValidator validator,
            IRepository<ShadowCopyIdCorrespondance, long> detaillCorrespRepo)
        {
            _validator = validator;
            _detaillCorrespRepo = detaillCorrespRepo;
        }

        /// <summary>
        /// Records the clone, then rewrites its unique string values in place through their
        /// property setters. Calling this again on the same clone adds a second list entry and a
        /// second prefix.
        /// </summary>
        public void RegisterShadowCopy(IEntity entityClone)
        {
            if (entityClone == null)
            {
                throw new ArgumentNullException(nameof(entityClone));
            }

            _shadowCopies.Add(entityClone);
            PrepareBeforeSave(entityClone);
        }

        public bool IsRegisteredToSaveAsShadowCopy(object obj)
        {
            return _shadowCopies.Contains(obj);
        }

        /// <summary>
        /// Strips prefixes through property and component setters, then reorders the entity's
        /// pseudo-component collections. Stripping must happen first, because the reordering only
        /// reads ids.
        /// </summary>
        public void Restore(object entity)
        {
            ProcessUniqueProperties(entity, x => RemoveUniquePrefix(x));
            ProcessCmpColsItemsOrder(entity);
        }

        /// <summary>
        /// Works on backing fields instead of property setters, and does not reorder any
        /// collection. The unique constraints come from the given entityType, but the fields are
        /// looked up on the entity's runtime type.
        /// </summary>
        public void Restore(object entity, Type entityType)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }

            var classValidator = _validator.GetClassValidator(entityType);

            // unique property
            foreach (var entityTypeProperty in entityType
                .GetProperties(BindingFlags.Public | BindingFlags.Instance).ToList())
            {
                var uniqueConstraints = classValidator
                    .GetMemberConstraints(entityTypeProperty.Name)
                    .OfType<UniqueAttribute>();
                if (uniqueConstraints.Any())
                {
                    // Only string unique properties are supported. Any other type throws before
                    // that property's field is touched.
                    if (entityTypeProperty.PropertyType != typeof(string))
                    {
                        throw new NotImplementedException($"Unique field type is {entityTypeProperty.PropertyType}");
                    }

                    var fieldName = new PropertyPathInfo(entityType, entityTypeProperty.Name)
                        .PropertyPath_AsFieldName;
                    // The field is looked up by the name PropertyPathInfo derives, among public and
                    // non-public instance fields. If none exists, field is null and the next line
                    // throws.
                    var field = entity.GetType().GetField(fieldName,
                        BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    // If the field holds null, ToString throws a NullReferenceException.
                    var value = field.GetValue(entity).ToString();
                    value = RemoveUniquePrefix(value);
                    field.SetValue(entity, value);
                }
            }

            // <component>
            ProcessComponents(entityType, (entProp, cmpProp) =>
            {
                // For a unique component column, the field name is derived from the dotted path
                // "EntityProperty.ComponentProperty".
                var fieldName = new PropertyPathInfo(entityType, $"{entProp.Name}.{cmpProp.Name}").PropertyPath_AsFieldName;
                var field = entity.GetType().GetField(fieldName,
                    BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                var value = field.GetValue(entity).ToString();
                value = RemoveUniquePrefix(value);
                field.SetValue(entity, value);
            });
        }

        /// <summary>
        /// The detail is also added to _shadowCopies, so IsRegisteredToSaveAsShadowCopy returns
        /// true for it afterwards.
        /// </summary>
        public void AddDetailCorrespondance(object entityDetailId, object shadowCopyDetail)
        {
            _detailCorrespondance.Add(shadowCopyDetail, entityDetailId);
            _shadowCopies.Add(shadowCopyDetail);
        }

        public bool IsShadowCopyDetail(object obj, out object entityDetailId)
        {
            return _detailCorrespondance.TryGetValue(obj, out entityDetailId);
        }

        /// <summary>
        /// Both ids are required and are stored as strings. The type argument is not checked and
        /// may be null. The record is handed to the repository's Update method.
        /// </summary>
        public void SaveCorrespondance(string shadowCopyDetailId, string entityDetailId, Type type)
        {
            if (entityDetailId == null)
            {
                throw new ArgumentNullException(nameof(entityDetailId));
            }

            if (shadowCopyDetailId == null)
            {
                throw new ArgumentNullException(nameof(shadowCopyDetailId));
            }

            var correspondance = new ShadowCopyIdCorrespondance
            {
                EntityDetailId = entityDetailId,
                ShadowCopyDetailId = shadowCopyDetailId,
                EntityType = type
            };

            _detaillCorrespRepo.Update(correspondance);
        }

        public object GetCorrespondanceId(object shadowCopyDetailId, Type detailType)
        {
            // ReSharper disable PossibleUnintendedReferenceComparison
            var classId = ClassesByIdRegistry.GetIdByTypeAsGuid(detailType);
            // Matches the string form of the shadow-copy id together with the class id taken from
            // ClassesByIdRegistry. SingleOrDefault throws if more than one record matches.
            var entityDetailId = _detaillCorrespRepo.Queryable
                .SingleOrDefault(x => x.ShadowCopyDetailId == shadowCopyDetailId.ToString() && x.ClassId == classId)?.EntityDetailId;
            // ReSharper restore PossibleUnintendedReferenceComparison

            if (entityDetailId == null)
            {
                return null;
            }

            // The stored id is a string, so it is converted to the detail type's id type. For
            // example, "42" becomes 42 when the id type is int.
            return Convert.ChangeType(entityDetailId, detailType.GetIdType());
        }

        // ********** generate/work with shadow copy id **********

        public static object GenerateShadowCopyId(Type entityType, string entityId)
        {
            // ..convert entity id to correct type because of serializion with string
            var entityIdType = entityType.GetIdType();
            // Example: for an entity whose id type is long, "15" is converted to 15L and the
            // result is -15L.
            return GenerateShadowCopyId(Convert.ChangeType(entityId, entityIdType));
        }

        public static object GenerateShadowCopyId(object entityId)
        {
            // Dispatches on the boxed runtime type. Any id type other than int, short or long,
            // such as Guid or string, throws NotImplementedException.
            switch (entityId)
            {
                case int intId:
                    return GenerateShadowCopyId(intId);
                case short shortId:
                    return GenerateShadowCopyId(shortId);
                case long longId:
                    return GenerateShadowCopyId(longId);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Example: 7 becomes -7. Zero maps to zero, and zero is not treated as a shadow-copy id.
        /// </summary>
        public static int GenerateShadowCopyId(int entityId) => entityId * -1;

        /// <summary>
        /// The multiplication is done in int, so the result is cast back to short.
        /// </summary>
        public static short GenerateShadowCopyId(short entityId) => (short) (entityId * -1);

        public static long GenerateShadowCopyId(long entityId) => entityId * -1;

        public static bool IsShadowCopyId(object entityId)
        {
            switch (entityId)
            {
                case int intId:
                    return IsShadowCopyId(intId);
                case short shortId:
                    return IsShadowCopyId(shortId);
                case long longId:
                    return IsShadowCopyId(longId);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Any negative id counts, including one not produced by GenerateShadowCopyId.
        /// </summary>
        public static bool IsShadowCopyId(int entityId) => entityId < 0;
        public static bool IsShadowCopyId(short entityId) => entityId < 0;
        public static bool IsShadowCopyId(long entityId) => entityId < 0;

        // ********** HELPERS **********
        private void PrepareBeforeSave(object entity)
        {
            // Called only from RegisterShadowCopy, right after the clone is added to the list.
            ProcessUniqueProperties(entity, x => AddUniquePrefix(x));
        }

        #region uniques

        // these methds uses piece of memory of unique property value, normally, it's not noticable for user

        private static string AddUniquePrefix(string value)
        {
            // Example: "ABC" becomes something like "4821^%ABC". A null value becomes the prefix
            // alone, which later strips to an empty string.
            return GetUniquePrefix() + value;
        }

        private static string RemoveUniquePrefix(string value)
        {
            // The search is ordinal and finds the first marker. A value that already contains "^%"
            // without a prefix loses everything up to the marker, so "a^%b" becomes "b". A null
            // value throws here.
            var uiqIdx = value.IndexOf(UNIQUE_PREFIX_PART, StringComparison.Ordinal);
            if (uiqIdx == -1)
            {
                return value;
            }

            return value.Substring(uiqIdx + UNIQUE_PREFIX_PART.Length);
        }

        private static string GetUniquePrefix()
        {
            // Random.Next excludes its upper bound, so the number is between 1000 and 9998 and
            // always has four digits. A new Random is created on every call.
            return new Random().Next(1000, 9999).ToStringInvariant() + UNIQUE_PREFIX_PART;
        }

        /// <summary>
        /// Applies the given transform to each string property marked Unique in the validator, then
        /// to each unique single-column string inside mapped components. Each value is read,
        /// transformed and written back.
        /// </summary>
        private void ProcessUniqueProperties(object entity, Func<string, string> uniqueFieldValueAction)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (uniqueFieldValueAction == null)
            {
                throw new ArgumentNullException(nameof(uniqueFieldValueAction));
            }

            var entityType = entity.GetType();
            var classValidator = _validator.GetClassValidator(entityType);

            // unique property
            foreach (var entityTypeProperty in entityType
                .GetProperties(BindingFlags.Public | BindingFlags.Instance).ToList())
            {
                var uniqueConstraints = classValidator
                    .GetMemberConstraints(entityTypeProperty.Name)
                    .OfType<UniqueAttribute>();
                if (uniqueConstraints.Any())
                {
                    if (entityTypeProperty.PropertyType != typeof(string))
                    {
                        throw new NotImplementedException($"Unique field type is {entityTypeProperty.PropertyType}");
                    }

                    // A null value is passed to the transform unchanged. With AddUniquePrefix it
                    // becomes the prefix alone.
                    var value = (string)entityTypeProperty.GetValue(entity);
                    value = uniqueFieldValueAction(value);
                    entityTypeProperty.SetValue(entity, value);
                }
            }

            // <component>
            ProcessComponents(entityType, (entProp, cmpProp) =>
            {
                // Reads the component object through the NHibernate getter, then reads and writes
                // its string property through getters and setters resolved on the component's
                // class.
                var getter = entProp.GetGetter(entityType);
                var cmp = getter.Get(entity);
                var cmpCls = entProp.Type.ReturnedClass;
                var value = (string)cmpProp.GetGetter(cmpCls).Get(cmp);
                value = uniqueFieldValueAction(value);
                cmpProp.GetSetter(cmpCls).Set(cmp, value);
            });
        }
        
        /// <summary>
        /// Walks the NHibernate mapping of the entity and then each superclass. If the entity has
        /// no metadata, the loop does not run and the callback is never called. The callback gets
        /// the owning property and the component property for each unique string column.
        /// </summary>
        private static void ProcessComponents(Type entityType, Action<Property, Property> processCmpProp)
        {
            for (var persistentCls = EntityMetaDataManager.EntityMetaData(entityType)?.NhibMap;
                persistentCls != null;
                persistentCls = persistentCls.Superclass)
            {
                foreach (Property property in persistentCls.PropertyIterator)
                {
                    // if property was filtered, getter/creator will be null
                    var prpGetter = property.GetGetter(entityType);
                    var prpSetter = property.GetSetter(entityType);
                    // A property with a null getter or setter is skipped.
                    if (prpGetter != null && prpSetter != null)
                    {
                        // *** <component>
                        if (property.Value is Component component)
                        {
                            foreach (Property cmpProp in component.PropertyIterator)
                            {
                                if (cmpProp.Type.ReturnedClass == typeof(string)
                                    && cmpProp.ColumnSpan == 1)
                                {
                                    // ColumnSpan is 1 here, so the first column is the only one,
                                    // and its Unique flag decides whether the callback runs.
                                    if (cmpProp.ColumnIterator.First() is Column cmpPropCol
                                        && cmpPropCol.Unique)
                                    {
                                        processCmpProp(property, cmpProp);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Handles each pseudo-component type of the entity. Single throws if no relation, or more
        /// than one, matches the type.
        /// </summary>
        private void ProcessCmpColsItemsOrder(object entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            var entityType = entity.GetType();
            var entityMetaData = EntityMetaDataManager.EntityMetaData(entityType);
            var cmpTypes = entityType.GetPseudoCmpTypes();
            foreach (var cmpTp in cmpTypes)
            {
                // *** collection ***
                var colRel = entityMetaData.Relations.Single(r => r.Value.IsPsevdoCmp && r.Value.MetaData.EntityType == cmpTp);
                // variables for accessing collection
                var obj = entity;
                var colPrpInf = entityType.GetProperty(colRel.Key);
                // ..embedded property, ex. C1.С2
                if (colPrpInf == null)
                {
                    // Walks a dotted path. Example: for "C1.C2", the value of C1 is read, then
                    // property C2 is found on that value's runtime type. A null part of the path
                    // throws.
                    var propes = colRel.Key.Split('.');
                    colPrpInf = entityType.GetProperty(propes[0]);
                    foreach (var propName in propes.Skip(1))
                    {
                        obj = colPrpInf.GetValue(obj);
                        colPrpInf = obj.GetType().GetProperty(propName);
                    }
                }

                // The cast requires the collection to implement IReadOnlyCollection<IEntity>. An
                // empty collection is skipped.
                var cmpCol = (IReadOnlyCollection<IEntity>) colPrpInf.GetValue(obj);
                if (cmpCol.Count == 0)
                {
                    continue;
                }

                var idType = cmpTp.GetProperty("Id").PropertyType;
                // The type arguments are known only at run time, so the static OrderCmpColItems is
                // closed over the property type, the item type and the item's Id type by
                // reflection. The null target passed to Invoke works because the method is static.
                var genericMethod = GetType()
                    .GetMethod(nameof(OrderCmpColItems))
                    .MakeGenericMethod(colPrpInf.PropertyType, cmpTp, idType);

                genericMethod.Invoke(null, new object[] {cmpCol});
            }
        }

        public static void OrderCmpColItems<TCol, TItem, TId>(TCol cmpCol)
            where TCol : ICollection<TItem>
            where TItem : IEntity<TId>
            where TId : IEquatable<TId>
        {
            if (cmpCol == null)
            {
                throw new ArgumentNullException(nameof(cmpCol));
            }

            // c.Id is boxed into the object overload, which supports only int, short or long ids.
            // Example: ids {5, -2, 3, -1} end up in the order -1, -2, 3, 5.
            var temp = cmpCol
                .Where(c => IsShadowCopyId(c.Id))
                .OrderByDescending(c => c.Id).ToList();
            var items = cmpCol
                .Where(c => !IsShadowCopyId(c.Id))
                .OrderBy(c => c.Id).ToList();

            // Both lists are built with ToList before Clear is called. Without that, the lazy
            // queries would run against the collection that has just been emptied.
            cmpCol.Clear();
            foreach (var item in temp)
            {
                cmpCol.Add(item);
            }
            foreach (var item in items)
            {
                cmpCol.Add(item);
            }
        }
    }
}
