/*
 * Reflection helpers that find a controller's closed generic base (filter, grid or grid extension
 * controller) by walking its base-type chain. They then read the entity, grid model and filter
 * parameter types from that base's type arguments by fixed index. The business entity type is the
 * entity argument with its view-model layers peeled off, and controller component names are built
 * from it.
 */
using System;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

// ReSharper disable once CheckNamespace

namespace ALRIMEX.Web.Main.Extensions
{
    public static class TypeExtension
    {
        /// <summary>
        /// Grid controllers are named after their business entity. Any other type is named after
        /// the first type in its base chain that does not implement IViewModel; for example, a view
        /// model OrderView that derives from Order, which lacks IViewModel, gives Order's full
        /// name.
        /// </summary>
        public static string GetModuleControllerComponentName(this Type type, string areaName)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            if (type.IsSubclassOfRawGeneric(typeof(BaseGridController<,,,>)))
            {
                string name = type.GetControllerBusinessEntityName();
                return MiroLin.Web.Extenders.TypeExtension.ControllerNameFromType(type, name, areaName);
            }

            Type entityType = type;
            for (; entityType.GetInterface("IViewModel") != null; entityType = entityType.BaseType)
            { }

            return MiroLin.Web.Extenders.TypeExtension.ControllerNameFromType(type, entityType.FullName, areaName);
        }

        public static string GetControllerBusinessEntityName(this Type controllerType)
        {
            // Returns an empty string when the controller has no filter-controller base.
            return controllerType.GetControllerBusinessEntityType()?.FullName ?? string.Empty;
        }

        public static Type GetControllerBusinessEntityType(this Type controllerType)
        {
            var controlModel = controllerType.GetFilterControllerGeneric();
            if (controlModel == null)
                return null;

            // Interfaces are inherited from base classes, so the loop climbs to the first base
            // type without IViewModel, which is the entity behind a view-model argument.
            var businessEntityType = controlModel.GetGenericArguments()[BaseFilterControllerGenericIndexes.Entity];
            for (; businessEntityType.GetInterface("IViewModel") != null; businessEntityType = businessEntityType.BaseType)
            { }

            return businessEntityType;
        }

        public static Type GetControllerIndexModelType(this Type controllerType)
        {
            var controlModel = controllerType.GetGridControllerGeneric();
            // Null when the controller has no grid-controller base.
            var indexModelType = controlModel?.GetGenericArguments()[BaseGridControllerGenericIndexes.GridModel];
            return indexModelType;
        }

        public static Type GetControllerFilterParametersType(this Type controllerType)
        {
            var controlModel = controllerType.GetFilterControllerGeneric();
            var filterParamsType = controlModel?.GetGenericArguments()[BaseFilterControllerGenericIndexes.FilterParameters];
            return filterParamsType;
        }

        public static Type GetFilterControllerGeneric(this Type controllerType)
        {
            return GetControllerGenericImpl(controllerType, typeof(BaseFilterController<,,,,>));
        }

        public static Type GetGridControllerGeneric(this Type controllerType)
        {
            return GetControllerGenericImpl(controllerType, typeof(BaseGridController<,,,>));
        }

        public static Type GetGridExtensionControllerGeneric(this Type controllerType)
        {
            return GetControllerGenericImpl(controllerType, typeof(BaseGridExtentionController<,,,,>));
        }

        /// <summary>
        /// Compares each type's generic definition with the given open generic and returns the
        /// matching closed base, whose type arguments the callers index. Returns null once the
        /// chain runs past object with no match.
        /// </summary>
        private static Type GetControllerGenericImpl(this Type controllerType, Type genControllerType)
        {
            for (; controllerType != null; controllerType = controllerType.BaseType)
            {
                Type cur = null;
                if (controllerType.IsGenericType)
                    cur = controllerType.GetGenericTypeDefinition();
                if (cur != null && genControllerType == cur)
                    return controllerType;
            }

            return null;
        }
    }
}
