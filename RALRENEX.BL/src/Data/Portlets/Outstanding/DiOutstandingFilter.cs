/*
 * Concrete outstanding-portlet filter that adds no members; it only fixes the base's suffix to
 * "OutstandingPortler" and its structure to DiOutstandingStructure.STRUCTURE_FOR_TYPE.
 */
namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tools;
    using Modularity;
    /// <summary>
    /// The attributes register the display resources, a fixed class identifier and the setup
    /// analysis category.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [ClassId("29DE2B29-4D0A-43BF-A2D7-296199EB5169")]
    [EntityCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible, false, 10)]
    public class DiOutstandingFilter : DiOutstandingFilterBase<DiOutstandingRights, DiOutstandingFilter>
    {
        public DiOutstandingFilter() : base("OutstandingPortler", DiOutstandingStructure.STRUCTURE_FOR_TYPE)
        {
        }
    }
}
