/*
 * Property-level counterpart of the exclude marker, built the same way: without arguments the
 * property expression is null, otherwise the given expression goes to EntityPropertyAttribute.
 */
using System;
using System.Linq.Expressions;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncludePropertyToBatchUpdateAttribute : EntityPropertyAttribute
    {
        // ctor for AutoMapper no remove!!
        public IncludePropertyToBatchUpdateAttribute() : base(null)
        {
        }

        public IncludePropertyToBatchUpdateAttribute(LambdaExpression getProperty) : base(getProperty)
        {
        }
    }
}
