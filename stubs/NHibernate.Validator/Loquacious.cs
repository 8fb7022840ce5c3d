// Stand-in for NHibernate.Validator (Cfg.Loquacious): fluent definitions (ValidationDef<T>) and fluent configuration, written from the suite's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using NHibernate.Validator.Cfg.Loquacious.Collection;
using NHibernate.Validator.Cfg.Loquacious.Impl;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using NHibernate.Validator.Mappings;

namespace NHibernate.Validator.Cfg.Loquacious
{
	public interface IConstraints { }

	public interface IChainableConstraint<TConstraints>
	{
		TConstraints And { get; }
		IChainableConstraint<TConstraints> WithMessage(string message);
		IChainableConstraint<TConstraints> WithTags(params object[] tags);
	}

	public interface IConstraintAggregator
	{
		void Add(MemberInfo member, Attribute ruleArgs);
		void AddClassConstraint(Attribute ruleArgs);
	}

	public interface IInstanceConstraints<T> where T : class
	{
		IChainableConstraint<IInstanceConstraints<T>> By(Func<T, IConstraintValidatorContext, bool> isValidDelegate);
	}

	public interface IStringConstraints : IConstraints
	{
		IChainableConstraint<IStringConstraints> NotNullable();
		IChainableConstraint<IStringConstraints> NotEmpty();
		IChainableConstraint<IStringConstraints> NotNullableAndNotEmpty();
		IChainableConstraint<IStringConstraints> MaxLength(int maxLength);
		IChainableConstraint<IStringConstraints> LengthBetween(int minLength, int maxLength);
		IChainableConstraint<IStringConstraints> MatchWith(string regex);
		IChainableConstraint<IStringConstraints> Satisfy(Func<string, bool> isValidDelegate);
	}

	public interface ICollectionConstraints<TElement> : IConstraints
	{
		IChainableConstraint<ICollectionConstraints<TElement>> NotNullable();
		IChainableConstraint<ICollectionConstraints<TElement>> NotEmpty();
		IChainableConstraint<ICollectionConstraints<TElement>> NotNullableAndNotEmpty();
		IChainableConstraint<ICollectionConstraints<TElement>> HasValidElements();
		IChainableConstraint<ICollectionConstraints<TElement>> SizeBetween(int min, int max);
		IChainableConstraint<ICollectionConstraints<TElement>> Satisfy(Func<IEnumerable<TElement>, bool> isValidDelegate);
	}

	/// <summary>Constraints of any other member (references, collections typed as such, numbers, dates, enums).</summary>
	public interface IPropertyConstraints<TProperty> : IConstraints
	{
		IChainableConstraint<IPropertyConstraints<TProperty>> NotNullable();
		IChainableConstraint<IPropertyConstraints<TProperty>> NotEmpty();
		IChainableConstraint<IPropertyConstraints<TProperty>> NotNullableAndNotEmpty();
		IChainableConstraint<IPropertyConstraints<TProperty>> IsValid();
		IChainableConstraint<IPropertyConstraints<TProperty>> HasValidElements();
		IChainableConstraint<IPropertyConstraints<TProperty>> SizeBetween(int min, int max);
		IChainableConstraint<IPropertyConstraints<TProperty>> GreaterThanOrEqualTo(decimal minValue);
		IChainableConstraint<IPropertyConstraints<TProperty>> LessThanOrEqualTo(decimal maxValue);
		IChainableConstraint<IPropertyConstraints<TProperty>> IncludedBetween(decimal minValue, decimal maxValue);
		IChainableConstraint<IPropertyConstraints<TProperty>> Whitih(double minValue, double maxValue);
		IChainableConstraint<IPropertyConstraints<TProperty>> Enum();
		IChainableConstraint<IPropertyConstraints<TProperty>> Satisfy(Func<TProperty, bool> isValidDelegate);
	}

	public class ValidationDef<T> : IConstraintAggregator, IMappingSource where T : class
	{
		private readonly OpenClassMapping _mapping = new OpenClassMapping(typeof(T));

		public ValidationDef() { ValidateInstance = new InstanceConstraints<T>(this); }

