using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MiroLin.Tools
{
    /// <summary>
    /// Registry of the classes that carry a <see cref="ClassIdAttribute"/>: type to (id, id string)
    /// and back, and the entity classes of each licence module. Filled once by <see cref="Init"/>.
    /// </summary>
    public static class ClassesByIdRegistry
    {
        public sealed class LicenseModuleEntities
        {
            public LicenseModuleEntities(IReadOnlyDictionary<string, Type> entities)
            {
                Entities = entities;
            }

            /// <summary> Id string to type of each class of the module. </summary>
            public IReadOnlyDictionary<string, Type> Entities { get; }
        }

        public static IReadOnlyDictionary<Type, (Guid Id, string Path)> IdByType { get; private set; } = new Dictionary<Type, (Guid, string)>();

        private static IReadOnlyDictionary<Guid, Type> _typeById = new Dictionary<Guid, Type>();

        /// <summary> Licence module key, lowercased, to the classes of that module. </summary>
        public static IReadOnlyDictionary<string, LicenseModuleEntities> LicenseModuleInfo { get; private set; } = new Dictionary<string, LicenseModuleEntities>();

        /// <summary>
        /// Registers every type of <paramref name="types"/> that has a class id; each licence module
        /// gets the registered types its predicate takes.
        /// </summary>
        public static void Init(IEnumerable<Type> types, IEnumerable<KeyValuePair<string, Func<Type, bool>>> licenseModules)
        {
            var idByType = new Dictionary<Type, (Guid, string)>();
            var typeById = new Dictionary<Guid, Type>();
            foreach (var type in types)
            {
                var id = GetIdByTypeDirectlyFromAttribute(type);
                if (id == Guid.Empty || idByType.ContainsKey(type))
                    continue;
                if (typeById.TryGetValue(id, out var other))
                    throw new InvalidOperationException($"Class id {id} is given to {other.FullName} and {type.FullName}");
                typeById.Add(id, type);
                idByType.Add(type, (id, id.ToString()));
            }

            LicenseModuleInfo = (licenseModules ?? Enumerable.Empty<KeyValuePair<string, Func<Type, bool>>>())
                .ToDictionary(m => m.Key.ToLowerInvariant(),
                    m => new LicenseModuleEntities(idByType.Where(t => m.Value(t.Key)).ToDictionary(t => t.Value.Item2, t => t.Key)));
            _typeById = typeById;
            IdByType = idByType;
        }

        public static Guid GetIdByTypeDirectlyFromAttribute(Type type)
            => type?.GetCustomAttribute<ClassIdAttribute>(false)?.Id ?? Guid.Empty;

        public static Guid GetIdByTypeAsGuid(Type type)
            => IdByType.TryGetValue(type, out var id) ? id.Id : throw new KeyNotFoundException($"{type} has no class id");

        public static string GetIdByTypeAsStr(Type type) => GetIdByTypeAsGuid(type).ToString();

        public static Type GetTypeById(Guid id) => _typeById.TryGetValue(id, out var type) ? type : null;

        public static Type GetTypeById(string id) => Guid.TryParse(id, out var guid) ? GetTypeById(guid) : null;

        /// <summary>
        /// The id of the type or of its nearest registered base class.
        /// </summary>
        public static bool TryFindIdByTypeWithInheritance(Type type, out Guid classId)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                if (IdByType.TryGetValue(t, out var id))
                {
                    classId = id.Id;
                    return true;
                }
            }
            classId = Guid.Empty;
            return false;
        }
    }
}
