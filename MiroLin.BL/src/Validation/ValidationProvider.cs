using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MiroLin.BL.Validation
{
    /// <summary>
	/// Дескриптор <see cref="BaseValidator"/>
	/// </summary>
	public interface IValidatorDescriptor : IEquatable<IValidatorDescriptor>
    {
        /// <summary>
        /// Ключ валидатора
        /// </summary>
        string Key { get; }
    }

    /// <summary>
    /// Базовая реализация дексриптора <see cref="BaseValidator"/>
    /// </summary>
    public abstract class BaseValidatorDescriptorBase : IValidatorDescriptor
    {
        /// <summary>
        /// One store shared by every descriptor subclass and safe for concurrent writes.
        /// </summary>
        protected static readonly ConcurrentDictionary<Type, IValidatorDescriptor> DescrsStore = new ConcurrentDictionary<Type, IValidatorDescriptor>();

        /// <summary>
        /// A read-only view of the same store, so later additions show up here.
        /// </summary>
        public static IReadOnlyDictionary<Type, IValidatorDescriptor> Descrs => DescrsStore;

        protected BaseValidatorDescriptorBase(string validatorKey) => Key = validatorKey;

        /// <summary>
        /// Ключ валидатора
        /// </summary>
        public string Key { get; }

        /// <summary>
        /// Hash and equality use Key only, so descriptors of different classes with the same key
        /// count as equal. A null Key makes GetHashCode throw.
        /// </summary>
        public override int GetHashCode() => Key.GetHashCode();

        public bool Equals(IValidatorDescriptor other) => other != null && Key == other.Key;

        public override bool Equals(object obj) => Equals(obj as IValidatorDescriptor);
    }

    /// <summary>
    /// Базовая реализация дескриптора валидатора <see cref="Validator{TEntity}"/>
    /// </summary>
    public class BaseEntityValidatorDescriptor<TEntity> : BaseValidatorDescriptorBase
        where TEntity : class, IEntity
    {
        public BaseEntityValidatorDescriptor(string validatorKey) : base(validatorKey) { }
    }

    /// <summary>
    /// Реализация дескриптора middleware для работы с кастомными валидаторами
    /// </summary>
    public class CustomValidatorMiddlewareDescriptor<TEntity> : IValidatorMiddlewareDescriptor where TEntity : class, IEntity
    {
        public bool OnInsertCalled { get; } = false;

        public bool OnUpdateCalled { get; } = false;

        public bool OnDeleteCalled { get; } = false;
    }

    /// <summary>
    /// Базовая реализация дескриптора <see cref="BaseValidator"/> не привязанного к типам сущностей
    /// </summary>
    public class BaseValidatorDescriptor : BaseValidatorDescriptorBase
    {
        public BaseValidatorDescriptor(string validatorKey) : base(validatorKey) { }
    }

    /// <summary>
    /// Провйдер вализаторов
    /// </summary>
    public class ValidationProvider
    {
        private readonly Dictionary<Type, BaseValidator> _dom;
        private readonly Dictionary<string, BaseValidator> _custom;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ValidationProvider()
        {
            var validatorType = typeof(IValidator<>);
            var baseValidatorType = typeof(BaseValidator);

            // Keyed by the generic argument of the descriptor's base class, so each entity type
            // allows only one validator, or ToDictionary throws. The entity type comes from the
            // BaseEntityValidatorDescriptor<> found in the descriptor's type hierarchy.
            _dom = (from type in Assembly.GetExecutingAssembly().GetTypes()
                    let interfaceTypes = type.GetInterfaces()
                    where (from it in interfaceTypes
                           where it.IsGenericType &&
                                 it.GetGenericTypeDefinition() == validatorType
                           select it)
                          .Any() && type.IsSubclassOf(baseValidatorType) && !type.IsAbstract
                    where
                        type.BaseType != null
                        && type.BaseType.IsGenericType
                        && type.BaseType.GenericTypeArguments.Length == 1
                        && typeof(IEntity).IsAssignableFrom(type.BaseType.GenericTypeArguments[0])
                    select type)
                .Select(Activator.CreateInstance).Cast<BaseValidator>().ToDictionary(x => GetDescriptorEntityType(x.Descriptor.GetType()));

            // Each candidate type is created once in the filter and again in the Select, so it
            // needs a public parameterless constructor. Only validators whose descriptor is
            // exactly BaseValidatorDescriptor qualify, not its subclasses. Grouping by descriptor keeps the
            // first validator per Key, so ToDictionary cannot hit a duplicate key.
            _custom = (from type in Assembly.GetExecutingAssembly().GetTypes()
                       where type.IsSubclassOf(baseValidatorType) &&
                             !type.IsAbstract && !type.IsGenericType
                             && Activator.CreateInstance(type) is BaseValidator validator && validator.Descriptor.GetType() == typeof(BaseValidatorDescriptor)
                       select type)
                    .Select(x=> Activator.CreateInstance(x)).Cast<BaseValidator>()
                    .GroupBy(x=> x.Descriptor).Select(g => g.First())
                    .ToDictionary(x => x.Descriptor.Key);
        }

        private static Type GetDescriptorEntityType(Type descriptorType)
        {
            var t = descriptorType;
            while (t != null && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(BaseEntityValidatorDescriptor<>)))
                t = t.BaseType;
            return t.GenericTypeArguments[0];
        }

        /// <summary>
        /// Получить список валидаторов дефолтных для сущности
        /// </summary>
        public BaseValidator GetValidator(Type type)
        {
            // Matches the exact entity type only, with no lookup through base types, and returns
            // null when none is registered.
            return _dom.TryGetValue(type, out var res)
                        ? res
                        : null;
        }

        /// <summary>
        /// Получить кастомный валидатор по его типу
        /// </summary>
        public BaseValidator GetCustomValidator(Type type)
        {
            // Matches the exact runtime type, not subclasses, and returns null if none.
            return _custom.Values.FirstOrDefault(x=> x.GetType() == type);
        }

        /// <summary>
        /// Получить кастомный валидатор для запуска перед обработкой контекста такого типа.
        /// </summary>
        public IEnumerable<BaseValidator> GetCustomValidators<T>() where T : RequestContext
        {
            return _custom.Values.Where(x => x.GetType() == typeof(T));
        }

        public IEnumerable<BaseValidator> GetCustomValidators(IValidatorMiddlewareDescriptor validatorMiddlewareDescriptor)
        {
            return _custom.Values.Where(x => x.Middleware.Equals(validatorMiddlewareDescriptor));
        }

        public IEnumerable<BaseValidator> GetCustomValidators(IValidatorDescriptor validatorDescriptor)
        {
            return _custom.Values.Where(x => x.Descriptor.Equals(validatorDescriptor));
        }
    }


}