		public IInstanceConstraints<T> ValidateInstance { get; }

		public IStringConstraints Define(Expression<Func<T, string>> property)
			=> new StringConstraints(this, Util.TypeUtils.DecodeMemberAccessExpression(property));

		public ICollectionConstraints<TElement> Define<TElement>(Expression<Func<T, IEnumerable<TElement>>> property)
			=> new CollectionConstraints<TElement>(this, Util.TypeUtils.DecodeMemberAccessExpression(property));

		/// <summary>
		/// Every member that is neither a string nor an IEnumerable of elements gets this one
		/// generic set of constraints. The library instead has separate Define overloads for
		/// numbers, dates and other types, each returning its own constraint interface.
		/// </summary>
		public IPropertyConstraints<TProperty> Define<TProperty>(Expression<Func<T, TProperty>> property)
			=> new PropertyConstraints<TProperty>(this, Util.TypeUtils.DecodeMemberAccessExpression(property));

		public void Add(MemberInfo member, Attribute ruleArgs) => _mapping.AddMemberConstraint(member, ruleArgs);
		public void AddClassConstraint(Attribute ruleArgs) => _mapping.AddClassConstraint(ruleArgs);
		IClassMapping IMappingSource.GetMapping() => _mapping;
	}

	public interface IMappingsProvider { IEnumerable<IClassMapping> GetMappings(); }

	public interface INHibernateIntegrationConfiguration
	{
		INHibernateIntegrationConfiguration ApplyingGenerationFromMapping();
		INHibernateIntegrationConfiguration AvoidingListenersRegister();
		INHibernateIntegrationConfiguration RegisteringListeners();
		INHibernateIntegrationConfiguration ApplyingDDLConstraints();
		INHibernateIntegrationConfiguration AvoidingDDLConstraints();
	}

	public interface IFluentConfiguration
	{
		IFluentConfiguration SetDefaultValidatorMode(ValidatorMode mode);
		IFluentConfiguration SetMessageInterpolator<TInterpolator>() where TInterpolator : IMessageInterpolator;
		INHibernateIntegrationConfiguration IntegrateWithNHibernate { get; }
	}

	public class FluentConfiguration : IFluentConfiguration, IMappingsProvider, INHibernateIntegrationConfiguration
	{
		private readonly List<IClassMapping> _mappings = new List<IClassMapping>();
		public ValidatorMode DefaultMode { get; private set; } = ValidatorMode.UseAttribute;
		public System.Type InterpolatorType { get; private set; }
		public bool ApplyToDDL { get; private set; } = true;
		public bool GenerateFromMapping { get; private set; }
		public bool RegisterListeners { get; private set; } = true;

		public IFluentConfiguration SetDefaultValidatorMode(ValidatorMode mode) { DefaultMode = mode; return this; }
		public IFluentConfiguration SetMessageInterpolator<TInterpolator>() where TInterpolator : IMessageInterpolator { InterpolatorType = typeof(TInterpolator); return this; }
		public INHibernateIntegrationConfiguration IntegrateWithNHibernate => this;
		public INHibernateIntegrationConfiguration ApplyingGenerationFromMapping() { GenerateFromMapping = true; return this; }
		public INHibernateIntegrationConfiguration AvoidingListenersRegister() { RegisterListeners = false; return this; }
		public INHibernateIntegrationConfiguration RegisteringListeners() { RegisterListeners = true; return this; }
		public INHibernateIntegrationConfiguration ApplyingDDLConstraints() { ApplyToDDL = true; return this; }
		public INHibernateIntegrationConfiguration AvoidingDDLConstraints() { ApplyToDDL = false; return this; }
		/// <summary>The live list: callers may append mappings to it.</summary>
		IEnumerable<IClassMapping> IMappingsProvider.GetMappings() => _mappings;
	}
}

namespace NHibernate.Validator.Cfg.Loquacious.Impl
{
	internal static class RuleArgsMessage
	{
		/// <summary>Sets the most derived public Message of the rule (custom rules redeclare it).</summary>
		public static void Set(Attribute ruleArgs, string message)
		{
			for (var t = ruleArgs.GetType(); t != null; t = t.BaseType)
			{
				var p = t.GetProperty("Message", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(ruleArgs, message, null); return; }
			}
		}
	}

