using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModelConfiguration;

namespace MiroLin.Web.BatchUpdate
{
    /// <summary>
    /// Результат обновления сущности.
    /// </summary>
    public sealed class EntityUpdateResult
    {
        /// <summary>
        /// Конструктор. Используется десериализатором.
        /// </summary>
        private EntityUpdateResult()
        {
        }

        /// <summary>
        /// Конструктор. Устанавливает идентификатор обновлненной сущьности.
        /// </summary>
        /// <param name="id">Идентификатор обновлненной сущности.</param>
        /// <param name="validationResults">Результаты валидации.</param>
        private EntityUpdateResult(string id, IDictionary<object, IReadOnlyCollection<IValidationResult>> validationResults = null)
        {
            Id = id;
            ValidationResults = validationResults;
        }

        /// <summary>
        /// Создать результат обновления сущности.
        /// </summary>
        /// <typeparam name="TId">Тип идентфиикатра обновленной сущности.</typeparam>
        /// <param name="id">Идентификатор обновленной сущности.</param>
        /// <param name="validationResults">Результаты валидации.</param>
        /// <returns>Результат обновления сущности.</returns>
        internal static EntityUpdateResult Create<TId>(TId id, IDictionary<object, IReadOnlyCollection<IValidationResult>> validationResults = null)
        {
            // ValidationResults is already set by the constructor, so the initializer assigns the
            // same reference a second time; the id is stored as text, so a null reference-type id
            // throws here.
            return new EntityUpdateResult(id.ToString(), validationResults)
            {
                ValidationResults = validationResults
            };
        }

        /// <summary>
        /// Создать результат обновления сущности.
        /// </summary>
        /// <typeparam name="T">Тип обновлленной сущности.</typeparam>
        /// <typeparam name="TId">Тип идентификатора обновленной сущности.</typeparam>
        /// <param name="entity">Обновленная сущность.</param>
        /// <param name="identifierProperty">Выражение, указывающее на свойство идентифифкации сущности.</param>
        /// <param name="id">Идентификатор обновленной сущности.</param>
        /// <param name="validationResults">Результаты валидации.</param>
        /// <returns>Результат обновления сущности.</returns>
        internal static EntityUpdateResult Create<T, TId>(EntityWithExtenders<T, TId> entity, string identifierProperty, TId id, IDictionary<object, IReadOnlyCollection<IValidationResult>> validationResults = null)
            where T : class, IEntity<TId> where TId : IEquatable<TId>
        {
            // The base result comes first so that the identifier lookups below fill in the same
            // instance.
            var result = Create(id, validationResults);

            // This can leave IdentifierProperty null when the path is empty or whitespace;
            // IdentifierProperties below is still always created.
            result.SetIdentifierProperty(entity, identifierProperty);
            result.SetIdentifiers(entity);

            return result;
        }

        /// <summary>
        /// Идентификатор обновленной сущности.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Результат валидации.
        /// </summary>
        /// <remarks>Поле будет не нулевым только в случае отловленных ошибок валидации.</remarks>
        public IDictionary<object, IReadOnlyCollection<IValidationResult>> ValidationResults { get; private set; }

        /// <summary>
        /// Значение свойства идентификации обновленной сущности.
        /// </summary>
        public object IdentifierProperty { get; private set; }

        /// <summary>
        /// Установить значение свойства идентификации обновленной сущности.
        /// </summary>
        /// <typeparam name="T">Тип обновлленной сущности.</typeparam>
        /// <typeparam name="TId">Тип идентификатора обновленной сущности.</typeparam>
        /// <param name="entity">Обновленная сущность.</param>
        /// <param name="property">Выражение, указывающее на свойство идентифифкации сущности.</param>
        public void SetIdentifierProperty<T, TId>(EntityWithExtenders<T, TId> entity, string property)
            where T : class, IEntity<TId> where TId : IEquatable<TId>
        {
            if (string.IsNullOrWhiteSpace(property))
            {
                return;
            }

            // The path is dotted, for example "Owner.Name", and each part is looked up on the
            // runtime type of the value reached so far.
            var propertyParts = property.Split('.');

            var type = typeof(EntityWithExtenders<T, TId>);
            object value = entity;
            foreach (var propertyPart in propertyParts)
            {
                // GetProperty by name alone throws AmbiguousMatchException when the type has more
                // than one public property with that name.
                var prop = type.GetProperty(propertyPart);

                if (prop == null)
                {
                    // An unknown segment falls back to Id on the current type, and the walk stops
                    // after that one step whatever segments follow.
                    prop = type.GetProperty(nameof(Entity<TId>.Id));

                    if (prop == null)
                    {
                        // Stopping here keeps the value reached so far, so a partial path still
                        // yields the last object found rather than null.
                        break;
                    }

                    value = prop.GetValue(value);
                    break;
                }

                value = prop.GetValue(value);

                if (value == null)
                {
                    // A null in the middle of the path ends the walk and the result is null.
                    break;
                }

                // The runtime type is used rather than the declared one, so properties that exist
                // only on a derived type can still be reached.
                type = value.GetType();
            }

            IdentifierProperty = value;
        }

