/*
 * Maps RcnStatsByDateFilter for NHibernate by code. The base constructor receives the main table
 * name. Each of the four collections (Banks, Branches, BTCs and Companies) is then mapped as a
 * many-to-many set with its own link table.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    public class RcnStatsByDateFilterNhibMap
        : BaseEntityFilterParametersNHibMap<RcnStatsByDateFilter>
    {
        private const string _TABLE_NAME = "RCN_D_F";

        public RcnStatsByDateFilterNhibMap()
            : base(_TABLE_NAME)
        {
        #region Banks
            // The link table is named through the mapping convention helper before the set itself
            // is mapped, and each collection repeats this pattern.
            MappingConvention.TableName(this, x => x.Banks, "RCN_D_F2BNK");

            // Inverse(false) makes the filter the owning side, so changes to this collection are
            // written as rows in the link table.
            Set(x => x.Banks,
                colmap => { colmap.Inverse(false); },
                map => { map.ManyToMany(); });
            #endregion Banks
        #region Branches
            MappingConvention.TableName(this, x => x.Branches, "RCN_D_F2BRNCH");

            Set(x => x.Branches,
                colmap => { colmap.Inverse(false); },
                map => { map.ManyToMany(); });
            #endregion Branches
        #region BTCs
            MappingConvention.TableName(this, x => x.BTCs, "RCN_D_F2BTC");

            Set(x => x.BTCs,
                colmap => { colmap.Inverse(false); },
                map => { map.ManyToMany(); });
            #endregion BTCs
        #region Companies
            MappingConvention.TableName(this, x => x.Companies, "RCN_D_F2CMP");

            Set(x => x.Companies,
                colmap => { colmap.Inverse(false); },
                map => { map.ManyToMany(); });
            #endregion Companies
        }
    }
}
