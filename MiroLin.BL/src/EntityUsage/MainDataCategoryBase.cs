/*
 * Abstract top-level category with code "maindata" and no parent, so GetFullDisplay returns only
 * its own text; concrete subclasses must supply ModuleCode.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public abstract class MainDataCategoryBase : BaseEntityCategory
{
    #region Constructors and Destructors

    protected MainDataCategoryBase()
    {
    }

    #endregion

    #region Public Properties

    public override Guid CategoryUID { get; } = new Guid("FE40C2E5-8321-41A4-853E-CB14690A515E");

    public override string CategoryCode => "maindata";

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_MainData;
    }

    #endregion
}
