// Stand-in for NHibernate.Validator (Constraints): the constraint attributes the suite uses, each checking its rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using NHibernate.Validator.Engine;

namespace NHibernate.Validator.Constraints
{
	/// <summary>Base of the rule attributes: message and tags.</summary>
	[Serializable]
	public abstract class EmbeddedRuleArgsAttribute : Attribute, IRuleArgs, ITagableRule
	{
		private ICollection<object> _tags;
		public string Message { get; set; }
		public object Tags
		{
			get => _tags;
			set => _tags = value == null ? null : value is object[] arr ? arr.ToList() : new List<object> { value };
		}
		public ICollection<object> TagCollection { get => _tags; set => _tags = value; }
	}

	/// <summary>Wraps a validator instance built in code (Loquacious Satisfy/By).</summary>
	public class DelegatedValidatorAttribute : EmbeddedRuleArgsAttribute
	{
		public DelegatedValidatorAttribute(IValidator validator) { Validator = validator; }
		public IValidator Validator { get; }
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class NotNullAttribute : EmbeddedRuleArgsAttribute, IValidator, IPropertyConstraint
	{
		/// <summary>
		/// The attribute checks values itself through its own IsValid. In the library, each such
		/// attribute instead names a separate validator class through ValidatorClass; the engine
		/// here still honours ValidatorClass, but only for rules that carry it.
		/// </summary>
		public NotNullAttribute() { Message = "{validator.notNull}"; }
		public virtual bool IsValid(object value, IConstraintValidatorContext c) => value != null;
		public void Apply(NHibernate.Mapping.Property property) { if (!property.IsComposite) /* a component's own columns stay nullable */ foreach (var col in property.ColumnIterator.OfType<NHibernate.Mapping.Column>()) col.IsNullable = false; }
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class NotEmptyAttribute : EmbeddedRuleArgsAttribute, IValidator
	{
		public NotEmptyAttribute() { Message = "{validator.notEmpty}"; }
		internal static bool HasContent(object value)
			=> value is string s ? s.Length > 0 : value is IEnumerable e ? Util.EnumerableExtensions.Any(e) : !(value is Guid g && g == Guid.Empty);
		public bool IsValid(object value, IConstraintValidatorContext c) => value == null || HasContent(value);
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class NotNullNotEmptyAttribute : NotNullAttribute
	{
		public NotNullNotEmptyAttribute() { Message = "{validator.notNullNotEmpty}"; }
		public override bool IsValid(object value, IConstraintValidatorContext c) => value != null && NotEmptyAttribute.HasContent(value);
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class LengthAttribute : EmbeddedRuleArgsAttribute, IValidator, IPropertyConstraint
	{
		public LengthAttribute() { Message = "{validator.length}"; Max = int.MaxValue; }
		public LengthAttribute(int max) : this() { Max = max; }
		public LengthAttribute(int min, int max) : this() { Min = min; Max = max; }
		public int Min { get; set; }
		public int Max { get; set; }
		public bool IsValid(object value, IConstraintValidatorContext c)
		{
			if (value == null) return true;
			var len = value.ToString().Length;
			return len >= Min && len <= Max;
		}
		public void Apply(NHibernate.Mapping.Property property)
		{
			if (Max == int.MaxValue) return;
			foreach (var col in property.ColumnIterator.OfType<NHibernate.Mapping.Column>()) col.Length = Max;
		}
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class SizeAttribute : EmbeddedRuleArgsAttribute, IValidator
	{
		public SizeAttribute() { Message = "{validator.size}"; Max = int.MaxValue; }
		public SizeAttribute(int min, int max) : this() { Min = min; Max = max; }
		public int Min { get; set; }
		public int Max { get; set; }
		public bool IsValid(object value, IConstraintValidatorContext c)
		{
			if (!(value is IEnumerable e)) return true;
			var count = e is ICollection col ? col.Count : e.Cast<object>().Count();
			return count >= Min && count <= Max;
		}
	}

	internal static class Num
	{
		public static bool TryGet(object value, out decimal d)
		{
			d = 0;
			if (value == null || value is bool) return false;
			try { d = Convert.ToDecimal(value, CultureInfo.InvariantCulture); return true; }
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return false; }
		}
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class MinAttribute : EmbeddedRuleArgsAttribute, IValidator
	{
		public MinAttribute() { Message = "{validator.min}"; }
		public MinAttribute(long value) : this() { Value = value; }
		public long Value { get; set; }
		public bool IsValid(object value, IConstraintValidatorContext c) => !Num.TryGet(value, out var d) || d >= Value;
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class MaxAttribute : EmbeddedRuleArgsAttribute, IValidator
	{
		public MaxAttribute() { Message = "{validator.max}"; }
		public MaxAttribute(long value) : this() { Value = value; }
		public long Value { get; set; }
		public bool IsValid(object value, IConstraintValidatorContext c) => !Num.TryGet(value, out var d) || d <= Value;
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class RangeAttribute : EmbeddedRuleArgsAttribute, IValidator
	{
		public RangeAttribute() { Message = "{validator.range}"; Min = long.MinValue; Max = long.MaxValue; }
		public RangeAttribute(long min, long max) : this() { Min = min; Max = max; }
		public long Min { get; set; }
		public long Max { get; set; }
		public bool IsValid(object value, IConstraintValidatorContext c) => !Num.TryGet(value, out var d) || (d >= Min && d <= Max);
	}

	/// <summary>The value must be a defined value of its enum; a [Flags] value may combine defined bits only.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class EnumAttribute : EmbeddedRuleArgsAttribute, IValidator
	{
		public EnumAttribute() { Message = "{validator.enum}"; }
		public bool IsValid(object value, IConstraintValidatorContext c)
		{
			if (!(value is Enum)) return true;
			var type = value.GetType();
			if (!type.IsDefined(typeof(FlagsAttribute), false)) return Enum.IsDefined(type, value);
			var all = Enum.GetValues(type).Cast<object>().Aggregate(0L, (a, v) => a | Convert.ToInt64(v, CultureInfo.InvariantCulture));
			return (Convert.ToInt64(value, CultureInfo.InvariantCulture) & ~all) == 0;
		}
	}

	/// <summary>The value must lie strictly between Min and Max (both limits excluded).</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class WithinAttribute : EmbeddedRuleArgsAttribute, IValidator
	{
		public WithinAttribute(double min, double max) { Min = min; Max = max; Message = "{validator.within}"; }
		public double Min { get; }
		public double Max { get; }
		public bool IsValid(object value, IConstraintValidatorContext c) => !Num.TryGet(value, out var d) || ((double)d > Min && (double)d < Max);
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class DecimalMinAttribute : EmbeddedRuleArgsAttribute, IValidator
	{
		public DecimalMinAttribute(double value) { Value = value; Message = "{validator.min}"; }
		public double Value { get; }
		public bool IsValid(object value, IConstraintValidatorContext c) => !Num.TryGet(value, out var d) || (double)d >= Value;
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class DecimalMaxAttribute : EmbeddedRuleArgsAttribute, IValidator
	{
		public DecimalMaxAttribute(double value) { Value = value; Message = "{validator.max}"; }
		public double Value { get; }
		public bool IsValid(object value, IConstraintValidatorContext c) => !Num.TryGet(value, out var d) || (double)d <= Value;
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class DigitsAttribute : EmbeddedRuleArgsAttribute, IValidator
	{
		public DigitsAttribute() { Message = "{validator.digits}"; }
		public DigitsAttribute(int integerDigits, int fractionalDigits) : this() { IntegerDigits = integerDigits; FractionalDigits = fractionalDigits; }
		public int IntegerDigits { get; set; }
		public int FractionalDigits { get; set; }
		public bool IsValid(object value, IConstraintValidatorContext c)
		{
			if (!Num.TryGet(value, out var d)) return true;
			var parts = Math.Abs(d).ToString(CultureInfo.InvariantCulture).Split('.');
			return parts[0].TrimStart('0').Length <= IntegerDigits && (parts.Length < 2 ? 0 : parts[1].TrimEnd('0').Length) <= FractionalDigits;
		}
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
	public class PatternAttribute : EmbeddedRuleArgsAttribute, IValidator
	{
		public PatternAttribute() { Message = "{validator.pattern}"; }
		public string Regex { get; set; }
		public RegexOptions Flags { get; set; }
		public bool IsValid(object value, IConstraintValidatorContext c)
			=> value == null || System.Text.RegularExpressions.Regex.IsMatch(value.ToString(), Regex, Flags);
	}

	/// <summary>Cascades validation to the referenced object or to each element of a collection.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class ValidAttribute : Attribute { }
}
