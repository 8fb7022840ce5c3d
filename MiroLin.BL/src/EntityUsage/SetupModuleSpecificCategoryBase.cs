/*
 * Abstract category with code "extenders" under SetupCategoryBase.Inst, so its full display shows
 * the setup text first and then its own; concrete subclasses must supply ModuleCode.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public abstract class SetupModuleSpecificCategoryBase : BaseEntityCategory
{
    #region Constructors and Destructors

    protected SetupModuleSpecificCategoryBase()
    {
    }

    #endregion

    #region Public Properties

    public override string CategoryCode => "extenders";

    public override Guid CategoryUID { get; } = new Guid("3C0538BB-6BEF-42E4-88D7-F21E6CA9AF00");
    public override IEntityCategory ParentCategory => SetupCategoryBase.Inst;

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_SetupModuleSpecific;
    }

    #endregion
}