	public class ChainableConstraint<TConstraints> : IChainableConstraint<TConstraints>
	{
		private readonly Attribute _ruleArgs;
		public ChainableConstraint(TConstraints constraints, Attribute ruleArgs) { And = constraints; _ruleArgs = ruleArgs; }
		public TConstraints And { get; }
		public IChainableConstraint<TConstraints> WithMessage(string message) { RuleArgsMessage.Set(_ruleArgs, message); return this; }
		public IChainableConstraint<TConstraints> WithTags(params object[] tags)
		{
			if (_ruleArgs is EmbeddedRuleArgsAttribute r) r.TagCollection = tags?.ToList();
			return this;
		}
	}

	public class BaseConstraints : IConstraints
	{
		public BaseConstraints(IConstraintAggregator parent, MemberInfo member) { Parent = parent; Member = member; }
		protected IConstraintAggregator Parent { get; }
		protected MemberInfo Member { get; }
		public void AddRuleArg(Attribute ruleArgs) => Parent.Add(Member, ruleArgs);
	}

	public class BaseConstraints<TConstraints> : BaseConstraints
	{
		public BaseConstraints(IConstraintAggregator parent, MemberInfo member) : base(parent, member) { }
		protected IChainableConstraint<TConstraints> AddWithConstraintsChain(Attribute ruleArgs)
		{
			AddRuleArg(ruleArgs);
			return new ChainableConstraint<TConstraints>((TConstraints)(object)this, ruleArgs);
		}
	}

	public class DelegatedConstraint<T> : IValidator
	{
		private readonly Func<T, IConstraintValidatorContext, bool> _isValid;
		public DelegatedConstraint(Func<T, IConstraintValidatorContext, bool> isValid) { _isValid = isValid; }
		public bool IsValid(object value, IConstraintValidatorContext context) => _isValid(value == null ? default(T) : (T)value, context);
	}

	public class DelegatedSimpleConstraint<T> : IValidator
	{
		private readonly Func<T, bool> _isValid;
		public DelegatedSimpleConstraint(Func<T, bool> isValid) { _isValid = isValid; }
		public bool IsValid(object value, IConstraintValidatorContext context) => _isValid(value == null ? default(T) : (T)value);
	}

	public class InstanceConstraints<T> : IInstanceConstraints<T> where T : class
	{
		private readonly IConstraintAggregator _parent;
		public InstanceConstraints(IConstraintAggregator parent) { _parent = parent; }
		public IChainableConstraint<IInstanceConstraints<T>> By(Func<T, IConstraintValidatorContext, bool> isValidDelegate)
		{
			var rule = new DelegatedValidatorAttribute(new DelegatedConstraint<T>(isValidDelegate));
			_parent.AddClassConstraint(rule);
			return new ChainableConstraint<IInstanceConstraints<T>>(this, rule);
		}
	}

	public class StringConstraints : BaseConstraints<IStringConstraints>, IStringConstraints
	{
		public StringConstraints(IConstraintAggregator parent, MemberInfo member) : base(parent, member) { }
		public IChainableConstraint<IStringConstraints> NotNullable() => AddWithConstraintsChain(new NotNullAttribute());
		public IChainableConstraint<IStringConstraints> NotEmpty() => AddWithConstraintsChain(new NotEmptyAttribute());
		public IChainableConstraint<IStringConstraints> NotNullableAndNotEmpty() => AddWithConstraintsChain(new NotNullNotEmptyAttribute());
		public IChainableConstraint<IStringConstraints> MaxLength(int maxLength) => AddWithConstraintsChain(new LengthAttribute(maxLength));
		public IChainableConstraint<IStringConstraints> LengthBetween(int minLength, int maxLength) => AddWithConstraintsChain(new LengthAttribute(minLength, maxLength));
		public IChainableConstraint<IStringConstraints> MatchWith(string regex) => AddWithConstraintsChain(new PatternAttribute { Regex = regex });
		public IChainableConstraint<IStringConstraints> Satisfy(Func<string, bool> isValidDelegate)
			=> AddWithConstraintsChain(new DelegatedValidatorAttribute(new DelegatedSimpleConstraint<string>(isValidDelegate)));
	}

