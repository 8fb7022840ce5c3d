/*
 * Entity category for validation, with the code "validation", a fixed category UID, and a display
 * name returned as an expression over the shared Validation resource. The module code is inherited
 * from BaseAccAuthCategory.
 */
using System;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.AccAuthorization.BL.Modularity
{
    public class ValidationCategoryAuth : BaseAccAuthCategory
    {
        #region Overrides of BaseAccAuthCategory

        public override string CategoryCode { get { return "validation"; } }

        public override System.Linq.Expressions.Expression<System.Func<string>> LocalizationExpr()
        {
            return () => MiroLin.Tech.BL.SR.Validation;
        }

        /// <summary>
        /// Stores the UID of the category
        /// </summary>
        public override Guid CategoryUID { get;} = new Guid("334C1ED1-7BD9-4DDF-A04A-0532C879FA7A");

        #endregion
    }
}
