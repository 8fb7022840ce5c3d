/*
 * Builds drop-down select-list sources for one list entity type, fed either by a fixed entity
 * collection or by an accessor that BaseListEntity calls lazily when SelectList is first read. The
 * factory closes the generic type over a Type known only at run time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;

// ReSharper disable once CheckNamespace
namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders {
    public static class DropDownListEntityFactory{
        public static ISelectListEntity CreateDropDownListEntity(Type listEntityType) {
            // Activator uses the parameterless constructor, so Name ends up as just
            // "DropDownList". A type that fails IsListEntityProperty makes that constructor throw,
            // and Activator surfaces the error wrapped in a TargetInvocationException.
            return Activator.CreateInstance(typeof(DropDownListEntity<>).MakeGenericType(listEntityType)) as ISelectListEntity;
        }
    }
    public class DropDownListEntity<T> : BaseListEntity<T> {
        protected new const string LIST_NAME = "DropDownList";

        public DropDownListEntity() : this(string.Empty) { }

        public DropDownListEntity(string name) {
            if (!typeof(T).IsListEntityProperty())
                throw new TypeInitializationException(typeof(T).FullName, null);

            // The underscore is added only for a non-blank name: "Status" gives
            // "DropDownList_Status", while null or empty gives "DropDownList".
            Name = LIST_NAME + (string.IsNullOrWhiteSpace(name) ? string.Empty : "_") + name;
            EntityType = typeof(T);
        }

        public DropDownListEntity(string name, IEnumerable<T> entityList) : this(name) {
            EntityList = entityList;
            // An empty sequence is rejected here, so an instance built this way always has at
            // least one item to turn into options.
            if (entityList == null || !EntityList.Any())
                throw new ArgumentException(ENT_LIST_SHOULD_BE_NOT_EMPTY, nameof(entityList));
        }

        public DropDownListEntity(IEnumerable<T> entityList) : this(null, entityList) { }

        public DropDownListEntity(string name, Func<Type, Type, IEnumerable> entityListAccessor) : this(name) {
            SetEntityListAccessor(entityListAccessor ?? throw new ArgumentNullException(nameof(entityListAccessor)));
        }

        public DropDownListEntity(Func<Type, Type, IEnumerable> entityListAccessor) : this(null, entityListAccessor) { }
    }
}
