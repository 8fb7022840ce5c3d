/*
 * Each method lets a Type call a static helper of MappingConvention, EntityConfigurationHelper or
 * LocalizationHelper as an extension, passing the type straight through, and only
 * GetUnderlyingTypeIfNullable does its own work.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;

namespace MiroLin.BL
{
    /// <summary>Extension forms of the type metadata helpers.</summary>
    public static class TypeMetadataExtensions
    {
        public static bool IsComponent(this Type type) => MappingConvention.IsComponent(type);

        public static Type GetRootEntityType(this Type type) => MappingConvention.GetRootEntityType(type);

        public static IList<Type> GetExtendesTypes(this Type entityType) => MappingConvention.GetExtendesTypes(entityType);

        public static IEntityConfiguration GetConfiguration(this Type entityType) => EntityConfigurationHelper.GetConfiguration(entityType);

        public static string GetEntityCaption(this Type entityType) => LocalizationHelper.GetEntityCaption(entityType);

        /// <summary>
        /// For int? this gives int, and a type that is not a nullable value type, such as string,
        /// comes back as is.
        /// </summary>
        public static Type GetUnderlyingTypeIfNullable(this Type type) => Nullable.GetUnderlyingType(type) ?? type;
    }
}
