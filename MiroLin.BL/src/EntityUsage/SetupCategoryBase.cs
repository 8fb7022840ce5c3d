/*
 * Concrete top-level category with an empty module code; its shared Inst is the parent of the
 * setupanalysis, extenders and setuprec categories.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public class SetupCategoryBase : BaseEntityCategory
{
    #region Constructors and Destructors

    public SetupCategoryBase()
    {
    }

    #endregion

    #region Public Properties

    public override string CategoryCode => "setup";

    public override Guid CategoryUID { get; } = new Guid("3026F42A-6661-4636-A3DF-71DBACBB3A09");

    /// <summary>
    /// Built directly, not through EntityCategoryHelper, so its Usage keeps the enum default and
    /// its EntityOrder stays DEFAUTL_ORDER_VALUE.
    /// </summary>
    public static SetupCategoryBase Inst { get; } = new SetupCategoryBase();

    public override string ModuleCode => string.Empty;

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_SetupGeneral;
    }

    #endregion
}
