/*
 * Defines DiTreasuryStructure, an unbound-structure entity for the net treasury portlet bound to
 * PaymentScheduleBase. Alongside it are its NHibernate map, structure map, repository, view right
 * definition and validator. These classes derive from generic bases and add nothing beyond the
 * structure's constants and empty constructors, so their behavior comes from those bases and the
 * type argument.
 */
#region Using Directives

using System;
using System.ComponentModel.DataAnnotations;
using FastEnumUtility;
using NHibernate.Linq;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using RALRENEX.BL.Data;
using RALRENEX.BL.Data.Portlets;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using RALRENEX.BL.Schedule;

#endregion

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    [ClassId("55561EEB-9481-43F1-9200-2778903950E5")]
    [EntityCategory(typeof(SetupAnalysisCategoryDI), EntityUsage.AllPossible, false, 21)]
    [DisplayEntityName("DiTreasuryStructure", typeof(SR))]
    public class DiTreasuryStructure : EntityUnboundStructure<DiTreasuryRights>
    {
        /// <summary>
        /// The path suffix and master entity type passed to the base constructor; they are public,
        /// so other code can use the same values.
        /// </summary>
        public const string SUFFIX = "DiTreasuryPortler";
		public static readonly Type STRUCTURE_FOR_TYPE = typeof(PaymentScheduleBase);

        public DiTreasuryStructure() : base(SUFFIX, STRUCTURE_FOR_TYPE)
        { }
    }

    public class DiTreasuryStructureNHibMap 
        : EntityUnboundStructureNhibMap<DiTreasuryStructure>
    {
        public DiTreasuryStructureNHibMap() {}
    }

    public class DiTreasuryStructureMap 
        : EntityUnboundStructureBaseMap<DiTreasuryStructure>
    {
        public DiTreasuryStructureMap()
        {

        }
    }
   

    public class DiTreasuryStructureRepository
        : EntityUnboundStructureRepositoryBase<DiTreasuryStructure>
    { }

    /// <summary>
    /// Uses the view right definition, unlike the filter right definition used for the credit-line
    /// filter, with DiTreasuryRights as the rights container.
    /// </summary>
    public class DiTreasuryStructureRightDef
        : EntityProjectionSettingsRepositoryViewDef
        <DiTreasuryStructure, DiTreasuryStructureRepository, DiTreasuryRights>
    { }

    public class DiTreasuryStructureValidator
        : EntityUnboundStructureValidatorBase<DiTreasuryStructure>
    { }
}
