/*
 * Abstract top-level category with code "impexp" and no parent, so GetFullDisplay returns only its
 * own text; concrete subclasses must supply ModuleCode.
 */
using System;
#region Using Directives

using System.Linq.Expressions;

#endregion

namespace MiroLin.BL.EntityUsage;

public abstract class ImpExpCategoryBase : BaseEntityCategory
{
    #region Constructors and Destructors

    protected ImpExpCategoryBase()
    {
    }

    #endregion

    #region Public Properties

    public override string CategoryCode => "impexp";
    public override Guid CategoryUID { get; } = new Guid("421915FD-02C6-44D6-9653-7C936A8819FB");

    #endregion

    #region Public Methods and Operators

    public override Expression<Func<string>> LocalizationExpr()
    {
        return () => SR.MenuCategory_ImpExp;
    }

    #endregion
}
