/*
 * Base for categories: each names its text through a lambda over a resource property, from which
 * the resource type and key are read, and Display looks that text up for the current user's
 * culture. Categories link upward through ParentCategory, and GetFullDisplay joins the chain from
 * the root down.
 */
using System;
using System.Collections.Generic;
#region Using Directives

using System.Linq.Expressions;

using MiroLin.BL.Localization;

#endregion

namespace MiroLin.BL.EntityUsage;

public abstract class BaseEntityCategory : IEntityCategory
{
    #region Constructors and Destructors

    protected BaseEntityCategory()
    {
    }

    #endregion

    #region Public Properties

    public string Display => LocalizationHelper.GetResourceValue(this.ResourceType, this.LocalizationKey,
                                                                 LocalizationHelper.CurrentUserCultureInfo);

    /// <summary>
    /// Set by EntityCategoryHelper.GetCategoryInstance from the attribute arguments.
    /// </summary>
    public EntityUsage Usage { get; internal set; }
    public const byte DEFAUTL_ORDER_VALUE = 100;

    public string LocalizationKey
    {
        get
        {
            Expression<Func<string>> locExpr = this.LocalizationExpr();
            if (locExpr == null)
            {
                // Without a lambda the class name serves as the key and the class itself as the
                // resource type.
                return this.GetType().Name;
            }

            // The lambda body must be a plain member access such as () => SR.Name; any other shape
            // throws InvalidCastException here and in ResourceType.
            var me = (MemberExpression)locExpr.Body;
            return me.Member.Name;
        }
    }

    public System.Type ResourceType
    {
        get
        {
            Expression<Func<string>> locExpr = this.LocalizationExpr();
            if (locExpr == null)
            {
                return this.GetType();
            }

            var me = (MemberExpression)locExpr.Body;
            return me.Member.ReflectedType;
        }
    }

    public abstract string ModuleCode { get; }
    /// <summary>
    /// EntityCategoryHelper.GetEntityCategory(Guid) returns the first registered match, so two
    /// categories sharing one identifier would shadow each other.
    /// </summary>
    public abstract Guid CategoryUID { get; }

    public virtual IEntityCategory ParentCategory => null;
    public abstract string CategoryCode { get; }

    public virtual Expression<Func<string>> LocalizationExpr()
    {
        return null;
    }

    public string GetFullDisplay()
    {
        var result = new List<string>() { this.Display };
        IEntityCategory parentCategory = this.ParentCategory;
        // Walks to the root, inserting each parent in front; a cycle in ParentCategory would never
        // end. Example: a balances category yields the analysis text, " - ", then its own text.
        while (parentCategory != null)
        {
            result.Insert(0, parentCategory.Display);
            parentCategory = parentCategory.ParentCategory;
        }

        return string.Join(" - ", result);
    }

    public byte EntityOrder { get; internal set; } = DEFAUTL_ORDER_VALUE;

    #endregion
}
