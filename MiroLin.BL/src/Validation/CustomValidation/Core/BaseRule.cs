using NHibernate.Validator.Engine;

namespace MiroLin.BL.Validation.CustomValidation.Core;

/// <summary>
/// Default IsValid accepts everything; derived rules narrow it.
/// </summary>
public abstract class BaseRule : IValidationRule, NHibernate.Validator.Engine.IValidator
{
    /// <summary>
    /// Gets the property name.
    /// </summary>
    public abstract string? GetPropertyName();

    public abstract BaseAttribute GetAttribute();

    /// <summary>
    /// Gets or sets a value indicating wether the validation of multiple validation rules over a property should be 
    /// done together with and or or relationship between the predicates of the rule.
    /// Default.. and relationship
    /// </summary>
    public ConditionalOperator ConditionalOperator { get; set; }
    /// <summary>
    /// When true, the validator passes the whole entity to the rule instead of the property value.
    /// </summary>
    public bool IsInstanceRule { get; set; }

    public virtual bool IsValid(object value, IConstraintValidatorContext constraintValidatorContext)
    {
        return true;
    }
}
