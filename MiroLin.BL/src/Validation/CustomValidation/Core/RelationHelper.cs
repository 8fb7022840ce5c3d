using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MiroLin.BL.Validation.CustomValidation.Core;

public static class RelationHelper
{
    /// <summary>
    /// Strings compare ordinally against ToString() of value; other values must implement
    /// IComparable, or the cast throws. When exactly one side is null, num stays null and every
    /// plain relation is false, since lifted comparisons with null are false.
    /// </summary>
    public static bool Compare(object? value, Relation relation, object? valueToCompare)
    {
        int? num = null;
        if (value == null && valueToCompare == null)
        {
            num = 0;
        }
        else if (value != null && valueToCompare != null)
        {
            if (valueToCompare is string str)
            {
                num = string.CompareOrdinal(value.ToString(), str);
            }
            else
            {
                num = ((IComparable) value).CompareTo(valueToCompare);
            }
        }

        switch (relation)
        {
            case Relation.GreaterThan:
                return num > 0;
            case Relation.NullableGreaterThan:
                // Prefix "Nullable" means a null value passes; suffix "Nullable" means a null
                // comparison value passes.
                return value == null || num > 0;
            // можем не передавать сравниваемое значение, тогда условие выполнится .. и.. наверное пока value имеет значение.. даже если valueToCompare null
            case Relation.GreaterThanNullable:
                return valueToCompare == null || num > 0;
            case Relation.GreaterOrEqualTo:
                return num >= 0;
            case Relation.NullableGreaterOrEqualTo:
                return value == null || num >= 0;
            // можем не передавать сравниваемое значение, тогда условие выполнится .. и.. наверное пока value имеет значение.. даже если valueToCompare null
            case Relation.GreaterOrEqualToNullable:
                return valueToCompare == null || num >= 0;
            case Relation.EqualTo:
                return num == 0;
            case Relation.NullableEqualTo:
                return value == null || num == 0;
            // можем не передавать сравниваемое значение, тогда условие выполнится .. и.. наверное пока value имеет значение.. даже если valueToCompare null
            case Relation.EqualToNullable:
                return valueToCompare == null || num == 0;
            case Relation.NotEqualTo:
                return num != 0;
            case Relation.NullableNotEqualTo:
                // The HasValue check keeps the rule false when only one side is null, which num !=
                // 0 alone would not do because null != 0 is true.
                return value == null || num.HasValue && num != 0;
            // можем не передавать сравниваемое значение, тогда условие выполнится .. и.. наверное пока value имеет значение.. даже если valueToCompare null
            case Relation.NotEqualToNullable:
                return valueToCompare == null || num.HasValue && num != 0;
            case Relation.LessOrEqualTo:
                return num <= 0;
            case Relation.NullableLessOrEqualTo:
                return value == null || num <= 0;
            // можем не передавать сравниваемое значение, тогда условие выполнится .. и.. наверное пока value имеет значение.. даже если valueToCompare null
            case Relation.LessOrEqualToNullable:
                return valueToCompare == null || num <= 0;
            case Relation.LessThan:
                return num < 0;
            case Relation.NullableLessThan:
                return value == null || num < 0;
            // можем не передавать сравниваемое значение, тогда условие выполнится .. и.. наверное пока value имеет значение.. даже если valueToCompare null
            case Relation.LessThanNullable:
                return valueToCompare == null || num < 0;
            case Relation.NullableGreaterThanNullable:
                return value == null || valueToCompare == null || num > 0;
            case Relation.NullableGreaterOrEqualToNullable:
                return value == null || valueToCompare == null || num >= 0;
            case Relation.NullableEqualToNullable:
                return value == null || valueToCompare == null || num == 0;
            case Relation.NullableNotEqualToNullable:
                return value == null || valueToCompare == null || num != 0;
            case Relation.NullableLessOrEqualToNullable:
                return value == null || valueToCompare == null || num <= 0;
            case Relation.NullableLessThanNullable:
                return value == null || valueToCompare == null || num < 0;
            case Relation.In:
                if (value == null)
                    return false;
                if (valueToCompare == null)
                    return false;
                // Matches the text of value against a list split on commas or semicolons with no
                // trimming: with "1, 2" the second item is " 2", so value 2 does not match it.
                return valueToCompare.ToString()!.Split(',', ';').Contains(value.ToString());
            default:
                return false;
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsNotNulableProperty(Type type)
    {
        if (type == null)
        {
            throw new ArgumentNullException("type");
        }
        // True for any type that is not Nullable<>, reference types included.
        return !type.IsGenericType || type.GetGenericTypeDefinition() != typeof(Nullable<>);
    }
}
