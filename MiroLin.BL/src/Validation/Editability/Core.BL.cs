/*
 * Works out, for each entity, which properties are read-only and why, and checks that property
 * values are unique in the database. EditabilityHelper collects rules from the builders the IoC
 * container registers for the entity type, and falls back to builders registered for its
 * interfaces. For each property it takes the highest-priority rules that apply, evaluates their
 * logical expressions and keys the result by a dotted path such as "Order.Owner.Name". Results are
 * cached per entity until ResetCache. In the uniqueness part, IndexConstraints attaches unique
 * attributes through NHibernate Validator, and UniqueValidator counts other rows with the same
 * value using a cached HQL COUNT query.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Xml.Serialization;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Cfg.Loquacious.Impl;
using NHibernate.Validator.Constraints;
using MiroLin.BL.NHibSession;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;

namespace MiroLin.BL.Validation.Editability
{
    public class EditabilityHelper
    {
        /// <summary>
        /// Per-instance cache of finished tables, keyed by unproxied type, requested type and the
        /// entity. It is filled lazily by GetPropertyEditabilityTable and emptied only by
        /// ResetCache.
        /// </summary>
        private readonly ConcurrentDictionary<(Type t1, Type t2, object id), IReadOnlyDictionary<string, PropEditabilityConfig>> _editabilityTableCache;
        /// <summary>
        /// Rule lookup memoized through CacheHelper.MemoizeGlobal by the (requested type, entity
        /// type) pair, so IoC builders are queried and merged once per pair rather than once per
        /// entity.
        /// </summary>
        private readonly Func<Type, Type, IReadOnlyDictionary<MemberExpression, List<Rule>>> _getAllConditionsFunc = CacheHelper.MemoizeGlobal<Type, Type, IReadOnlyDictionary<MemberExpression, List<Rule>>>((t1, t2) => GetAllConditionsImpl(t1, t2), "BaseEntityEditabilityBuilder#_getAllConditionsFunc", true);

        public EditabilityHelper()
        {
            _editabilityTableCache = new ConcurrentDictionary<(Type t1, Type t2, object id), IReadOnlyDictionary<string, PropEditabilityConfig>>();
        }

        public void ResetCache() => _editabilityTableCache.Clear();

        public IReadOnlyDictionary<string, PropEditabilityConfig> GetPropertyEditabilityTable(IEntity entity, Type entityType = null)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            // The cache key holds the entity itself: a stored one is found by its Id (as its
            // proxy is), an unsaved one only as that same object; ResetCache clears everything.
            var key = (entity.GetTypeUnproxied(), entityType, (object)entity);
        
            // The factory receives the entity through the state argument, so the lambda captures
            // nothing. Under concurrent calls for the same key the factory may run more than once,
            // but only one table is stored.
            return _editabilityTableCache.GetOrAdd(key, 
                (pair, args) => GetPropertyEditabilityTableImpl(args.entity, args.entityType),
                (entity: entity, entityType: entityType));
        }

        private IReadOnlyDictionary<MemberExpression, List<Rule>> GetAllConditions(Type type1, Type type2) => 
            _getAllConditionsFunc(type1, type2);

        /// <summary>
        /// Each non-null type is queried once, even if both arguments are the same type. Interface
        /// builders are consulted only when no entity builder yields any rule, because
        /// EntityEditabilityBuilder already merges its interface builders' conditions itself.
        /// Returns an empty dictionary when nothing is registered.
        /// </summary>
        private static IReadOnlyDictionary<MemberExpression, List<Rule>> GetAllConditionsImpl(params Type[] types)
        {
            var interfaceType      = typeof(IEntityEditabilityBuilder<>);
            var interfaceType2     = typeof(IInterfaceEditabilityBuilder<>);
            var notNullTypes = types.Where(t => t != null).Distinct().ToList();
        
            var propConditionDatas = new List<PropertyWithRule>();

            foreach (var notNullType in notNullTypes)
            {
                var res = IocContainer
                    .GetAll(interfaceType.MakeGenericType(notNullType))
                    .Cast<IEntityEditabilityBuilder>()
                    .SelectMany(x => x.GetConditions())
                    .SelectMany(x => x.Fields2Rules);

                propConditionDatas.AddRange(res);
            }

            if (propConditionDatas.Count == 0)
            {
                foreach (var notNullType in notNullTypes)
                {
                    foreach (var @interface in notNullType.GetInterfaces())
                    {
                        foreach (IInterfaceEditabilityBuilder b in IocContainer
                            .GetAll(interfaceType2.MakeGenericType(@interface))
                            .Cast<IInterfaceEditabilityBuilder>())
                        {
                            // Init must come before GetConditions, because the interface builder's
                            // Configure needs the concrete type that GetTypeForBuilder returns.
                            b.Init(notNullType);
                            var conditions = b.GetConditions();
                            propConditionDatas.AddRange(conditions.SelectMany(x => x.Fields2Rules));
                        }
                    }
                }
            }

            if (propConditionDatas.Count == 0) 
                return ImmutableDictionary<MemberExpression, List<Rule>>.Empty;
        
        
            // Rules for the same member are grouped even when they come from different
            // MemberExpression objects. Matching is by AreEqual over the existing keys, so
            // grouping is a linear scan per rule, and the first expression seen becomes the stored
            // key.
            var propertiesAndRules = new Dictionary<MemberExpression, List<Rule>>();
            foreach (var conditionModel in propConditionDatas)
            {
                var field = conditionModel.Property;
                var mergedField = propertiesAndRules.Keys.FirstOrDefault(x => x.AreEqual(field));
                if (mergedField == null)
                {
                    propertiesAndRules.Add(field, new List<Rule>());
                    mergedField = field;
                }

                propertiesAndRules[mergedField].Add(conditionModel.Rule);
            }

            return propertiesAndRules;
        }

        /// <summary>
        /// Builds one PropEditabilityConfig per merged property. Properties without an applicable
        /// rule still get an entry, with IsReadOnly false and an empty message. Both the
        /// rule-expression cache and the StringBuilder are created lazily, then reused and cleared
        /// for each property.
        /// </summary>
        private IReadOnlyDictionary<string, PropEditabilityConfig> GetPropertyEditabilityTableImpl(IEntity entity, Type entityType = null)
        {
            var fieldsToRules = GetAllConditions(entityType, entity.GetTypeUnproxied());

            if (fieldsToRules.Count == 0)
                return ImmutableDictionary<string, PropEditabilityConfig>.Empty;

            var table = new Dictionary<string, PropEditabilityConfig>();
            var rulesWithMaxPriorityForCurrentProperty = new List<Rule>();
            
            Dictionary<object, bool> ruleToBeReadOnlyCache = null;
            StringBuilder pooledSb = null;

            foreach (var item in fieldsToRules)
            {
                rulesWithMaxPriorityForCurrentProperty.Clear();

                //#1 Поиск правил с максимальным приоритетом
                foreach (var priority in item.Value.Select(x => x.Priority).OrderByDescending(x => x).Distinct())
                {
                    rulesWithMaxPriorityForCurrentProperty.AddRange(
                        item.Value.Where(p => p.Priority == priority && p.Need2Apply(entity)));

                    if (rulesWithMaxPriorityForCurrentProperty.Count > 0)
                        break;
                }

                
                //#2 Вычисление ReadOnly
                var isComleteReadonly = false;
                string message = string.Empty;
                object attributesIfReadonly = null;

                if (rulesWithMaxPriorityForCurrentProperty.Count > 0)
                {
                    // Cleared for each property. Within one property, rules that share the same
                    // ToBeReadOnly expression object run it only once.
                    if (ruleToBeReadOnlyCache == null)
                        ruleToBeReadOnlyCache = new Dictionary<object, bool>();
                    else
                        ruleToBeReadOnlyCache.Clear();

                    if (pooledSb == null)
                        pooledSb = PooledStringBuilder.Get();
                    else
                        pooledSb.Clear();

                    foreach (var ruleWithMaxPriority in rulesWithMaxPriorityForCurrentProperty)
                    {
                        if (!ruleToBeReadOnlyCache.TryGetValue(ruleWithMaxPriority.ToBeReadOnly, out var apply))
                        {
                            apply = ruleWithMaxPriority.ToBeReadOnly.Execute(entity);
                            ruleToBeReadOnlyCache.Add(ruleWithMaxPriority.ToBeReadOnly, apply);
                        }

                        if (apply)
                        {
                            // Any one applying rule makes the property read-only. With two
                            // applying rules A and B, the message is "<readonly text>. A;<readonly
                            // text>. B", with ';' only between entries. The readonly text comes
                            // from SR.ErrFieldIsReadonly with the member name.
                            pooledSb.Append(isComleteReadonly ? ";" : "")
                                .Append(SR.ErrFieldIsReadonly(item.Key.Member.Name))
                                .Append(". ")
                                .Append(ruleWithMaxPriority.Message);

                            isComleteReadonly = true;
                            attributesIfReadonly = ruleWithMaxPriority.AttributesIfReadonly;   //WARN: Здесь берётся только последний, останавливаться и выполнять, наверное, всё же не очень удачная идея, но всегда можно передать ListAttributesIfReadonly
                        }
                    }

                    message = pooledSb.ToString();
                }

                
                //# Создание результата
                Expression tempExp = item.Key.Expression;
                while (tempExp is MemberExpression p)
                {
                    tempExp = p.Expression;
                }

                var propertyConfig = new PropEditabilityConfig(item.Key, isComleteReadonly, message, attributesIfReadonly);
                // Interface-rooted rules are keyed by the concrete entity type name, and also by
                // entityType when that gives a different name. Class-rooted rules use the root
                // type's own name. table.Add throws if two merged properties produce the same key.
                if (tempExp.Type.IsInterface)
                {
                    var key1 = re(propertyConfig, entity.GetTypeUnproxied());
                    table.Add(key1, propertyConfig);
                    if (entityType != null)
                    {
                        var key2 = re(propertyConfig, entityType);
                        if (key1 != key2)
                            table.Add(key2, propertyConfig);
                    }
                }
                else
                {
                    var key = re(propertyConfig, null);
                    table.Add(key, propertyConfig);
                }
            }

            PooledStringBuilder.Free(pooledSb);
            return table;
        }

        /// <summary>
        /// Builds the dotted key from the root type name and member names. For x =&gt; x.Owner.Name
        /// with x typed Order, the loop adds "Owner", then "Name" is appended and "Order" prefixed,
        /// giving "Order.Owner.Name". When the root is an interface, a concrete type must be passed
        /// in, or the method throws.
        /// </summary>
        internal static string re(PropEditabilityConfig x, Type entityTypeFor = null)
        {
            var expressionList = new LinkedList<string>();
            var exp = x.Property.Expression;
            while (exp is MemberExpression p)
            {
                expressionList.AddFirst(p.Member.Name);
                exp = p.Expression;
            }
            expressionList.AddLast(x.Property.Member.Name);

            if (exp.Type.IsInterface && entityTypeFor == null)
                throw new NotImplementedException("Show to JDoe");
        
            expressionList.AddFirst((entityTypeFor ?? exp.Type).Name);
            return string.Join(".", expressionList);
        }
    }



    /// <summary>
    /// Read-only holder for the condition groups that a builder has produced.
    /// </summary>
    public class EntityEditability : IEntityEditability
    {
        public IReadOnlyCollection<SingleConditionData> ConditionGroups { get; }

        internal EntityEditability(SingleConditionData[] conditions)
        {
            // The array is stored as given. Only null is rejected, so an empty array is allowed.
            ConditionGroups = conditions ?? throw new ArgumentNullException(nameof(conditions));
        }
    }


    /// <summary>
    /// Builder for a concrete class T. Its rules are collected in the constructor, so they exist as
    /// soon as the IoC container creates it.
    /// </summary>
    public abstract class EntityEditabilityBuilder<T> : BaseEntityEditabilityBuilder<T>, IEntityEditabilityBuilder<T>
        where T : class
    {
        protected EntityEditabilityBuilder()
        {
            // The generic constraint alone still admits interfaces, so this run-time check is what
            // keeps interface types on InterfaceEditabilityBuilder.
            if (!typeof(T).IsClass)
                throw new NotSupportedException($"{typeof(T).Name} must be class");

            // Configure and UseEditabilityForInterfaces are virtual calls made from this base
            // constructor. They run before any derived constructor body, so overrides must not
            // depend on fields set there.
            Configure();
            
            if (UseEditabilityForInterfaces())
            {
                ConfigureForInterfaces();
            }
        }


        protected override Type GetTypeForBuilder() => typeof(T);
        
        protected virtual bool UseEditabilityForInterfaces() => true;

        
        /// <summary>
        /// Adds the rules of every interface builder registered for each interface T implements,
        /// initialized for T, to this builder's own conditions.
        /// </summary>
        void ConfigureForInterfaces()
        {
            var interfaceType = typeof(IInterfaceEditabilityBuilder<>);
            var interfaces = typeof(T).GetInterfaces();
            foreach (var @interface in interfaces)
            {
                var bs = IocContainer.GetAll(interfaceType.MakeGenericType(@interface))
                    .Cast<IInterfaceEditabilityBuilder>();
                
                foreach (var b in bs)
                {
                    b.Init(typeof(T));
                    ConditionsStore.AddRange(b.GetConditions());
                }
            }
        }
    }


    /// <summary>
    /// Leaf of a logical-expression tree that wraps a predicate over T.
    /// </summary>
    public class TerminalExpression<T> : ILogicalExpression<T> where T : class
    {
        public Func<T, bool> Predicate { get; set; }

        public TerminalExpression(Func<T, bool> predicate)
        {
            Predicate = predicate ?? throw new ArgumentNullException(nameof(predicate));
        }


        public bool Execute(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            return Predicate(entity);
        }
        
        /// <summary>
        /// An entity that is not a T yields false rather than an exception, so a rule typed for
        /// another class or interface simply does not make the field read-only.
        /// </summary>
        public bool Execute(IEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            return entity is T targetCastedEntity && Predicate(targetCastedEntity);
        }
    }
    
    /// <summary>
    /// Binary node in the expression tree. Unlike TerminalExpression, its untyped Execute casts
    /// directly, so an entity that is not a T throws InvalidCastException.
    /// </summary>
    public abstract class NonTerminalExpression<T> : ILogicalExpression<T> where T : class
    {
        public abstract bool Execute(T entity);
        bool ILogicalExpression.Execute(IEntity entity) => Execute((T)entity);

        public ILogicalExpression<T> Left { get; set; }
        public ILogicalExpression<T> Right { get; set; }

        protected NonTerminalExpression(ILogicalExpression<T> left, ILogicalExpression<T> right)
        {
            Left = left ?? throw new ArgumentNullException(nameof(left));
            Right = right ?? throw new ArgumentNullException(nameof(right));
        }
    }

    public class AndExpression<T> : NonTerminalExpression<T> where T : class
    {
        public AndExpression(ILogicalExpression<T> left, ILogicalExpression<T> right) : base(left, right) {}

        /// <summary>
        /// Short-circuits, so Right is not evaluated when Left is false.
        /// </summary>
        public override bool Execute(T entity) => Left.Execute(entity) && Right.Execute(entity);
    }

    public class OrExpression<T> : NonTerminalExpression<T> where T : class
    {
        public OrExpression(ILogicalExpression<T> left, ILogicalExpression<T> right) : base(left, right) {}

        /// <summary>
        /// Short-circuits, so Right is not evaluated when Left is true.
        /// </summary>
        public override bool Execute(T entity) => Left.Execute(entity) || Right.Execute(entity);
    }
    
    
    [System.Diagnostics.DebuggerDisplay("{Property} readonly: {IsReadOnly} ({Message})")]
    public class PropEditabilityConfig
    {
        public PropEditabilityConfig(
            MemberExpression property,
            bool isReadOnly,
            string message,
            object attributesIfReadonly)
        {
            Property = property;
            IsReadOnly = isReadOnly;
            Message = message;
            AttributesIfReadonly = attributesIfReadonly;
        }

        public MemberExpression Property { get; set; }
        public bool IsReadOnly { get; set; }
        public string Message { get; set; }
        public object AttributesIfReadonly { get; set; }
    }
    
    
    /// <summary>
    /// One rule as applied to a single property. Need2Apply decides whether it takes part at its
    /// priority level, and ToBeReadOnly decides whether it actually makes the property read-only.
    /// </summary>
    public class Rule
    {
        public ILogicalExpression ToBeReadOnly { get; set; }
        public int Priority { get; set; }
        public string Message { get; set; }
        public object AttributesIfReadonly { get; set; }
        public Func<object, bool> Need2Apply { get; set; }
    }
    
    [System.Diagnostics.DebuggerDisplay("{Property}")]
    public class PropertyWithRule
    {
        public MemberExpression Property { get; set; }
        public Rule Rule { get; set; }
    }
    
    /// <summary>
    /// Expands one condition into one PropertyWithRule per field. Each gets its own Rule object,
    /// but all of them share the same expression, message, priority and attributes.
    /// </summary>
    public class SingleConditionData
    {
        public IList<PropertyWithRule> Fields2Rules { get; } = new List<PropertyWithRule>();

        protected SingleConditionData() { }
        
        public SingleConditionData(
            ILogicalExpression rule,
            Func<object, bool> ruleApplyCondition,
            int rulePriority,
            IEnumerable<MemberExpression> fields,
            string message,
            object attributesIfReadonly)
        {
            if (rule == null)
                throw new ArgumentNullException(nameof(rule));

            if (fields == null)
                throw new ArgumentNullException(nameof(fields));

            // Duplicate fields are kept as separate entries. They are merged later by member, in
            // GetAllConditionsImpl.
            foreach (var prop in fields)
            {
                Fields2Rules.Add(new PropertyWithRule
                {
                    Property = prop,
                    Rule = new Rule
                    {
                        Message = message,
                        ToBeReadOnly = rule,
                        Priority = rulePriority,
                        Need2Apply = ruleApplyCondition,
                        AttributesIfReadonly = attributesIfReadonly,
                    }
                });
            }
        }
    }
    
    public abstract class InterfaceEditabilityBuilderHlp
    {
        /// <summary>Нужно, чтобы можно было переопределить условия из указанных, но имея конфликт по приоритетам </summary>
        public const int BASE_PRIORITY = int.MaxValue - 100;
    }

    public abstract class InterfaceEditabilityBuilder<T> : BaseEntityEditabilityBuilder<T>, IInterfaceEditabilityBuilder<T>
        where T : class
    {
        /// <summary>
        /// Null until Init is called, so GetTypeForBuilder returns null before then.
        /// </summary>
        private Type _entityType;
        
        protected InterfaceEditabilityBuilder()
        {
            if (!typeof(T).IsInterface)
                throw new NotSupportedException($"{typeof(T).Name} must be interface");
        }


        /// <summary>
        /// Must be called before GetConditions. Each call re-runs Configure for the given concrete
        /// type, and the same IoC instance may be initialized for several types in turn.
        /// </summary>
        public void Init(Type initForType)
        {
            _entityType = initForType;
            Configure();
        }

        protected override Type GetTypeForBuilder() => _entityType;   
    }
}

namespace MiroLin.BL.Validation.CustomValidation.UserValidation
{
    /// <summary>
    /// Status and message pair for a user validation.
    /// </summary>
    public class UserValidationResult
    {
        public UserValidationStatus Status { get; set; }
        public string Message { get; set; }
    }
}

namespace MiroLin.BL.Validation.CustomValidation.UniqueValidation
{
    /// <summary>
    /// Fluent constraint set for one member that can add uniqueness checks and delegate-based
    /// checks. It chains back through the base AddWithConstraintsChain.
    /// </summary>
    public class IndexConstraints<TR, TPR> : BaseConstraints<IIndexConstraints<TR, TPR>>, IIndexConstraints<TR, TPR> 
        where TR : class
    {
        public IndexConstraints(IConstraintAggregator parent, System.Reflection.MemberInfo member)
            : base(parent, member)
        {
        }

        public IChainableConstraint<IIndexConstraints<TR, TPR>> Unique()
        {
            return AddUniqueWithConstraintsChain();
        }

        public IChainableConstraint<IIndexConstraints<TR, TPR>> UniqueComposite(string compositePropName)
        {
            return AddUniqueWithConstraintsChain(compositePropName);
        }

        /// <summary>
        /// The class-level attribute from the most recent Unique or UniqueComposite call.
        /// IgnoreBlank needs one of those calls first, since it dereferences this field.
        /// </summary>
        private ClassUniqueAttribute _unique;

        /// <summary> Blank values pass the last unique rule added (see NValidationExtensions.IgnoreBlankConstraints). </summary>
        internal void IgnoreBlank() => _unique.IgnoreBlank = true;

        /// <summary>
        /// Registers two constraints: a member-level UniqueAttribute that supplies the message, and
        /// a class-level ClassUniqueAttribute whose UniqueValidator performs the database check on
        /// the whole entity.
        /// </summary>
        IChainableConstraint<IIndexConstraints<TR, TPR>> AddUniqueWithConstraintsChain(string compositePropName = null)
        {
            Parent.Add(Member, new UniqueAttribute(Member));
            var classValidation = _unique = new ClassUniqueAttribute(Member, compositePropName);
            Parent.AddClassConstraint(classValidation);
            return AddWithConstraintsChain(classValidation);
        }

        public IChainableConstraint<IIndexConstraints<TR, TPR>> Satisfy(Func<TPR, NHibernate.Validator.Engine.IConstraintValidatorContext, bool> isValidDelegate)
        {
            var constraint = new DelegatedValidatorAttribute(new DelegatedConstraint<TPR>(isValidDelegate));
            return AddWithConstraintsChain(constraint);
        }

        public IChainableConstraint<IIndexConstraints<TR, TPR>> Satisfy(Func<TPR, bool> isValidDelegate)
        {
            var constraint = new DelegatedValidatorAttribute(new DelegatedSimpleConstraint<TPR>(isValidDelegate));
            return AddWithConstraintsChain(constraint);
        }
    }



    /// <summary>
    /// Member-level marker whose message is always computed from SR.Suchalreadyexists and the
    /// member name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class UniqueAttribute : EmbeddedRuleArgsAttribute, NHibernate.Validator.Engine.IRuleArgs
    {
        private readonly string _propertyName;

        public UniqueAttribute(System.Reflection.MemberInfo member)
        {
            if (member == null) throw new ArgumentNullException(nameof(member));
            _propertyName = member.Name;
        }

        public new string Message
        {
            get { return string.Format(Cult.Inv(), SR.Suchalreadyexists, _propertyName); }
            // Assignments are ignored, so the message cannot be overridden through configuration.
            set { }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    [NHibernate.Validator.Engine.ValidatorClass(typeof(UniqueValidator))]
    public sealed class ClassUniqueAttribute : Core.BaseAttribute
    {
        public ClassUniqueAttribute(System.Reflection.MemberInfo member, string compositePropName)
        {
            if (member == null) throw new ArgumentNullException(nameof(member));
            _containerType = member.DeclaringType;
            _propertyName = member.Name;
            CompositePropertyName = compositePropName;
        }
        
        public ClassUniqueAttribute(System.Reflection.MemberInfo member) : this(member, null) {}

        protected override string GetErrorMessage()
        {
            return string.Format(Cult.Inv(), SR.Suchalreadyexists, Property);
        }

        public string PropertyName
        {
            get { return Property; }
            private set { SetProperty(value); }
        }

        internal void SetProperty(string property)
        {
            _propertyName = property;
        }

        internal string CompositePropertyName { get; }

        internal bool IgnoreBlank { get; set; }
    }


    /// <summary>
    /// Placed on a base class of a joined-subclass hierarchy so that uniqueness of the named
    /// property, "Code" by default, is counted across that base class's table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SharedUniqueValidationAttribute : Attribute
    {
        public string PropertyName { get; }


        public SharedUniqueValidationAttribute() : this("Code")
        { }

        public SharedUniqueValidationAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }
    }


    /// <summary>
    /// Checks that no other stored entity has the same value, or the same value pair for a
    /// composite rule, as the validated entity.
    /// </summary>
    public class UniqueValidator : NHibernate.Validator.Engine.IInitializableValidator<ClassUniqueAttribute>
    {
        private ClassUniqueAttribute _attribute;

        public bool IsValid(object value, NHibernate.Validator.Engine.IConstraintValidatorContext constraintContext)
        {
            // Anything that does not implement IEntity, null included, passes without a query.
            if (!(value?.GetType().IsImplementInterface(typeof(IEntity)) ?? false))
            {
                return true;
            }
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            if (constraintContext == null)
                throw new ArgumentNullException(nameof(constraintContext));
            
            var type = (value as IEntity)?.GetTypeUnproxied() ?? value.GetType();
            // Climbs from the unproxied type through its base types to the first type whose
            // assembly name contains ".BL". That type is used both for reading properties and for
            // the HQL entity name.
            while (type != null && !type.Assembly.GetName().Name.Contains(".BL"))
            {
                type = type.BaseType;
            }
            var propertyName = _attribute.PropertyName;
            var mainProperty = new KeyValuePair<string, object>(
                propertyName,
                type
                    .GetPropertyOrRaise(_attribute.PropertyName)
                    .GetValue(value, null));
            // With IgnoreBlank set, null, empty and whitespace values pass without querying, so
            // many blank rows do not count as duplicates.
            if (_attribute.IgnoreBlank && string.IsNullOrWhiteSpace(mainProperty.Value?.ToString()))
                return true;

            KeyValuePair<string, object>? compositeProperty = null;
            if (!string.IsNullOrEmpty(_attribute.CompositePropertyName))
            {
                var propName = _attribute.CompositePropertyName;
                var prop = type.GetPropertyOrRaise(propName);
                var propVal = prop.GetValue(value, null);
                var propType = prop.PropertyType;
                var nonNullablePropertyType = Nullable.GetUnderlyingType(propType);
                // Enum and nullable-enum composite values are converted with ToStringEnumVal
                // before being used as the query parameter.
                if (propType.IsEnum || (nonNullablePropertyType?.IsEnum ?? false))
                    propVal = propVal.ToStringEnumVal(nonNullablePropertyType ?? propType);

                compositeProperty = new KeyValuePair<string, object>(propName, propVal);
            }

            // The entity's own Id is excluded from the count, so re-saving an unchanged entity
            // does not collide with itself.
            var idOfValue = type.GetPropertyOrRaise("Id").GetValue(value, null);
           
            var count = GetCount(type, idOfValue, mainProperty, compositeProperty);

            if (count == 0)
                return true;

            // Replaces the default error with the attribute's message, attached to the checked
            // property.
            constraintContext.DisableDefaultError();
            constraintContext.AddInvalid(_attribute.Message, _attribute.PropertyName);
            return false;
        }

        public void Initialize(ClassUniqueAttribute parameters)
        {
            _attribute = parameters;
        }
        
        /// <summary>
        /// Returns how many other rows match. A joined subclass that only inherits the property is
        /// walked up its base classes. The query type changes only at a base class marked
        /// SharedUniqueValidation for the same property name; otherwise the original type is
        /// queried. For example, Car : Vehicle with Vehicle marked [SharedUniqueValidation] counts
        /// codes across all vehicles.
        /// </summary>
        public static int GetCount(
            Type type,
            object excludeId,
            KeyValuePair<string, object> mainProperty,
            KeyValuePair<string, object>? compositeProperty = null)
        {
            var currentType = type;
            while (MappingConvention.IsJoinedSubClass(currentType) && !currentType.HasDeclaredOnlyProperty(mainProperty.Key))
            {
                currentType = MappingConvention.GetBaseClassTypeForJoinedSubclass(currentType);
                var attr = currentType.GetCustomAttribute<SharedUniqueValidationAttribute>();
                if (attr != null && attr.PropertyName == mainProperty.Key)
                {
                    type = currentType;
                    break;
                }
            }

            // If the composite property name equals the main property name, this dictionary's Add
            // throws.
            var dict = new Dictionary<string, object> { { mainProperty.Key, mainProperty.Value } };
            if (compositeProperty != null)
                dict.Add(compositeProperty.Value.Key, compositeProperty.Value.Value);
            var query = GetHqlQuery(type, dict.Keys, excludeId);
            // Parameter names match the ":name" placeholders written by GetHqlQueryText. The
            // excluded id always goes to the fixed placeholder "excludePropName".
            foreach (var pair in dict)
                query.SetParameter(pair.Key, pair.Value);
            if (excludeId != null)
                query.SetParameter("excludePropName", excludeId);
            return Convert.ToInt32(query.UniqueResult());
        }

        /// <summary>
        /// Queries are cached in the session helper under type name, property names and whether an
        /// id is excluded. A cached query is reused and only its parameters are set again by the
        /// caller.
        /// </summary>
        private static NHibernate.IQuery GetHqlQuery(Type type, IReadOnlyCollection<string> propNames, object excludeId)
        {
            var key = type.AssemblyQualifiedName + "-" + String.Join("-", propNames) + "-" +
                      (excludeId != null).ToStringInvariant();
            var sessionHelper = IocContainer.Get<ISessionHelper>();
            if (sessionHelper.GetDataFromCache(key) is NHibernate.IQuery query)
                return query;

            string excludePropName = null;
            if (excludeId != null)
            {
                // The identifier property name comes from the NHibernate persister rather than the
                // literal "Id" read in IsValid.
                excludePropName = sessionHelper.GetSessionImplementation().GetEntityPersister(type).IdentifierPropertyName;
            }

            var hql = GetHqlQueryText(type, propNames, excludePropName);
            query = sessionHelper.CreateQuery(hql);
            sessionHelper.AddDataToCache(key, query);
            return query;
        }

        /// <summary>
        /// For Code and Region with identifier Id, this produces "SELECT COUNT(*) FROM Ns.Order x
        /// WHERE x.Code=:Code AND x.Region=:Region AND x.Id!=:excludePropName". The list always
        /// holds at least the main property.
        /// </summary>
        private static string GetHqlQueryText(Type type, IEnumerable<string> propNames, string excludePropName)
        {
            var sb = PooledStringBuilder.Get(512);
            sb.Append("SELECT COUNT(*) FROM ").Append(type.FullName).Append(" x WHERE ");
            var propsNamesLength = 0;
            foreach (var propName in propNames)
            {
                sb.Append("x.").Append(propName).Append("=:").Append(propName);
                // Records the length before each " AND ", so that the trailing one can be cut when
                // there is no id condition.
                propsNamesLength = sb.Length;
                sb.Append(" AND ");
            }
            if (!String.IsNullOrEmpty(excludePropName))
                sb.Append("x.").Append(excludePropName).Append("!=:excludePropName");
            else
                sb = sb.Remove(propsNamesLength, 5);
            return sb.GetStringAndRelease();
        }
    }
}
