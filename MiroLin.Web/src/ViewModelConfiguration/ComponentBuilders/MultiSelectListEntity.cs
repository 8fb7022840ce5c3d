/*
 * Builds multi-select list sources: T is the element entity type shown as options, and TSet is the
 * collection type of the bound property. Options come from a fixed collection or from an accessor
 * that BaseListEntity calls lazily. The factory derives both type arguments from the property's
 * collection type alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;

// ReSharper disable once CheckNamespace

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders {

    public static class MultiSelectListEntityFactory {
        public static ISelectListEntity CreateMultiSelectListEntity(Type listEntityType) {
            if (listEntityType == null)
                throw new ArgumentNullException(nameof(listEntityType));

            // The first generic argument is taken as the element type, so IList<Country> yields
            // MultiSelectListEntity<Country, IList<Country>>. A non-generic type gives null here,
            // and MakeGenericType then throws.
            var colType = listEntityType.GetGenericArguments().FirstOrDefault();
            return Activator.CreateInstance(typeof(MultiSelectListEntity<,>).MakeGenericType(colType, listEntityType)) as ISelectListEntity;
        }
    }

    public class MultiSelectListEntity<T, TSet> : BaseListEntity<T> where T : class where TSet : IEnumerable<T> {
        protected new const string LIST_NAME = "MultiSelectList";

        public MultiSelectListEntity() : this(string.Empty) { }

        /// <summary>
        /// Both checks must pass: the set type must qualify as a multi-select property, and its
        /// element type as a list entity. Otherwise a TypeInitializationException naming the
        /// failing type is thrown.
        /// </summary>
        public MultiSelectListEntity(string name) {
            if (!typeof(TSet).IsMultiSelectEntityProperty())
                throw new TypeInitializationException(typeof(TSet).FullName, null);

            if (!typeof(T).IsListEntityProperty())
                throw new TypeInitializationException(typeof(T).FullName, null);

            // Naming follows the drop-down rule: "Tags" gives "MultiSelectList_Tags", while null
            // or empty gives "MultiSelectList".
            Name = LIST_NAME + (string.IsNullOrWhiteSpace(name) ? string.Empty : "_") + name;

            EntityType = typeof(T);
        }

        public MultiSelectListEntity(string name, IEnumerable<T> entityList) : this(name) {
            EntityList = entityList;
            // An empty sequence is rejected, so a fixed list always has at least one entity to
            // offer as an option.
            if (entityList == null || !EntityList.Any())
                throw new ArgumentException(ENT_LIST_SHOULD_BE_NOT_EMPTY, nameof(entityList));
        }

        public MultiSelectListEntity(IEnumerable<T> entityList) : this(null, entityList) { }

        public MultiSelectListEntity(string name, Func<Type, Type, IEnumerable> entityListAccessor) : this(name) {
            // A null accessor is rejected here, because the accessor is the only source of options
            // for instances built this way.
            SetEntityListAccessor(entityListAccessor ?? throw new ArgumentNullException(nameof(entityListAccessor)));
        }
        public MultiSelectListEntity(Func<Type, Type, IEnumerable> entityListAccessor) : this(null, entityListAccessor) { }
    }
}
