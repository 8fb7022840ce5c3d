/*
 * Entity category for letters, with the code "letters", a fixed category UID, and a display name
 * returned as an expression over the shared Letters resource. The module code is inherited from
 * BaseAccAuthCategory.
 */
using System;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.AccAuthorization.BL.Modularity
{
    public class LetterCategoryAuth : BaseAccAuthCategory
    {
        #region Overrides of BaseAccAuthCategory

        public override string CategoryCode { get { return "letters"; } }

        public override System.Linq.Expressions.Expression<System.Func<string>> LocalizationExpr()
        {
            return () => MiroLin.Tech.BL.SR.Letters;
        }

        /// <summary>
        /// Stores the UID of the category
        /// </summary>
        public override Guid CategoryUID { get;} = new Guid("8E73C840-883A-44F0-BD07-3666DF066C9F");

        #endregion
    }
}
