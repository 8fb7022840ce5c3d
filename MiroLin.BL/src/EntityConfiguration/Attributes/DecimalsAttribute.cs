/*
 * Property attribute holding a number of decimal places, optionally bound to a property expression
 * that is handed to EntityPropertyAttribute.
 */
using System;
using System.Linq.Expressions;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DecimalsAttribute : EntityPropertyAttribute
    {
        public byte Decimals { get; }

        public DecimalsAttribute(byte decimals, LambdaExpression getProperty = null) : base(getProperty)
        {
            Decimals = decimals;
        }
    }
}
