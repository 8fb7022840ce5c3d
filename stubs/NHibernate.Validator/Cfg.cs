// Stand-in for NHibernate.Validator (Cfg, Mappings, Event, Util): configuration and mapping sources, written from the suite's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using NHibernate.Validator.Mappings;

namespace NHibernate.Validator.Mappings
{
	public interface IClassMapping
	{
		System.Type EntityType { get; }
		IEnumerable<Attribute> GetClassAttributes();
		IEnumerable<MemberInfo> GetMembers();
		IEnumerable<Attribute> GetMemberAttributes(MemberInfo member);
	}

	/// <summary>Constraints added in code (Loquacious definitions).</summary>
	public class OpenClassMapping : IClassMapping
	{
		private readonly List<Attribute> _classAttributes = new List<Attribute>();
		private readonly Dictionary<MemberInfo, List<Attribute>> _members = new Dictionary<MemberInfo, List<Attribute>>();
		public OpenClassMapping(System.Type entityType) { EntityType = entityType; }
		public System.Type EntityType { get; }
		public void AddClassConstraint(Attribute ruleArgs) => _classAttributes.Add(ruleArgs);
		public void AddMemberConstraint(MemberInfo member, Attribute ruleArgs)
		{
			if (!_members.TryGetValue(member, out var list))
				_members.Add(member, list = new List<Attribute>());
			list.Add(ruleArgs);
		}
		public IEnumerable<Attribute> GetClassAttributes() => _classAttributes;
		public IEnumerable<MemberInfo> GetMembers() => _members.Keys;
		public IEnumerable<Attribute> GetMemberAttributes(MemberInfo member) => _members.TryGetValue(member, out var list) ? list : Enumerable.Empty<Attribute>();
	}

	/// <summary>Constraints declared as attributes on the class and its properties/fields.</summary>
	public class AttributeClassMapping : IClassMapping
	{
		private const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		public AttributeClassMapping(System.Type entityType) { EntityType = entityType; }
		public System.Type EntityType { get; }
		internal static bool IsConstraint(Attribute a)
			=> a is IRuleArgs || a is IValidator || a is ValidAttribute || a.GetType().IsDefined(typeof(ValidatorClassAttribute), true);
		public IEnumerable<Attribute> GetClassAttributes() => EntityType.GetCustomAttributes(true).OfType<Attribute>().Where(IsConstraint);
		public IEnumerable<MemberInfo> GetMembers()
			=> EntityType.GetProperties(Flags).Cast<MemberInfo>().Concat(EntityType.GetFields(Flags)).Where(m => GetMemberAttributes(m).Any());
		public IEnumerable<Attribute> GetMemberAttributes(MemberInfo member) => member.GetCustomAttributes(true).OfType<Attribute>().Where(IsConstraint);
	}
}

namespace NHibernate.Validator.Cfg
{
	public interface IMappingSource { IClassMapping GetMapping(); }
	public interface ISharedEngineProvider { ValidatorEngine GetEngine(); }

	public static class Environment
	{
		public static ISharedEngineProvider SharedEngineProvider { get; set; }
	}

	public static class ValidatorInitializer
	{
		/// <summary>Generating from the mapping, a mapped component is validated as its owner is (a [Valid] rule on the
		/// component's property); then applies the DDL-capable constraints (IPropertyConstraint) of the mapped classes to the NHibernate mapping.</summary>
		public static void Initialize(NHibernate.Cfg.Configuration cfg, ValidatorEngine engine)
		{
			// Unlike NHibernate.Validator, this stub registers no pre-insert or pre-update
			// validation event listeners, so entities are not validated when NHibernate saves
			// them. The real library registers those listeners when the engine's
			// AutoRegisterListeners is set.
			if (cfg == null) throw new ArgumentNullException(nameof(cfg));
			if (engine != null && engine.AutoGenerateFromMapping)
				foreach (var pc in cfg.ClassMappings.Where(c => c.MappedClass != null))
				{
					var validator = engine.GetClassValidator(pc.MappedClass);
					var mapping = new OpenClassMapping(pc.MappedClass);
					foreach (var property in pc.PropertyClosureIterator.Where(p => p.Value is NHibernate.Mapping.Component && !validator.GetMemberConstraints(p.Name).OfType<ValidAttribute>().Any()))
					{
						var member = pc.MappedClass.GetMember(property.Name, MemberTypes.Property | MemberTypes.Field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault();
						if (member != null)
							mapping.AddMemberConstraint(member, new ValidAttribute());
					}
					if (mapping.GetMembers().Any())
						engine.AddMapping(mapping);
				}
			if (engine == null || !engine.ApplyToDDL) return;
			foreach (var pc in cfg.ClassMappings.Where(c => c.MappedClass != null))
			{
				var validator = engine.GetClassValidator(pc.MappedClass);
				foreach (var property in pc.PropertyClosureIterator)
					foreach (var constraint in validator.GetMemberConstraints(property.Name).OfType<IPropertyConstraint>())
						constraint.Apply(property);
			}
		}
	}
}

namespace NHibernate.Validator.Event
{
	/// <summary>One engine per process, shared by whoever asks.</summary>
	public class NHibernateSharedEngineProvider : Cfg.ISharedEngineProvider
	{
		private static readonly Lazy<ValidatorEngine> Engine = new Lazy<ValidatorEngine>(() => new ValidatorEngine());
		public ValidatorEngine GetEngine() => Engine.Value;
	}
}

namespace NHibernate.Validator.Util
{
	public static class TypeUtils
	{
		public static MemberInfo DecodeMemberAccessExpression(LambdaExpression expression)
		{
			var body = expression.Body;
			while (body is UnaryExpression u && (u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked))
				body = u.Operand;
			if (body is MemberExpression m)
				return m.Member;
			throw new ArgumentException("Expected a member access expression: " + expression, nameof(expression));
		}
		public static MemberInfo DecodeMemberAccessExpression<TEntity, TResult>(Expression<Func<TEntity, TResult>> expression)
			=> DecodeMemberAccessExpression((LambdaExpression)expression);
	}

	public static class EnumerableExtensions
	{
		public static bool Any(this IEnumerable source)
		{
			if (source == null) return false;
			var e = source.GetEnumerator();
			try { return e.MoveNext(); } finally { (e as IDisposable)?.Dispose(); }
		}
	}
}
