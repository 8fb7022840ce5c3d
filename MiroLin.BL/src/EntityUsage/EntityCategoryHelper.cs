/*
 * Creates configured category instances, reads a type's category attribute, and finds registered
 * categories by identifier.
 */
using System;
using System.Linq;
#region Using Directives

using MiroLin.Tools;

#endregion

namespace MiroLin.BL.EntityUsage;

public static class EntityCategoryHelper
{
    #region Static Methods

    public static IEntityCategory GetCategoryInstance(Type categoryType, EntityUsage usage, bool usageExceptMode, byte order)
    {
        if (!categoryType.IsDerivedFrom(typeof(BaseEntityCategory)))
        {
            throw new NotSupportedException("Requested type is not derived from BaseEntityCategory");
        }

        // Needs a concrete type with a public parameterless constructor; the abstract bases cannot
        // be created here.
        var instance = (BaseEntityCategory)Activator.CreateInstance(categoryType);
        if (usageExceptMode)
        {
            // Except mode keeps every flag of AllPossible that was not listed: if AllPossible is
            // A|B|C and usage is A, the result is B|C.
            usage = ~usage & EntityUsage.AllPossible;
        }

        instance.EntityOrder = order;
        instance.Usage = usage;

        return instance;
    }

    public static IEntityCategory GetEntityCategory(this Type type)
    {
        var categoryAttribute = type.GetCustomAttribute<EntityCategoryAttribute>();
        // Null when the type carries no EntityCategoryAttribute.
        return categoryAttribute?.Category;
    }

    public static IEntityCategory GetEntityCategory(Guid id)
    {
        // Returns the first IEntityCategory registered in IocContainer with that identifier, or
        // null if none matches.
        return IocContainer.GetAll<IEntityCategory>().FirstOrDefault(x => x.CategoryUID == id);
    }

    public static bool HasUsageFlag(this IEntityCategory category, EntityUsage usage)
    {
        return category.Usage.HasFlags(usage);
    }

    #endregion
}