        /// <summary>
        /// Получить информацию об идентификаторе.
        /// </summary>
        /// <param name="entity">Сущность, у которой нужно получить идентификатор.</param>
        /// <param name="propertyKv">Информация о свойстве.</param>
        /// <typeparam name="T">Тип сущности.</typeparam>
        /// <typeparam name="TId">Тип идентификатора сущности.</typeparam>
        /// <returns>Информация о свойстве.</returns>
        public static KeyValuePair<string, object>? GetIdentifierProperty<T, TId>(EntityWithExtenders<T, TId> entity, KeyValuePair<string, string> propertyKv)
            where T : class, IEntity<TId> where TId : IEquatable<TId>
        {
            var property = propertyKv.Key;
            // An empty key returns null, and the caller then skips that identifier entirely.
            if (string.IsNullOrWhiteSpace(property))
            {
                return default(KeyValuePair<string, object>?);
            }

            var propertyParts = property.Split('.');

            var type = typeof(EntityWithExtenders<T, TId>);
            object value = entity;
            PropertyInfo prop = null;
            foreach (var propertyPart in propertyParts)
            {
                prop = type.GetProperty(propertyPart);

                if (prop == null)
                {
                    break;
                }

                // Unlike SetIdentifierProperty, an unknown segment has no Id fallback and simply
                // keeps the last value reached.
                value = prop.GetValue(value);

                if (value == null)
                {
                    break;
                }

                type = value.GetType();
            }

            //ReSharper disable once ConditionalTernaryEqualBranch
            return new KeyValuePair<string, object>(prop == null
                ? string.Empty
                : (string.IsNullOrWhiteSpace(propertyKv.Value)
                    ? GetLocalizedCaption(prop.DeclaringType, prop.Name)
                    : propertyKv.Value),
                value);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static string GetLocalizedCaption(Type entityType, string propertyName)
        {
            // The attribute is read only from the property's declaring type and not inherited
            // (false), so a property declared on a base class uses the base class attribute.
            var res = (DisplayResourceAttribute)entityType.GetCustomAttributes(typeof(DisplayResourceAttribute), false).FirstOrDefault();
            return res != null ? res.GetDisplayName(propertyName) : string.Empty;
        }

        /// <summary>
        /// Идентификаторы обновленной сущности, которые необходимо отобразить в случае ошибки.
        /// </summary>
        public IDictionary<string, KeyValuePair<string, object>> IdentifierProperties { get; private set; }

        /// <summary>
        /// Установить идентификаторы.
        /// </summary>
        /// <typeparam name="T">Тип обновлленной сущности.</typeparam>
        /// <typeparam name="TId">Тип идентификатора обновленной сущности.</typeparam>
        /// <param name="entity">Обновленная сущность.</param>
        private void SetIdentifiers<T, TId>(EntityWithExtenders<T, TId> entity)
            where T : class, IEntity<TId> where TId : IEquatable<TId>
        {
            // The dictionary is created before any early return, so IdentifierProperties is empty,
            // never null, when no configurator is registered.
            IdentifierProperties = new Dictionary<string, KeyValuePair<string, object>>();

            var type = typeof(T);
            if (!ViewModelConfigurators.ConfiguratorsTypes.TryGetValue(type, out var configuratorTypes))
            {
                return;
            }

            Type configuratorType;
            // The configurator type list is shared, so reading it is done under its own lock; if
            // the list is empty, FirstOrDefault gives null.
            lock (configuratorTypes)
            {
                configuratorType = configuratorTypes.FirstOrDefault();
            }

            var identifiers = ViewModelConfigurator<T, TId>.GetIdentifiersForBatchUpdate(configuratorType);
            foreach (var property in identifiers)
            {
                var identifierProperty = GetIdentifierProperty(entity, property);
                if (identifierProperty != null)
                {
                    // Add throws on a duplicate key, so the identifiers returned by the
                    // configurator must have distinct property paths.
                    IdentifierProperties.Add(property.Key, identifierProperty.Value);
                }
            }
        }
    }
}
