/*
 * Provides a repeatable comparison constraint that validates a property value at run time and can
 * also become a SQL check on the mapped column. It must first be bound through SetProperty, which
 * records the container type, property name and property type. IsValid then checks that type,
 * compares the value with ValueToCompare through RelationHelper.Compare and reports Message on
 * failure. Apply writes the same relation as a column check.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Linq.Expressions;
using NHibernate.Mapping;
using NHibernate.Validator.Engine;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tools;

namespace MiroLin.BL.Validation.CustomValidation.ComparisonValidation;

[Serializable]
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
public sealed class ComparisonAttribute : BaseAttribute, IPropertyConstraint, NHibernate.Validator.Engine.IValidator
{
    /// <summary>
    /// Static type of the bound property, set only by the generic SetProperty; while it is null,
    /// PropertyTypeCheck throws ArgumentNullException.
    /// </summary>
    internal Type PropertyType { get; private set; } = null!;

    public ComparisonAttribute(Relation relation, IComparable valueToCompare, bool isCreatedByConditionalRule = false)
    {
        Relation = relation;
        ValueToCompare = valueToCompare;
        _isConditionalRule = isCreatedByConditionalRule;
    }

    /// <summary>
    /// Gets the value to be compared to.
    /// </summary>
    public IComparable ValueToCompare { get; }

    /// <summary>
    /// Gets the relation between value and ValueToCompare.
    /// </summary>
    public Relation Relation { get; }
    
    protected override string? GetErrorMessage()
    {
        // Returns null while no property is bound; because Message caches only non-null results,
        // the text is built on a later read once binding has happened.
        if (_containerType == null || string.IsNullOrWhiteSpace(Property))
        {
            return null;
        }
        var relStr = LocalizationHelper.GetEnumElementCaption(Relation).ToLowerInvariant();
        var propertyLoc = GetPropertyLoc(_containerType, Property);
        var valCompStr = (ValueToCompare??string.Empty).ToString();
        return string.Format(Cult.Inv(), SR.Shouldbe, propertyLoc, valCompStr, relStr)!;
    }

    internal override void SetProperty<T, TProperty>(Expression<Func<T, TProperty>> property)
    {
        PropertyType = typeof (TProperty);
        base.SetProperty(property);
    }

    /// <summary>
    /// Any type implementing IComparable is accepted. Otherwise a reference type is allowed only
    /// when the value to compare is null, and a value type only when it is Nullable&lt;&gt;, which
    /// does not implement IComparable itself. For example, int? passes, while a non-comparable
    /// struct, or a non-comparable class with a non-null value, throws.
    /// </summary>
    public static void PropertyTypeCheck(Type type, object? value)
    {
        if (type == null)
        {
            throw new ArgumentNullException("type");
        }
        if (type.IsImplementInterface(typeof(IComparable)))
        {
            return;
        }
        // Nullable == valueToCompare null
        var valNullable = !type.IsClass || value != null;
        if (!type.IsValueType && valNullable)
        {
            throw new ArgumentException("Property type could not be reference type if value to compare is not null!");
        }
        if (type.IsValueType && RelationHelper.IsNotNulableProperty(type))
        {
            throw new ArgumentException("Property type should be Nullable<> type of comparable argument if it is not comparable!");
        }
    }

    public bool IsValid(object? value, IConstraintValidatorContext constraintValidatorContext) 
    {
        if (constraintValidatorContext == null)
            throw new ArgumentNullException("constraintValidatorContext");
        
        // Turns off the framework's default message so that only this attribute's Message is
        // reported, against the bound property name.
        constraintValidatorContext.DisableDefaultError();
    
        PropertyTypeCheck(PropertyType, ValueToCompare);
        if (RelationHelper.Compare(value, Relation, ValueToCompare))
            return true;
    
        constraintValidatorContext.AddInvalid(Message, Property);
        return false;
    }

    /// <summary>
    /// Adds a check constraint to the first mapped column. It does nothing when tags are set, when
    /// the attribute came from a conditional rule, or when the property type is not a value type
    /// (Nullable&lt;&gt; counts as one).
    /// </summary>
    public void Apply(NHibernate.Mapping.Property property)
    {
        if (property == null)
            throw new ArgumentNullException("property");
        if (this.TagCollection?.Count > 0)
            return;
        if (_isConditionalRule)
            return;
        if (!PropertyType.IsValueType && (!PropertyType.IsGenericType || PropertyType.GetGenericTypeDefinition() != typeof (Nullable<>) || !PropertyType.GetGenericArguments()[0].IsValueType))
            return;
        var comparisonCondition = string.Empty;
        var propertyColumn = (Column) property.ColumnIterator.First();
        // Each nullable variant maps to the same SQL operator as its plain relation; for instance,
        // GreaterOrEqualTo with 18 on a column Age gives Age>=18.
        switch (Relation)
        {
            case Relation.GreaterThan:
            case Relation.NullableGreaterThan:
            case Relation.GreaterThanNullable:
            case Relation.NullableGreaterThanNullable:
                comparisonCondition = ">";
                break;
            case Relation.GreaterOrEqualTo:
            case Relation.NullableGreaterOrEqualTo:
            case Relation.GreaterOrEqualToNullable:
            case Relation.NullableGreaterOrEqualToNullable:
                comparisonCondition = ">=";
                break;
            case Relation.EqualTo:
            case Relation.NullableEqualTo:
            case Relation.EqualToNullable:
            case Relation.NullableEqualToNullable:
                comparisonCondition = "=";
                break;
            case Relation.NotEqualTo:
            case Relation.NullableNotEqualTo:
            case Relation.NotEqualToNullable:
            case Relation.NullableNotEqualToNullable:
                comparisonCondition = "!=";
                break;
            case Relation.LessOrEqualTo:
            case Relation.NullableLessOrEqualTo:
            case Relation.LessOrEqualToNullable:
            case Relation.NullableLessOrEqualToNullable:
                comparisonCondition = "<=";
                break;
            case Relation.LessThan:
            case Relation.NullableLessThan:
            case Relation.LessThanNullable:
            case Relation.NullableLessThanNullable:
                comparisonCondition = "<";
                break;
            case Relation.In:
                // A ValueToCompare of "1,2" on Status gives Status in (1,2), written only when the
                // column has no check yet, whereas the other relations overwrite any existing one.
                if (propertyColumn.CheckConstraint.IsNullOrEmpty())
                {
                    propertyColumn.CheckConstraint = propertyColumn.Name + " in (" + Convert.ToString(ValueToCompare, CultureInfo.InvariantCulture) + ")";
                }
                return;
        }
        propertyColumn.CheckConstraint = propertyColumn.Name + comparisonCondition + Convert.ToString(ValueToCompare, CultureInfo.InvariantCulture);
    }
}
