/*
 * Abstract top-level category with code "management" and no parent, so GetFullDisplay returns only
 * its own text; concrete subclasses must supply ModuleCode.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public abstract class ManagementCategoryBase : BaseEntityCategory
{
    #region Constructors and Destructors

    protected ManagementCategoryBase()
    {
    }

    #endregion

    #region Public Properties

    public override string CategoryCode => "management";
    public override Guid CategoryUID { get; } = new Guid("53EE844A-6EE8-44F7-88E7-8AAC64EC2C84");

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_Managment;
    }

    #endregion
}
