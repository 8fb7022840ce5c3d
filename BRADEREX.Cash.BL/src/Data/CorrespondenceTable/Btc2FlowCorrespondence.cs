/*
 * Correspondence table that maps bank statement types to flow codes through its rows. All
 * behaviour is inherited from the generic container, and the attributes mark it as a non-lookup
 * entity, set its display resources and class id, and place it in the Cash setup category.
 */
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    [LookupEntity(false)]
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName(nameof(Btc2FlowCorrespondence), typeof(SR))]
    [ClassId("FF6A0FDA-FCD8-4BF1-97F0-DF617B6D1A9E")]
    [EntityCategory(typeof(SetupRecCategoryCash), EntityUsage.AllPossible)]
    public class Btc2FlowCorrespondence : BaseCorrespondencesContainer<Btc2FlowCorrespondence, Btc2FlowCorrespondenceRow, BnkStatementType, FlowCode>
    {
    }
}
