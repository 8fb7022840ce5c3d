/*
 * Holds the user-set parameters for cash reconciliation statistics by date. It fixes the by-date
 * stats filter base to the cash account, date filter type and by-date portlet rights. It adds the
 * same company, bank, branch and statement type sets as the results stats filter.
 */
namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation {
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using BRADEREX.Cash.BL.Modularity;
    using BRADEREX.Cash.BL.Setup;
    using BRADEREX.GeneralSetup.BL;
    using NHibernate.Mapping.ByCode;
    using NHibernate.Validator.Constraints;
    using MiroLin.BL;
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Tech.BL.Security.Rights;
    using MiroLin.Tools;
    using SR = BRADEREX.Cash.BL.SR;

    //-----Manual non-generated code-----

    /// <summary>Measure for getting Parameter from user on cash reconciliation statistics by date results</summary>
    [DisplayResource(typeof(SR), typeof(GeneralSetup.BL.SR))]
    [DisplayEntityName("RcnStatsByDateFilter", typeof(SR))]

    [MiroLin.Tools.ClassId("73533BDB-4506-4D62-A61E-F0DDB378851A")]
    [EntityCategory(typeof(SetupAnalysisCategoryCash), EntityUsage.Portelt, false, 20)]
    public class CashRcnStatsByDateFilter : RcnStatsByDateFilterBase<Account2Cash, RcnStatsDateFilterType, CashRcnStatsByDatePortletRights> {
        /// <summary>
        /// As in the results filter, each set starts empty instead of null.
        /// </summary>
        public virtual ISet<Company> Companies { get; set; } = new HashSet<Company>();
        public virtual ISet<Bank> Banks { get; set; } = new HashSet<Bank>();
        public virtual ISet<BankBranch> Branches { get; set; } = new HashSet<BankBranch>();
        public virtual ISet<BnkStatementType> BTCs { get; set; } = new HashSet<BnkStatementType>();

        /// <summary>
        /// The key passed to the base is the literal given here, and the structure type comes from
        /// CashRcnStatsByDateStructure.StructureForType.
        /// </summary>
        public CashRcnStatsByDateFilter()
            : base("CASH_RCN_STATS_BY_DATE", CashRcnStatsByDateStructure.StructureForType) {
        }
    }
}
