/*
 * Lets a ConditionalAttribute be applied at class level. The wrapped attribute supplies the
 * message, property, container type and chain, and the ValidatorClass link hands this attribute to
 * ConditionalValidator. Every member dereferences the wrapped attribute, so a non-null one must be
 * given first.
 */
using System;
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace MiroLin.BL.Validation.CustomValidation.ConditionalValidation;

[Serializable]
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
[ValidatorClass(typeof(ConditionalValidator))]
public sealed class ClassConditionalAttribute : BaseAttribute
{
    private ConditionalAttribute? _attribute = null!;
    
    public ClassConditionalAttribute(ConditionalAttribute? baseAttribute)
    {
        Initialize(baseAttribute);
    }

    public void Initialize(ConditionalAttribute? baseAttribute)
    {
        _attribute = baseAttribute;
    }

    protected override string? GetErrorMessage()
    {
        return _attribute!.Message;
    }

    protected override void SetMessageImpl(string? value)
    {
        base.SetMessageImpl(value);
        // Writes the text both to this attribute's own cache and to the wrapped attribute, so both
        // report the same message.
        _attribute!.Message = value;
    }

    protected override string? GetPropertyImpl()
    {
        return _attribute!.Property;
    }

    protected override Type? GetContainerTypeImpl()
    {
        return _attribute!.ContainerType;
    }

    public IConditionalChain? ConditionalChain
    {
        get
        {
            return _attribute!.ConditionalChain;
        }
    }
}
