/*
 * Setup analysis entity category whose only override sets the module code to "brmm".
 */
using MiroLin.BL.EntityUsage;

namespace BRADEREX.AccAuthorization.BL.Modularity
{
    public class SetupAnalysisCategoryAuth : SetupAnalysisBase
    {
        #region Overrides of EntityCategoryBase

        public override string ModuleCode { get { return "brmm"; } }

        #endregion
    }
}
