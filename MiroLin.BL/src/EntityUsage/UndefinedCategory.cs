/*
 * Concrete top-level category with code "undefined" and module code "Core"; having a public
 * parameterless constructor, it can be named directly in EntityCategoryAttribute.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public class UndefinedCategory : BaseEntityCategory
{
    #region Constructors and Destructors

    public UndefinedCategory()
    {
    }

    #endregion

    #region Public Properties

    public override string ModuleCode => "Core";
    public override Guid CategoryUID { get; } = new Guid("22765849-4B42-45DE-AA35-2638AE15955F");

    public override string CategoryCode => "undefined";

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_Undefined;
    }

    #endregion
}
