/*
 * Defines the persisted filter for the statistics-by-date portlet. Its constructor passes the key
 * "RCN_STATS_BY_DATE" and RcnStatsByDateStructure.STRUCTURE_FOR_TYPE to its base. It carries the
 * same four selection sets as RcnResultStatsFilter but has no DimentionForStats property.
 */
using System.Collections.Generic;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.Tools;
using MiroLin.BL.EntityUsage;
using BRADEREX.Reconciliation.BL.Modularity;
using FastEnumUtility;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.RecEngine;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
	[ClassId("D3606145-51ED-4BC9-976D-29F03C62B27D")]
	[DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
	[DisplayEntityName("RcnStatsByDateFilter", typeof(SR))]
	[EntityCategory(typeof(SetupAnalysisCategoryRec), EntityUsage.Portelt, false, 20)]
	public class RcnStatsByDateFilter : RcnStatsByDateFilterBase<Account2Rec, RcnStatsDateFilterType, RcnStatsByDateRights>
	{
		/// <summary>
		/// The structure type is read from RcnStatsByDateStructure, so the filter and its structure
		/// are built on the same type.
		/// </summary>
		public RcnStatsByDateFilter() : base("RCN_STATS_BY_DATE", RcnStatsByDateStructure.STRUCTURE_FOR_TYPE)
		{
		}

        /// <summary>
        /// Each set starts as an empty HashSet, so a new filter does not return null here unless a
        /// caller assigns null.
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
    }
}
