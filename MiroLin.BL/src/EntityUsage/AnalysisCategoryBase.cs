/*
 * Concrete top-level category with an empty module code; its shared Inst is the parent returned by
 * the balances, portlets and reports categories.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public class AnalysisCategoryBase : BaseEntityCategory
{
    #region Constructors and Destructors

    public AnalysisCategoryBase()
    {
    }

    #endregion

    #region Public Properties

    public override string CategoryCode => "analysis";

    public override Guid CategoryUID { get; } = new Guid("687142DC-0AC6-436B-82D5-2666410CDB5F");

    /// <summary>
    /// Built directly, not through EntityCategoryHelper, so its Usage keeps the enum default and
    /// its EntityOrder stays DEFAUTL_ORDER_VALUE.
    /// </summary>
    public static AnalysisCategoryBase Inst { get; } = new AnalysisCategoryBase();

    public override string ModuleCode => string.Empty;

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_SetupAnalysis;
    }

    #endregion
}