	public class PropertyConstraints<TProperty> : BaseConstraints<IPropertyConstraints<TProperty>>, IPropertyConstraints<TProperty>
	{
		public PropertyConstraints(IConstraintAggregator parent, MemberInfo member) : base(parent, member) { }
		public IChainableConstraint<IPropertyConstraints<TProperty>> NotNullable() => AddWithConstraintsChain(new NotNullAttribute());
		public IChainableConstraint<IPropertyConstraints<TProperty>> NotEmpty() => AddWithConstraintsChain(new NotEmptyAttribute());
		public IChainableConstraint<IPropertyConstraints<TProperty>> NotNullableAndNotEmpty() => AddWithConstraintsChain(new NotNullNotEmptyAttribute());
		public IChainableConstraint<IPropertyConstraints<TProperty>> IsValid() => AddWithConstraintsChain(new ValidAttribute());
		public IChainableConstraint<IPropertyConstraints<TProperty>> HasValidElements() => AddWithConstraintsChain(new ValidAttribute());
		public IChainableConstraint<IPropertyConstraints<TProperty>> SizeBetween(int min, int max) => AddWithConstraintsChain(new SizeAttribute(min, max));
		public IChainableConstraint<IPropertyConstraints<TProperty>> GreaterThanOrEqualTo(decimal minValue) => AddWithConstraintsChain(new DecimalMinAttribute((double)minValue));
		public IChainableConstraint<IPropertyConstraints<TProperty>> LessThanOrEqualTo(decimal maxValue) => AddWithConstraintsChain(new DecimalMaxAttribute((double)maxValue));
		public IChainableConstraint<IPropertyConstraints<TProperty>> IncludedBetween(decimal minValue, decimal maxValue)
		{
			AddRuleArg(new DecimalMinAttribute((double)minValue));
			return LessThanOrEqualTo(maxValue);
		}
		public IChainableConstraint<IPropertyConstraints<TProperty>> Whitih(double minValue, double maxValue) => AddWithConstraintsChain(new WithinAttribute(minValue, maxValue));
		public IChainableConstraint<IPropertyConstraints<TProperty>> Enum() => AddWithConstraintsChain(new EnumAttribute());
		public IChainableConstraint<IPropertyConstraints<TProperty>> Satisfy(Func<TProperty, bool> isValidDelegate)
			=> AddWithConstraintsChain(new DelegatedValidatorAttribute(new DelegatedSimpleConstraint<TProperty>(isValidDelegate)));
	}
}

namespace NHibernate.Validator.Cfg.Loquacious.Collection
{
	public class CollectionConstraints<TElement> : BaseConstraints<ICollectionConstraints<TElement>>, ICollectionConstraints<TElement>
	{
		public CollectionConstraints(IConstraintAggregator parent, MemberInfo member) : base(parent, member) { }
		public IChainableConstraint<ICollectionConstraints<TElement>> NotNullable() => AddWithConstraintsChain(new NotNullAttribute());
		public IChainableConstraint<ICollectionConstraints<TElement>> NotEmpty() => AddWithConstraintsChain(new NotEmptyAttribute());
		public IChainableConstraint<ICollectionConstraints<TElement>> NotNullableAndNotEmpty() => AddWithConstraintsChain(new NotNullNotEmptyAttribute());
		public IChainableConstraint<ICollectionConstraints<TElement>> HasValidElements() => AddWithConstraintsChain(new ValidAttribute());
		public IChainableConstraint<ICollectionConstraints<TElement>> SizeBetween(int min, int max) => AddWithConstraintsChain(new SizeAttribute(min, max));
		public IChainableConstraint<ICollectionConstraints<TElement>> Satisfy(Func<IEnumerable<TElement>, bool> isValidDelegate)
			=> AddWithConstraintsChain(new DelegatedValidatorAttribute(new DelegatedSimpleConstraint<IEnumerable<TElement>>(isValidDelegate)));
	}
}
