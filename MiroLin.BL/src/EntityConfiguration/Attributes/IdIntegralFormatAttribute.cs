/*
 * Property attribute holding a format string, stored as given, plus an optional property
 * expression passed on to EntityPropertyAttribute.
 */
using System;
using System.Linq.Expressions;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IdIntegralFormatAttribute : EntityPropertyAttribute
    {
        public string Format { get; }

        public IdIntegralFormatAttribute(string format, LambdaExpression getProperty = null) : base(getProperty) =>
            Format = format;
    }
}
