/*
 * Holds an IConditionalChain for a field or property; ClassConditionalAttribute wraps it and
 * ConditionalValidator evaluates the chain's rule groups.
 */
using System;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace MiroLin.BL.Validation.CustomValidation.ConditionalValidation;

[Serializable]
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
public sealed class ConditionalAttribute : BaseAttribute
{
    public ConditionalAttribute(IConditionalChain chain)
    {
        ConditionalChain = chain;
    }

    public IConditionalChain ConditionalChain
    {
        get;
        set;
    }
}
