/*
 * Carries the route parts of a model (URL prefix, area, controller, action), a class-level display
 * caption, and a lookup of grid models for an entity. The lookup builds the closed generic
 * BaseReadOnlyModel<entity, id>, taking the id type from MappingConvention. It then keeps only
 * those IoC handlers registered under BaseGridModel whose implementation type can be assigned to
 * that closed type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    public class BaseModelContext
    {
        /// <summary>
        /// Blocks parameterless construction from outside the class, so callers go through the
        /// four-argument constructor.
        /// </summary>
        private BaseModelContext()
        {
        }

        public BaseModelContext(string urlPrefix, string areaName, string controllerName, string actionName)
        {
            UrlPrefix = urlPrefix;
            AreaName = areaName;
            ControllerName = controllerName;
            ActionName = actionName;
        }

        public string UrlPrefix { get; set; }

        public string AreaName { get; set; }

        public string ControllerName { get; set; }

        public string ActionName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskDisplayNameAttribute : Attribute
    {
        public TaskDisplayNameAttribute(Type type)
        {
            // The caption is resolved once, when the attribute is constructed, from the localized
            // caption of the given entity type.
            Caption = LocalizationHelper.GetEntityCaption(type);
        }

        public TaskDisplayNameAttribute(string caption)
        {
            Caption = caption;
        }


        public string Caption { get; }


    }

    public static class BaseReadOnlyModelHlp
    {
        /// <summary>
        /// Возвращает набор типов, которые реализовывают данную сущность через readonlyModel
        /// Так же подходит для генериков
        /// </summary>
        /// <param name="entityType"></param>
        /// <returns></returns>
        public static IReadOnlyCollection<Type> GetAllImplementationsForType(Type entityType)
        {
            // A null entityType throws ArgumentNullException here, before the container is
            // queried.
            var indexModelType = CreateGenericImplementationOfReadOnlyModel(entityType);

            // An implementation qualifies if it derives from the closed read-only model type for
            // this entity and id type. The result is an empty list when none match.
            return IocContainer.GetAssignableHandlers(typeof(BaseGridModel))
                .Select(h => h.ComponentModel.Implementation)
                .Where(x => indexModelType.IsAssignableFrom(x))
                .ToList();
        }

        public static Type CreateGenericImplementationOfReadOnlyModel(Type entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException(nameof(entityType));
            }

            // The second generic argument follows the entity's mapped key type, so the closed type
            // matches how subclasses declare it.
            var idType = MappingConvention.GetIdType(entityType);
            var indexModelType = typeof(BaseReadOnlyModel<,>).MakeGenericType(entityType, idType);
            return indexModelType;
        }
    }
}
