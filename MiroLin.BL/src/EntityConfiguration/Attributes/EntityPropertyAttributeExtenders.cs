/*
 * Fluent extension methods that attach a further attribute to an EntityPropertyAttribute. Each
 * creates the new attribute with the same PropertyExpression, so it refers to the same property,
 * and registers it through AddExtendingAttribute. Each then returns the original attribute, which
 * lets calls be chained, for example attr.SetDecimals(2).SetExcludeFromBatchUpdate(). A null attr
 * throws ArgumentNullException before anything is added.
 */
using System;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    public static class EntityPropertyAttributeExtenders
    {
        public static EntityPropertyAttribute SetExcludeFromBatchUpdate(this EntityPropertyAttribute attr)
        {
            if (attr is null)
            {
                throw new ArgumentNullException(nameof(attr));
            }

            attr.AddExtendingAttribute(new ExcludePropertyFromBatchUpdateAttribute(attr.PropertyExpression));

            return attr;
        }

        public static EntityPropertyAttribute SetIncludeToBatchUpdate(this EntityPropertyAttribute attr)
        {
            if (attr is null)
            {
                throw new ArgumentNullException(nameof(attr));
            }

            attr.AddExtendingAttribute(new IncludePropertyToBatchUpdateAttribute(attr.PropertyExpression));

            return attr;
        }

        public static EntityPropertyAttribute SetDecimals(this EntityPropertyAttribute attr, byte decimals)
        {
            if (attr is null)
            {
                throw new ArgumentNullException(nameof(attr));
            }

            attr.AddExtendingAttribute(new DecimalsAttribute(decimals, attr.PropertyExpression));

            return attr;
        }

        public static EntityPropertyAttribute SetIdIntegralFormat(this EntityPropertyAttribute attr, string format)
        {
            if (attr is null)
            {
                throw new ArgumentNullException(nameof(attr));
            }

            attr.AddExtendingAttribute(new IdIntegralFormatAttribute(format, attr.PropertyExpression));

            return attr;
        }
    }
}
