/*
 * Abstract reports category under AnalysisCategoryBase.Inst, so its full display shows the
 * analysis text first and then its own; concrete subclasses must supply ModuleCode.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public abstract class ReportCategoryBase : BaseEntityCategory
{
    #region Constructors and Destructors

    protected ReportCategoryBase()
    {
    }

    #endregion

    #region Public Properties

    public override string CategoryCode => "reports";
    public override Guid CategoryUID { get; } = new Guid("D38A8C71-5257-4A3E-BEAF-D17A5467DE73");
    public override IEntityCategory ParentCategory => AnalysisCategoryBase.Inst;

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_Reports;
    }

    #endregion
}
