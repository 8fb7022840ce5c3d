/*
 * Serves as the base for rules on a single property of TEntity, keeping the property's lambda and
 * a lazily compiled delegate that reads it. ConditionalValidator compares the entity's type with
 * ContainerType to decide when to read the value through GetPropertyValue.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using NHibernate.Validator.Util;

namespace MiroLin.BL.Validation.CustomValidation.Core;

public abstract class PropertyRule<TEntity, TProperty> : BaseRule, IPropertyRule 
    where TEntity : class
{
    private Expression<Func<TEntity, TProperty>> _property = null!;
    private Func<TEntity, TProperty> _propCompiled = null!;
    public Expression<Func<TEntity, TProperty>> Property
    {
        get
        {
            return _property;
        }
        protected set
        {
            // Dropping the compiled delegate makes PropCompiled recompile from the new expression
            // on its next use.
            _property = value;
            _propCompiled = null;
        }
    }
    
    public Func<TEntity, TProperty> PropCompiled => _propCompiled ??= Property.Compile();

    public Type ContainerType { get; } = typeof(TEntity);

    private string _propertyName = null!;
    
    protected PropertyRule()
    {
    }

    protected PropertyRule(LambdaExpression property) => Property = (Expression<Func<TEntity, TProperty>>) property;

    protected PropertyRule(Expression<Func<TEntity, TProperty>> property) => Property = property;

    public override string? GetPropertyName()
    {
        return _propertyName ??= TypeUtils.DecodeMemberAccessExpression(Property).Name;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public object? GetPropertyValue(object entity)
    {
        // An entity of another type becomes null through the as cast before the delegate runs.
        return (PropCompiled).Invoke( entity as TEntity);
    }
}
