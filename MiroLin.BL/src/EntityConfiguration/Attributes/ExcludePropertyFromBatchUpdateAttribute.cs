/*
 * Property-level marker with an optional property expression: the parameterless constructor passes
 * null for it, while the other hands the given expression to EntityPropertyAttribute.
 */
using System;
using System.Linq.Expressions;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ExcludePropertyFromBatchUpdateAttribute : EntityPropertyAttribute
    {
        // ctor for AutoMapper no remove!!
        public ExcludePropertyFromBatchUpdateAttribute() : base(null)
        {
        }

        public ExcludePropertyFromBatchUpdateAttribute(LambdaExpression getProperty) : base(getProperty)
        {
        }
    }
}
