/*
 * Finds, creates and caches one configuration object per entity type. GetConfiguration first tries
 * the cache. On a miss it unwraps an extenders entity to its first generic argument. It then scans
 * the public types of that entity's assembly for an IEntityConfiguration derived from
 * EntityConfiguration<> for that type. TryGetDecimalConfiguration uses this lookup to read a
 * DecimalsAttribute for a property.
 */
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tools;
using System;
using System.Linq;

namespace MiroLin.BL.EntityConfiguration
{
    public static class EntityConfigurationHelper
    {
        #region Private Static Fields

        private static readonly SimpleCache<Type, IEntityConfiguration> _entityConfigurationDict = new SimpleCache<Type, IEntityConfiguration>(nameof(EntityConfigurationHelper) + "#" + nameof(_entityConfigurationDict), true);

        #endregion
        #region Public Static Methods

        public static IEntityConfiguration GetConfiguration(Type entityType)
        {
            if (entityType == null)
            {
                return null;
            }

            if (_entityConfigurationDict.TryGetValue(entityType, out var value))
            {
                return value;
            }

            // The cache is checked with the type as passed, but the scan and the stored key use
            // the unwrapped entity type.
            entityType = entityType.GetGenericSubclassLike(typeof(EntityWithExtenders<,>)) is { } config ? config.GetGenericArguments()[0] : entityType;

            var genericType = typeof(EntityConfiguration<>);

            var exportedTypes = entityType.Assembly.GetExportedTypes();
            // Array.Find takes the first matching exported type, so only the first of several
            // configurations for one entity is used.
            var thisType = Array.Find(exportedTypes, t =>
                typeof(IEntityConfiguration).IsAssignableFrom(t) &&
                t.GetGenericSubclassLike(genericType) is {} genericSubclass &&
                genericSubclass.GetGenericArguments()[0] == entityType);

            // The configuration type needs a public parameterless constructor; a null result is
            // also stored so the scan is not repeated for that key.
            value = thisType is not null ? Activator.CreateInstance(thisType) as IEntityConfiguration : null;
            _entityConfigurationDict.TryAdd(entityType, value);

            return value;
        }

        public static bool TryGetDecimalConfiguration(PropertyPathInfo ppi, out int decimals)
        {
            if (ppi is null)
            {
                throw new ArgumentNullException(nameof(ppi));
            }

            var configuration = EntityConfigurationHelper.GetConfiguration(ppi.PropertyEntityType);
            // Only the first DecimalsAttribute counts; with no configuration or no such attribute
            // the method returns false with decimals set to 0.
            var decimalsAttribute = configuration?.GetPropertyAttributes(ppi.PropertyName).FirstOrDefault(e => e is DecimalsAttribute);

            if (decimalsAttribute is DecimalsAttribute decimalsNew)
            {
                decimals = decimalsNew.Decimals;
                return true;
            }

            decimals = 0;
            return false;
        }

        #endregion
    }
}
