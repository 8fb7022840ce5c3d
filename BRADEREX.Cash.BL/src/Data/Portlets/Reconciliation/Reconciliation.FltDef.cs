/*
 * Maps a reconciliation statistics filter to NHibernate tables and supplies its rights node,
 * filter definition, validator, tree comparer, repository and AutoMapper profile. The mapping
 * stores four of the filter's collections as many-to-many sets, each in its own join table. The
 * validator, comparer, repository and definition add nothing to their generic bases. The mapper
 * copies one filter onto another of the same type and handles the collections in a separate step
 * after member mapping.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using AutoMapper;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security.Rights;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation {
    /// <summary>
    /// Mapping for Cash Reconciliation Statistics Portlet Filter
    /// </summary>
    public class CashRcnStatsByDateFilterNhibMap : RcnStatsFilterNhibMapBase<CashRcnStatsByDateFilter, Account2Cash, RcnStatsDateFilterType, CashRcnStatsByDatePortletRights> {
        /// <summary>
        /// This is the main table name, passed to the base map; the join table names below reuse it
        /// as a prefix.
        /// </summary>
        private const string _TABLE_NAME = "CRCNDF";

        public CashRcnStatsByDateFilterNhibMap() : base(_TABLE_NAME) {

            // Each call gives one set property its own join table, so Banks, Branches, BTCs and
            // Companies are stored in separate link tables rather than in one shared table.
            MappingConvention.TableName<CashRcnStatsByDateFilter, ISet<Bank>>(
                this, x => x.Banks, "CRCNDF2BNK");
            MappingConvention.TableName<CashRcnStatsByDateFilter, ISet<BankBranch>>(
                this, x => x.Branches, "CRCNDF2BRNCH");

            MappingConvention.TableName<CashRcnStatsByDateFilter, ISet<BnkStatementType>>(
                this, x => x.BTCs, "CRCNDF2BTC");

            MappingConvention.TableName<CashRcnStatsByDateFilter, ISet<Company>>(
                this, x => x.Companies, "CRCNDF2CMP");

            // Inverse(false) makes the filter the owning side, so NHibernate inserts and removes
            // join-table rows from changes to these sets. ManyToMany stores each element as a
            // reference to an existing entity, not as a copy.
            Set(x => x.Banks, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });
            Set(x => x.Branches, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });
            Set(x => x.BTCs, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });
            Set(x => x.Companies, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });
        }
    }

    /// <summary>
    /// Access Rights Node for Cash Rcn Stats By Date Filter
    /// </summary>
    [ClassId("BB2D967A-F6A4-433F-BF15-C0F93E6E1270")]
    public class CashRcnStatsByDatePortletRights : BasePortletRights<CashRcnStatsByDateFilter> {
        /// <summary>
        /// Actual Node Name
        /// </summary>
        public override string NodeName { get { return SR.CashRcnStatsByDate; } }
    }

    /// <summary>
    /// (CASH) Reconciliation Statistics Portlet Filter Definition
    /// </summary>
    public class CashRcnStatsByDateFilterRightDef : EntityProjectionSettingsRepositoryFltDef<CashRcnStatsByDateFilter, CashRcnStatsByDateFilterRepository, CashRcnStatsByDatePortletRights> {
    }

    /// <summary>
    /// Entity Validator for CashRcnStatsByDate Filter
    /// </summary>
    public class CashRcnStatsByDateFilterValidator : RcnStatsFilterValidatorBase<
        CashRcnStatsByDateFilter, Account2Cash, RcnStatsDateFilterType, CashRcnStatsByDatePortletRights> {

    }

    /// <summary>
    /// Entity Comparer for CashRcnStatsByDate Filter
    /// </summary>
    public class CashRcnStatsByDateFilterTreeComparer : BaseEntityFilterParametersTreeComparer<CashRcnStatsByDateFilter> {

    }

    /// <summary>
    /// Repository for (CASH) Reconciliation Statistics Portlet Filter
    /// </summary>
    public class CashRcnStatsByDateFilterRepository : EntityProjectionSettingsRepository<CashRcnStatsByDateFilter> {
    }

    /// <summary>
    /// Mapper for (CASH) Reconciliation Statistics Portlet Filter
    /// </summary>
    public class CashRcnStatsByDateFilterMapper : Profile {
        public CashRcnStatsByDateFilterMapper() {
            // Ignoring the six collections stops AutoMapper from replacing the destination's
            // collection instances with the source's. Ignoring Ver keeps the destination's own
            // value.
            CreateMap<CashRcnStatsByDateFilter, CashRcnStatsByDateFilter>()
                .ForMember(t => t.Accounts, t => t.Ignore())
                .ForMember(t => t.Banks, t => t.Ignore())
                .ForMember(t => t.Branches, t => t.Ignore())
                .ForMember(t => t.BTCs, t => t.Ignore())
                .ForMember(t => t.Companies, t => t.Ignore())
                .ForMember(t => t.Users, t => t.Ignore())
                .ForMember(t => t.Ver, t => t.Ignore())
                .AfterMap((src, dest) => {
                    // Runs after member mapping. Each ignored collection is handed to
                    // MapSameCollection with the destination, so collections change only through
                    // that helper; Ver gets no such step.
                    src.MapSameCollection(dest, e => e.Accounts);
                    src.MapSameCollection(dest, e => e.Banks);
                    src.MapSameCollection(dest, e => e.Branches);
                    src.MapSameCollection(dest, e => e.BTCs);
                    src.MapSameCollection(dest, e => e.Companies);
                    src.MapSameCollection(dest, e => e.Users);
                });
        }
    }
}
