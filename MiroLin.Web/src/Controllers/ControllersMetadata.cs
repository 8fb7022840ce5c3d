/*
 * Resolves the TaskControl for controller types, meaning a task category with an optional
 * description and saved-config suffix. Results come from a static SimpleCache keyed by the pair
 * (assembly full name, type). AddTypeTaskCategory registers explicit entries. GetTaskControl
 * tries, in order, a registered entry, the type's ControllerTaskCategoryAttribute, a category
 * derived from the controller's entity type, and then the assembly default, which ends in a shared
 * not-defined category. Lookups through the attribute or the entity type are not stored in the
 * cache.
 */
using MiroLin.BL.EntityUsage;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MiroLin.Web.Controllers
{
    public static class ControllersMetadata
    {
        public static void AddTypeTaskCategory(Type type, IEntityCategory taskCategory, string controlDescription = null, string savedConfigSuffix = "*", bool useAttributeDataIfPossible = false)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            var assemblyName = type.Assembly.FullName;
            TaskControl taskControl = null;
            // With the flag set, the attribute's TaskControl takes precedence and the passed
            // category, description and suffix are used only when the attribute is absent or its
            // TaskControl is null.
            if (useAttributeDataIfPossible)
            {
                taskControl = TypeReflection.GetCustomAttribute<ControllerTaskCategoryAttribute>(type)?.TaskControl;
            }
            if (taskControl == null)
            {
                taskControl = new TaskControl(taskCategory, controlDescription, savedConfigSuffix);
            }

            var tuple = new ValueTuple<string, Type>(assemblyName, type);

            // The first registration for a key is kept, and later calls with the same type do not
            // replace it.
            if (!_dictionary.ContainsKey(tuple))
            {
                _dictionary.TryAdd(tuple, taskControl);
            }
        }

        public static TaskControl GetDefaultTaskCategory(Assembly assembly)
        {
            if (assembly == null) throw new ArgumentNullException(nameof(assembly));
            var assemblyName = assembly.FullName;
            var type = assembly.GetType();

            var tuple = new ValueTuple<string, Type>(assemblyName, type);

            if (_dictionary.TryGetValue(tuple, out var value))
            {
                return value;
            }

            // Every unresolved lookup returns this one shared instance, so changes made to it
            // would be seen by all callers.
            return _taskCtrlNFC;
        }
        public static TaskControl GetTaskControl(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            var assembly = type.Assembly;
            string assemblyName = assembly.FullName;
            var tuple = new ValueTuple<string, Type>(assemblyName, type);

            if (_dictionary.TryGetValue(tuple, out var value))
            {
                return value;
            }

            var taskControllerAttr = TypeReflection.GetCustomAttribute<ControllerTaskCategoryAttribute>(type);
            if (taskControllerAttr != null)
            {
                return taskControllerAttr.TaskControl;
            }

            var entyType = ControllerTools.GetControllerEntityType(type);

            if (entyType != null)
            {
                // A fresh TaskControl is built on each call for entity-derived categories. When
                // the category is null, resolution falls through to the assembly default.
                var cat = EntityCategoryHelper.GetEntityCategory(entyType);
                if (cat != null)
                    return new TaskControl(cat, null);
            }

            return GetDefaultTaskCategory(assembly);
        }

        public static IEntityCategory GetTaskCategory(Type type)
        {
            return GetTaskControl(type).Category;
        }

        private static readonly SimpleCache<ValueTuple<string, Type>, TaskControl> _dictionary
             = new SimpleCache<ValueTuple<string, Type>, TaskControl>(nameof(ControllersMetadata) + "#" + nameof(_dictionary), true);
        /// <summary>
        /// Shared fallback wrapping NotDefinedCategory, returned by GetDefaultTaskCategory when no
        /// entry matches.
        /// </summary>
        private static readonly TaskControl _taskCtrlNFC = new TaskControl(new Modularity.NotDefinedCategory());
    }
}
