/*
 * Abstract balances category under AnalysisCategoryBase.Inst, so its full display shows the
 * analysis text first and then its own; concrete subclasses must supply ModuleCode.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public abstract class BalanceCategoryBase : BaseEntityCategory
{
    #region Constructors and Destructors

    protected BalanceCategoryBase()
    {
    }

    #endregion

    #region Public Properties

    public override string CategoryCode => "balances";
    public override Guid CategoryUID { get; } = new Guid("BE10CB17-0669-4797-9DE2-1E04663434FD");
    public override IEntityCategory ParentCategory => AnalysisCategoryBase.Inst;

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_Balanes;
    }

    #endregion
}
