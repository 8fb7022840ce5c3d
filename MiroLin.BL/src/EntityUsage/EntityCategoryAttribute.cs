/*
 * Marks a class with a category; the constructor builds the category at once through
 * EntityCategoryHelper.GetCategoryInstance, so an unsuitable category type fails when the
 * attribute is instantiated.
 */
using System;
#region Using Directives

#endregion

namespace MiroLin.BL.EntityUsage;

[AttributeUsage(AttributeTargets.Class)]
public sealed class EntityCategoryAttribute : Attribute
{
    #region Constructors and Destructors

    public EntityCategoryAttribute(Type category, EntityUsage usage = EntityUsage.AllPossible, bool usageExceptMode = false, byte order = BaseEntityCategory.DEFAUTL_ORDER_VALUE)
    {
        this.Category = EntityCategoryHelper.GetCategoryInstance(category, usage, usageExceptMode, order);
    }

    #endregion

    #region Public Properties

    public IEntityCategory Category { get; }

    #endregion
}
