/*
 * Caches, keyed by assembly full name, the list of an assembly's exported types that carry
 * NotInspectTypeAttribute. Repeat calls read the cache without locking. On a miss, the assembly is
 * scanned under a lock, so concurrent first calls scan it once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MiroLin.Tools
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class NotInspectAssemblyTypesAttribute : Attribute
    {
        private static readonly ConcurrentDictionary<string, List<Type>> _notInspectedTypes =
                                new ConcurrentDictionary<string, List<Type>>();


        public static IReadOnlyCollection<Type> GetNotInspectedTypes(Assembly assembly)
        {
            if (assembly is null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            if (_notInspectedTypes.TryGetValue(assembly.FullName, out List<Type> types))
                return types;

            lock (_notInspectedTypes)
            {
                // Checked again inside the lock, because another thread may have stored the list
                // while this one waited.
                if (_notInspectedTypes.TryGetValue(assembly.FullName, out types))
                    return types;

                var result = assembly.GetExportedTypes().Where(t => TypeReflection.GetCustomAttribute<NotInspectTypeAttribute>(t) != null).ToList();

                _notInspectedTypes.TryAdd(assembly.FullName, result);
                return result;
            }

        }


    }
}
