/*
 * Abstract portlets category under AnalysisCategoryBase.Inst, so its full display shows the
 * analysis text first and then its own; concrete subclasses must supply ModuleCode.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public abstract class PortletCategoryBase : BaseEntityCategory
{
    #region Constructors and Destructors

    protected PortletCategoryBase()
    {
    }

    #endregion

    #region Public Properties

    public override string CategoryCode => "portlets";
    public override Guid CategoryUID { get; } = new Guid("8653083A-9E09-4DB6-A951-6F961075ACAE");
    public override IEntityCategory ParentCategory => AnalysisCategoryBase.Inst;

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_Portlets;
    }

    #endregion
}
