/*
 * Declares a correspondence container entity built from Btc2GlCorrespondenceRow, BnkStatementType
 * and GlType. It adds a single flag to what the base container provides.
 */
namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
    using BRADEREX.Reconciliation.BL.Modularity;
    using MiroLin.BL.EntityConfiguration;
    using MiroLin.BL.EntityConfiguration.Attributes;
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL;
    using MiroLin.Tools;

    using GSSR = BRADEREX.GeneralSetup.BL.SR;

    /// <summary>
    /// LookupEntity(false) keeps it out of lookups. The category order value 10 places it within
    /// the reconciliation setup category. Display text is resolved from both the general setup and
    /// the reconciliation resources.
    /// </summary>
    [LookupEntity(false)]
    [ClassId("8A409821-7031-1D5F-C9D8-02801F1AC82C")]
    [DisplayResource(typeof(GSSR), typeof(SR))]
    [DisplayEntityName("Btc2GlCorrespondence", typeof(SR))]
    [EntityCategory(typeof(SetupRecCategoryRec), EntityUsage.AllPossible, false, 10)]
    public class Btc2GlCorrespondence : BaseCorrespondencesContainer<Btc2GlCorrespondence, Btc2GlCorrespondenceRow, BRADEREX.GeneralSetup.BL.BnkStatementType, BRADEREX.GeneralSetup.BL.GlType>
    {
        /// <summary>
        /// This is the only member added beyond the base container, and it defaults to false.
        /// </summary>
        public virtual bool IsForArAndMr { get; set; }
    }
}
