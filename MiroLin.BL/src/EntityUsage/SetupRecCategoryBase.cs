/*
 * Abstract category with code "setuprec" under SetupCategoryBase.Inst, so its full display shows
 * the setup text first and then its own; concrete subclasses must supply ModuleCode.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public abstract class SetupRecCategoryBase : BaseEntityCategory
{
    #region Constructors and Destructors

    protected SetupRecCategoryBase()
    {
    }

    #endregion

    #region Public Properties

    public override string CategoryCode => "setuprec";
    public override Guid CategoryUID { get; } = new Guid("2842CDE7-FDC2-4CE6-A0C4-72B9644F2CF9");
    public override IEntityCategory ParentCategory => SetupCategoryBase.Inst;

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_SetupRecon;
    }

    #endregion
}
