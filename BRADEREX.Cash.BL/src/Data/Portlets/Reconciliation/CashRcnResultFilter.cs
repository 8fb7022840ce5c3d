/*
 * Defines the user-set parameters for cash reconciliation result statistics and how NHibernate
 * stores them. CashRcnResultStatsFilter fixes the shared reconciliation stats filter base to the
 * cash account, rule, process and rights types. It adds sets of companies, banks, branches and
 * statement types, a stats dimension and a flag for hiding empty fields.
 * CashRcnResultFilterNhibMap maps the filter to table CSH_R_F and each added set to its own
 * many-to-many table, with the filter side owning the links.
 */
namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation {
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using AutoMapper;
    using BRADEREX.Cash.BL.Setup;
    using BRADEREX.Cash.BL.Setup.AutoRec;
    using BRADEREX.Cash.BL.Modularity;
    using BRADEREX.GeneralSetup.BL;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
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

    /// <summary>Measure for getting Parameter from user on cash reconciliation results</summary>
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    [DisplayEntityName("RcnResStatsFilter", typeof(SR))]

    [MiroLin.Tools.ClassId("1EB5FB75-9409-4405-86CC-C3148BE96D44")]
    [EntityCategory(typeof(SetupAnalysisCategoryCash), EntityUsage.Portelt, false, 30)]
    public class CashRcnResultStatsFilter : RcnResultStatsFilterBase<Account2Cash, CashRcnRule, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule, RcnStatsDateFilterType, CashRcnResultStatsRights> {
        /// <summary>
        /// Each set starts empty rather than null, so a new filter holds no selection in any of
        /// these four sets until one is added.
        /// </summary>
        public virtual ISet<Company> Companies { get; set; } = new HashSet<Company>();
        public virtual ISet<Bank> Banks { get; set; } = new HashSet<Bank>();
        public virtual ISet<BankBranch> Branches { get; set; } = new HashSet<BankBranch>();
        public virtual ISet<BnkStatementType> BTCs { get; set; } = new HashSet<BnkStatementType>();
        /// <summary>
        /// The key passed here is the same string as CashRcnResultStatsStructure.SUFFIX, and the
        /// type is that structure's STRUCTURE_FOR_TYPE, which is RcnBnkFlowResult.
        /// </summary>
        public CashRcnResultStatsFilter()
            : base("CSH_RCN_RES_STATS", CashRcnResultStatsStructure.STRUCTURE_FOR_TYPE) {
        }

        public virtual RcnStatsDimention DimentionForStats {
            get;
            set;
        }

        /// <summary>true - не показывать поля, для которых нету данных в найденных результатах процесса</summary>
        public virtual bool HideFieldsWithNoData {
            get; set;
        }

    }

    public class CashRcnResultFilterNhibMap : RcnResultFilterNhibMapBase<CashRcnResultStatsFilter, Account2Cash, CashRcnRule, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule, RcnStatsDateFilterType, CashRcnResultStatsRights> {
        private const string TABLE_NAME = "CSH_R_F";
        public CashRcnResultFilterNhibMap()
            : base(TABLE_NAME) {
            // Gives each of the four sets declared on CashRcnResultStatsFilter its own link table
            // name.
            this.TableName(x => x.Companies, "CSH_R_F2CMP");
            this.TableName(x => x.Banks, "CSH_R_F2BNK");
            this.TableName(x => x.Branches, "CSH_R_F2BRNCH");
            this.TableName(x => x.BTCs, "CSH_R_F2BTC");
            // Inverse(false) makes this side of each many-to-many set own the association, so
            // NHibernate writes the link rows when the filter is saved.
            base.Set(x => x.Companies, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });
            base.Set(x => x.Banks, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });
            base.Set(x => x.Branches, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });
            base.Set(x => x.BTCs, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });
        }
    }
}
