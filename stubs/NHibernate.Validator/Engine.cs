// Stand-in for NHibernate.Validator (Engine): the validation engine, written from the suite's callers.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Mappings;

namespace NHibernate.Validator.Engine
{
	public interface IValidator { bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext); }
	public interface IInitializableValidator<in A> : IValidator where A : Attribute { void Initialize(A parameters); }
	public interface IRuleArgs { string Message { get; set; } }
	public interface ITagableRule { ICollection<object> TagCollection { get; } }
	public interface IPropertyConstraint { void Apply(NHibernate.Mapping.Property property); }

	[AttributeUsage(AttributeTargets.Class)]
	public class ValidatorClassAttribute : Attribute
	{
		public ValidatorClassAttribute(System.Type value) { Value = value; }
		public System.Type Value { get; }
	}

	public enum ValidatorMode { UseAttribute, UseExternal, OverrideAttributeWithExternal, OverrideExternalWithAttribute }

	public class InvalidMessage
	{
		public InvalidMessage(string message, string propertyName) { Message = message; PropertyName = propertyName; }
		public string Message { get; }
		public string PropertyName { get; }
	}

	public interface IConstraintValidatorContext
	{
		string DefaultErrorMessage { get; }
		void DisableDefaultError();
		void AddInvalid(string message);
		void AddInvalid(string message, string property);
		void AddInvalid<TEntity, TProperty>(string message, Expression<Func<TEntity, TProperty>> property);
	}

	public class ConstraintValidatorContext : IConstraintValidatorContext
	{
		private readonly List<InvalidMessage> _messages = new List<InvalidMessage>();
		private readonly string _propertyName;
		public ConstraintValidatorContext(string propertyName, string defaultErrorMessage)
		{
			_propertyName = propertyName;
			DefaultErrorMessage = defaultErrorMessage;
		}
		public string DefaultErrorMessage { get; }
		public bool IsDefaultErrorDisabled { get; private set; }
		public void DisableDefaultError() => IsDefaultErrorDisabled = true;
		public void AddInvalid(string message) => AddInvalid(message, _propertyName);
		public void AddInvalid(string message, string property) => _messages.Add(new InvalidMessage(message, property));
		public void AddInvalid<TEntity, TProperty>(string message, Expression<Func<TEntity, TProperty>> property)
			=> AddInvalid(message, Util.TypeUtils.DecodeMemberAccessExpression(property).Name);
		public IEnumerable<InvalidMessage> InvalidMessages
			=> IsDefaultErrorDisabled || (DefaultErrorMessage == null && _messages.Count > 0) ? _messages
				: new[] { new InvalidMessage(DefaultErrorMessage, _propertyName) }.Concat(_messages);
	}

	[Serializable]
	public class InvalidValue
	{
		public InvalidValue(string message, System.Type entityType, string propertyName, object value, object entity, ICollection<object> matchTags)
		{
			Message = message; EntityType = entityType; PropertyName = propertyName; PropertyPath = propertyName;
			Value = value; Entity = entity; RootEntity = entity; MatchTags = matchTags;
		}
		public string Message { get; }
		public System.Type EntityType { get; }
		public string PropertyName { get; }
		public string PropertyPath { get; private set; }
		public object Value { get; }
		public object Entity { get; }
		public object RootEntity { get; private set; }
		public ICollection<object> MatchTags { get; }
		internal InvalidValue AddParentEntity(object parent, string propertyName)
		{
			RootEntity = parent;
			PropertyPath = string.IsNullOrEmpty(PropertyPath) ? propertyName : propertyName + "." + PropertyPath;
			return this;
		}
		public override string ToString() => string.IsNullOrEmpty(PropertyName) ? Message : PropertyName + " " + Message;
	}

	public class InvalidStateException : Exception
	{
		public InvalidStateException(InvalidValue[] invalidValues) : base("Entity is not valid: " + string.Join("; ", invalidValues.Select(v => v.ToString())))
			=> InvalidValues = invalidValues;
		public InvalidValue[] InvalidValues { get; }
		public InvalidValue[] GetInvalidValues() => InvalidValues;
	}

	public class InterpolationInfo
	{
		public InterpolationInfo(System.Type entity, object entityInstance, string propertyName, IValidator validator, IMessageInterpolator defaultInterpolator, string message)
		{
			Entity = entity; EntityInstance = entityInstance; PropertyName = propertyName; Validator = validator;
			DefaultInterpolator = defaultInterpolator; Message = message;
		}
		public System.Type Entity { get; }
		public object EntityInstance { get; }
		public string PropertyName { get; }
		public IValidator Validator { get; }
		public IMessageInterpolator DefaultInterpolator { get; }
		public string Message { get; set; }
		internal Attribute RuleArgs { get; set; }
	}

	public interface IMessageInterpolator { string Interpolate(InterpolationInfo info); }

	/// <summary>Resolves "{validator.x}" keys to English texts and "{Name}" to the rule's property values.</summary>
	public class DefaultMessageInterpolator : IMessageInterpolator
	{
		/// <summary>
		/// This fixed table of English texts stands in for the library's message resources, which
		/// it looks up by the current culture.
		/// </summary>
		private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			["notNull"] = "may not be null", ["notEmpty"] = "may not be empty", ["notNullNotEmpty"] = "may not be null or empty",
			["length"] = "length must be between {Min} and {Max}", ["min"] = "must be greater than or equal to {Value}",
			["max"] = "must be less than or equal to {Value}", ["range"] = "must be between {Min} and {Max}", ["enum"] = "is not a defined value", ["within"] = "must be between {Min} and {Max} (limits excluded)",
			["pattern"] = "must match \"{Regex}\"", ["size"] = "size must be between {Min} and {Max}", ["valid"] = "is not valid",
			["digits"] = "numeric value out of bounds (<{IntegerDigits} digits>.<{FractionalDigits} digits> expected)",
		};
		public string Interpolate(InterpolationInfo info)
		{
			var message = info.Message ?? string.Empty;
			var key = Regex.Match(message, @"^\{validator\.(\w+)\}$");
			if (key.Success && Texts.TryGetValue(key.Groups[1].Value, out var text))
				message = text;
			if (info.RuleArgs == null)
				return message;
			return Regex.Replace(message, @"\{(\w+)\}", m =>
				info.RuleArgs.GetType().GetProperty(m.Groups[1].Value)?.GetValue(info.RuleArgs)?.ToString() ?? m.Value);
		}
	}

	public interface IClassValidator
	{
		bool HasValidationRules { get; }
		InvalidValue[] GetInvalidValues(object entity, params object[] activeTags);
		InvalidValue[] GetInvalidValues(object entity, string propertyName, params object[] activeTags);
		IEnumerable<Attribute> GetMemberConstraints(string propertyName);
	}

	public interface IClassValidatorImplementor : IClassValidator
	{
		IDictionary<System.Type, IClassValidator> ChildClassValidators { get; }
	}

	/// <summary>One rule: a constraint (attribute) on a member, or on the whole entity when Member is null.</summary>
	internal sealed class Rule
	{
		public Rule(MemberInfo member, Attribute args) { Member = member; Args = args; Validator = CreateValidator(args); }
		public MemberInfo Member { get; }
		public Attribute Args { get; }
		public IValidator Validator { get; }
		/// <summary>The rule's tags: none is an empty collection (an invalid value's MatchTags is never null).</summary>
		public ICollection<object> Tags => (Args as ITagableRule)?.TagCollection ?? NoTags;
		private static readonly ICollection<object> NoTags = new object[0];

		private static IValidator CreateValidator(Attribute args)
		{
			var vc = args.GetType().GetCustomAttributes(typeof(ValidatorClassAttribute), true).Cast<ValidatorClassAttribute>().FirstOrDefault();
			if (vc == null)
				return (args as DelegatedValidatorAttribute)?.Validator ?? args as IValidator;
			var validator = (IValidator)Activator.CreateInstance(vc.Value);
			var init = vc.Value.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IInitializableValidator<>)
				&& i.GetGenericArguments()[0].IsInstanceOfType(args));
			init?.GetMethod("Initialize").Invoke(validator, new object[] { args });
			return validator;
		}

		/// <summary>No active tags runs every rule; otherwise a rule carrying one of them, or an untagged rule when null is among them.</summary>
		public bool Matches(object[] activeTags)
			=> activeTags == null || activeTags.Length == 0 || (Tags.Count == 0 ? activeTags.Contains(null) : Tags.Any(t => activeTags.Any(a => Equals(a, t))));

		public object GetValue(object entity)
			=> Member is PropertyInfo p ? p.GetValue(entity, null) : ((FieldInfo)Member).GetValue(entity);
	}

	public class ClassValidator : IClassValidatorImplementor
	{
		private readonly ValidatorEngine _engine;
		private readonly System.Type _type;
		private readonly List<Rule> _rules;

		internal ClassValidator(ValidatorEngine engine, System.Type type, IEnumerable<IClassMapping> mappings)
		{
			_engine = engine;
			_type = type;
			_rules = new List<Rule>();
			var maps = mappings.Where(m => m.EntityType.IsAssignableFrom(type)).ToList();
			// External mappings and attribute mappings are simply combined here, so every
			// ValidatorMode except UseExternal behaves like UseAttribute. In NHibernate.Validator,
			// the two Override modes let one source replace the other's constraints instead of
			// adding to them.
			if (engine.Mode != ValidatorMode.UseExternal)
				maps.Add(new AttributeClassMapping(type));
			foreach (var map in maps)
			{
				_rules.AddRange(map.GetClassAttributes().Select(a => new Rule(null, a)));
				foreach (var member in map.GetMembers())
				{
					var own = type.GetMember(member.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault() ?? member;
					_rules.AddRange(map.GetMemberAttributes(member).Select(a => new Rule(own, a)));
				}
			}
		}

		public bool HasValidationRules => _rules.Count > 0;

		public IDictionary<System.Type, IClassValidator> ChildClassValidators
			=> _rules.Where(r => r.Args is ValidAttribute).Select(r => ElementType(r.Member)).Where(t => t != null).Distinct()
				.ToDictionary(t => t, t => (IClassValidator)_engine.GetClassValidator(t));

		private static System.Type ElementType(MemberInfo member)
		{
			var type = member is PropertyInfo p ? p.PropertyType : (member as FieldInfo)?.FieldType;
			if (type == null || type == typeof(string)) return type;
			return type.IsArray ? type.GetElementType()
				: (type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type) ? type.GetGenericArguments().Last() : type);
		}

		public IEnumerable<Attribute> GetMemberConstraints(string propertyName)
			=> _rules.Where(r => r.Member?.Name == propertyName).Select(r => r.Args);

		public InvalidValue[] GetInvalidValues(object entity, params object[] activeTags)
			=> Validate(entity, null, activeTags, new HashSet<object>(ReferenceComparer.Instance)).ToArray();

		public InvalidValue[] GetInvalidValues(object entity, string propertyName, params object[] activeTags)
			=> Validate(entity, propertyName, activeTags, new HashSet<object>(ReferenceComparer.Instance)).ToArray();

		internal List<InvalidValue> Validate(object entity, string propertyName, object[] activeTags, HashSet<object> visited)
		{
			var result = new List<InvalidValue>();
			if (entity == null || !visited.Add(entity))
				return result;
			foreach (var rule in _rules)
			{
				// A child (Valid) is walked whatever the tags, as the library's child getters: its own rules are matched against them.
				if ((!rule.Matches(activeTags) && !(rule.Args is ValidAttribute)) || (propertyName != null && rule.Member?.Name != propertyName))
					continue;
				var value = rule.Member == null ? entity : rule.GetValue(entity);
				if (rule.Args is ValidAttribute)
				{
					result.AddRange(ValidateChildren(entity, rule.Member.Name, value, activeTags, visited));
					continue;
				}
				if (rule.Validator == null)
					continue;
				var defaultMessage = _engine.Interpolate(rule, entity, rule.Member?.Name, (rule.Args as IRuleArgs)?.Message);
				var ctx = new ConstraintValidatorContext(rule.Member?.Name, defaultMessage);
				if (rule.Validator.IsValid(value, ctx))
					continue;
				foreach (var m in ctx.InvalidMessages)
				{
					var msg = m.Message == null ? _engine.Interpolate(rule, entity, m.PropertyName, "{validator.valid}")
						: ReferenceEquals(m.Message, defaultMessage) ? m.Message : _engine.Interpolate(rule, entity, m.PropertyName, m.Message);
					var propValue = m.PropertyName == rule.Member?.Name ? value : null;
					result.Add(new InvalidValue(msg, _type, m.PropertyName, propValue, entity, rule.Tags));
				}
			}
			return result;
		}

		private IEnumerable<InvalidValue> ValidateChildren(object entity, string memberName, object value, object[] tags, HashSet<object> visited)
		{
			if (value == null || value is string)
				yield break;
			if (value is IEnumerable items && !(value is IDictionary))
			{
				var i = 0;
				foreach (var item in items)
				{
					if (item != null)
						foreach (var iv in _engine.ValidateInternal(item, tags, visited))
							yield return iv.AddParentEntity(entity, memberName + "[" + i + "]");
					i++;
				}
				yield break;
			}
			foreach (var iv in _engine.ValidateInternal(value, tags, visited))
				yield return iv.AddParentEntity(entity, memberName);
		}

		private sealed class ReferenceComparer : IEqualityComparer<object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public new bool Equals(object x, object y) => ReferenceEquals(x, y);
			public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
		}
	}

	public class ValidatorEngine
	{
		private readonly ConcurrentDictionary<System.Type, ClassValidator> _validators = new ConcurrentDictionary<System.Type, ClassValidator>();
		private List<IClassMapping> _mappings = new List<IClassMapping>();
		private readonly IMessageInterpolator _defaultInterpolator = new DefaultMessageInterpolator();

		public ValidatorMode Mode { get; private set; } = ValidatorMode.UseAttribute;
		public IMessageInterpolator Interpolator { get; private set; }
		public bool ApplyToDDL { get; private set; } = true;
		public bool AutoGenerateFromMapping { get; private set; }

		public void Configure(FluentConfiguration configuration)
		{
			if (configuration == null) throw new ArgumentNullException(nameof(configuration));
			Mode = configuration.DefaultMode;
			Interpolator = configuration.InterpolatorType == null ? null : (IMessageInterpolator)Activator.CreateInstance(configuration.InterpolatorType);
			ApplyToDDL = configuration.ApplyToDDL;
			AutoGenerateFromMapping = configuration.GenerateFromMapping;
			_mappings = ((IMappingsProvider)configuration).GetMappings().ToList();
			_validators.Clear();
		}

		public IClassValidator GetClassValidator(System.Type entityType)
			=> entityType == null ? null : _validators.GetOrAdd(Unproxy(entityType), t => new ClassValidator(this, t, _mappings));

		public InvalidValue[] Validate(object entity, params object[] activeTags)
			=> ValidateInternal(entity, activeTags, null).ToArray();

		public bool IsValid(object entity, params object[] activeTags) => Validate(entity, activeTags).Length == 0;

		public void AssertValid(object entity)
		{
			var invalid = Validate(entity);
			if (invalid.Length > 0) throw new InvalidStateException(invalid);
		}

		public InvalidValue[] ValidatePropertyValue(object entity, string propertyName, params object[] activeTags)
			=> entity == null ? new InvalidValue[0] : GetClassValidator(entity.GetType()).GetInvalidValues(entity, propertyName, activeTags);

		internal List<InvalidValue> ValidateInternal(object entity, object[] tags, HashSet<object> visited)
			=> entity == null ? new List<InvalidValue>()
				: visited == null ? ((ClassValidator)GetClassValidator(entity.GetType())).GetInvalidValues(entity, tags).ToList()
				: ((ClassValidator)GetClassValidator(entity.GetType())).Validate(entity, null, tags, visited);

		internal IEnumerable<IClassMapping> Mappings => _mappings;

		internal void AddMapping(IClassMapping mapping)
		{
			_mappings.Add(mapping);
			_validators.Clear();
		}

		internal string Interpolate(Rule rule, object entity, string propertyName, string message)
		{
			if (message == null) return null;
			var info = new InterpolationInfo(entity.GetType(), entity, propertyName, rule.Validator, _defaultInterpolator, message) { RuleArgs = rule.Args };
			return (Interpolator ?? _defaultInterpolator).Interpolate(info);
		}

		private static System.Type Unproxy(System.Type type)
			=> typeof(NHibernate.Proxy.INHibernateProxy).IsAssignableFrom(type) || type.Assembly.IsDynamic ? type.BaseType : type;
	}
}
