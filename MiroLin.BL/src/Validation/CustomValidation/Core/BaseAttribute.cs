/*
 * Serves as the base for the custom validation attributes and holds the bound container type,
 * property name and error message. Access to these goes through virtual Impl methods, so a
 * subclass such as ClassConditionalAttribute can forward them to another attribute. Binding
 * happens through the internal SetProperty overloads, and the static helpers read a property name
 * or value from a lambda.
 */
using System;
using System.Linq;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Util;
using MiroLin.BL.Localization;

namespace MiroLin.BL.Validation.CustomValidation.Core;

[Serializable]
public class BaseAttribute : EmbeddedRuleArgsAttribute
{
    protected bool _isConditionalRule;
    protected Type _containerType;

    protected internal Type? ContainerType => GetContainerTypeImpl();

    protected virtual Type? GetContainerTypeImpl()
    {
        return _containerType;
    }

    /// <summary>
    /// For repeatable attributes, each read returns a new GUID string, so several instances on one
    /// member are not treated as duplicates by code that groups attributes by TypeId.
    /// </summary>
    public override object TypeId
    {
        get
        {
            if (!AllowMultipleUsage)
            {
                return base.TypeId;
            }
            return Guid.NewGuid().ToString();
        }
    }
    
    protected bool? _allowMultiple;
    /// <summary>
    /// Read once by reflection from the AttributeUsage of the runtime type, inherited ones
    /// included, and then cached in _allowMultiple.
    /// </summary>
    public bool AllowMultipleUsage
    {
        get
        {
            bool? allowMultiple = _allowMultiple;
            if (!allowMultiple.HasValue)
            {
                return (_allowMultiple = GetType().GetCustomAttributes(true)
                    .OfType<AttributeUsageAttribute>()
                    .Any(a => a.AllowMultiple)).Value;
            }
            return allowMultiple.GetValueOrDefault();
        }
    }
    
    protected string? _message;
    /// <summary>
    /// Gets or sets the error message.
    /// </summary>
    public string Message
    {
        get
        {
            // Built lazily by GetErrorMessage and cached; a null result leaves the cache empty, so
            // it is retried on the next read.
            return _message ??= GetErrorMessage();
        }
        set
        {
            SetMessageImpl(value);
        }
    }

    protected virtual string? GetErrorMessage()
    {
        return string.Empty;
    }

    protected virtual void SetMessageImpl(string? value)
    {
        _message = value;
    }

    protected string? _propertyName;
    /// <summary>
    /// Gets the property name.
    /// </summary>
    public string? Property => GetPropertyImpl();
    
    protected virtual string? GetPropertyImpl()
    {
        return _propertyName;
    }

    internal void SetProperty(Type type, string property)
    {
        _containerType = type;
        _propertyName = property;
    }

    internal virtual void SetProperty<T, TProperty>(System.Linq.Expressions.Expression<Func<T, TProperty>> property) where T : class
    {
        SetProperty(typeof (T), GetPropertyFromExpr(property));
    }

    protected static string? GetPropertyLoc(Type type, string prop)
    {
        return LocalizationHelper.GetPropertyCaption(type, prop);
    }

    protected static string GetPropertyFromExpr<T, TProperty>(System.Linq.Expressions.Expression<Func<T, TProperty>> property)
    {
        return TypeUtils.DecodeMemberAccessExpression(property).Name;
    }

    /// <summary>
    /// Accepts x =&gt; x.Prop and the boxed form x =&gt; (object)x.Prop, which is wrapped in a
    /// Convert node; any other lambda, or a non-lambda, gives null.
    /// </summary>
    public static string? GetPropertyFromExpr(System.Linq.Expressions.Expression property)
    {
        if (property is not System.Linq.Expressions.LambdaExpression lambdaExpression)
        {
            return null;
        }

        if (lambdaExpression.Body.NodeType == System.Linq.Expressions.ExpressionType.MemberAccess)
        {
            return ((System.Linq.Expressions.MemberExpression) lambdaExpression.Body).Member.Name;
        }

        if (lambdaExpression.Body.NodeType == System.Linq.Expressions.ExpressionType.Convert &&
            lambdaExpression.Body.Type == typeof(object))
        {
            return ((System.Linq.Expressions.MemberExpression) ((System.Linq.Expressions.UnaryExpression) lambdaExpression.Body)
                .Operand).Member.Name;
        }
        return null;
    }

    public static object? GetPropertyValue<T>(T entity, System.Linq.Expressions.LambdaExpression propertyExpression) where T : class
    {
        if (propertyExpression == null)
            throw new ArgumentNullException("propertyExpression");
        // Compiles the expression on every call, unlike PropertyRule, which caches its delegate.
        return propertyExpression.Compile().DynamicInvoke(entity);
    }
}
