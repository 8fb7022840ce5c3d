/*
 * Abstract category with code "setupanalysis" under SetupCategoryBase.Inst, so its full display
 * shows the setup text first and then its own; concrete subclasses must supply ModuleCode.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public abstract class SetupAnalysisBase : BaseEntityCategory
{
    #region Constructors and Destructors

    protected SetupAnalysisBase()
    {
    }

    #endregion

    #region Public Properties

    public override string CategoryCode => "setupanalysis";
    public override Guid CategoryUID { get; } = new Guid("19D4F8C5-A6A3-408D-AF36-9E4395350CC2");
    public override IEntityCategory ParentCategory => SetupCategoryBase.Inst;

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_SetupAnalysis;
    }

    #endregion
}
