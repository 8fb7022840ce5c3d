/*
 * Defines the persisted filter for the reconciliation result statistics portlet, with its
 * NHibernate mapping, rights, projection-settings definition, validator, tree comparer and
 * repository. The constructor hands its base the key "RCN_RES_STATS" and
 * RcnResultStatsStructure.STRUCTURE_FOR_TYPE, which are the same key and type the structure passes
 * to its own base. The mapping stores the filter in RCN_R_F and puts each of its four selection
 * sets in its own join table. The other classes add no members and only close their generic bases
 * over this filter and RcnResultStatsRights.
 */
using System.Collections.Generic;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.Tools;
using MiroLin.BL.EntityUsage;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.RecEngine;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
	[ClassId("020A569C-E461-4205-80CF-48A5435E3010")]
	[DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
	[DisplayEntityName("RcnResStatsFilter", typeof(SR))]
	[EntityCategory(typeof(SetupAnalysisCategoryRec), EntityUsage.Portelt, false, 30)]
	public class RcnResultStatsFilter : RcnResultStatsFilterBase<Account2Rec, RcnRule, RcnPrm, RcnRuleElement, RcnProcess, RcnProcess2Rule, RcnStatsDateFilterType, RcnResultStatsRights>
	{
		public RcnResultStatsFilter() : base("RCN_RES_STATS", RcnResultStatsStructure.STRUCTURE_FOR_TYPE)
		{
		}

		/// <summary>
		/// Selection sets start as empty sets, not null, so a new filter can be filled or
		/// enumerated at once. They are virtual so NHibernate can proxy them.
		/// </summary>
		public virtual ISet<Company2Rec> Companies
		{
			get;
			set;
		} = new HashSet<Company2Rec>();

		public virtual ISet<Bank> Banks
		{
			get;
			set;
		} = new HashSet<Bank>();

		public virtual ISet<BankBranch> Branches
		{
			get;
			set;
		} = new HashSet<BankBranch>();

        public virtual ISet<BnkStatementType> BTCs
        {
            get;
            set;
        } = new HashSet<BnkStatementType>();

        /// <summary>
        /// Unlike the sets, this property has no initializer, so it keeps its type's default until
        /// it is assigned.
        /// </summary>
        public virtual RcnStatsDimention DimentionForStats
        {
            get;
            set;
        }
    }

    public class RcnResultFilterNhibMap : RcnResultFilterNhibMapBase<RcnResultStatsFilter, Account2Rec, RcnRule, RcnPrm, RcnRuleElement, RcnProcess, RcnProcess2Rule, RcnStatsDateFilterType, RcnResultStatsRights>
	{
		private const string TABLE_NAME = "RCN_R_F";
		public RcnResultFilterNhibMap() : base(TABLE_NAME)
		{
			TableName(x => x.Companies, "RCN_R_F2CMP");
			TableName(x => x.Banks, "RCN_R_F2BNK");
			TableName(x => x.Branches, "RCN_R_F2BRNCH");
            TableName(x => x.BTCs, "RCN_R_F2BTC");

            // Inverse(false) makes the filter the owning side, so NHibernate writes and deletes
            // the join-table rows as items are added to or removed from the set. Banks, Branches
            // and BTCs below follow the same pattern.
            Set(x => x.Companies, colmap =>
			{
				colmap.Inverse(false);
			}, map =>
			{
				map.ManyToMany();
			});

			Set(x => x.Banks, colmap =>
			{
				colmap.Inverse(false);
			}, map =>
			{
				map.ManyToMany();
			});

			Set(x => x.Branches, colmap =>
			{
				colmap.Inverse(false);
			}, map =>
			{
				map.ManyToMany();
			});

            Set(x => x.BTCs, colmap =>
            {
                colmap.Inverse(false);
            },
			map =>
			{
				map.ManyToMany();
			});
		}
	}

    [ClassId("0BE3A730-4D46-4A98-8955-616666CB7EA1")]
    public class RcnResultStatsRights : BasePortletRights<RcnResultStatsFilter>
    {
        /// <summary>
        /// The node's display name is read from the SR resources rather than written as a literal.
        /// </summary>
        public override string NodeName { get { return SR.RcnResStats; } }
	}

    public class RcnResultStatsFilterRightDef : EntityProjectionSettingsRepositoryFltDef<RcnResultStatsFilter, RcnResultFilterRepository, RcnResultStatsRights>
    {
    }

	public class RcnResultFilterValidator : RcnStatsFilterValidatorBase<RcnResultStatsFilter, Account2Rec, RcnStatsDateFilterType, RcnResultStatsRights>
	{
		
	}

	public class RcnResultStatsFilterTreeComparer : BaseEntityFilterParametersTreeComparer<RcnResultStatsFilter>
	{
		
	}

	public class RcnResultFilterRepository : EntityProjectionSettingsRepository<RcnResultStatsFilter>
	{
	}
}
