/*
 * Maps DiTreasuryFilter for NHibernate on the TRSR table through the portlet filter base map,
 * which also takes DiTreasuryRights as a type argument. Companies, Accounts and Banks are each
 * mapped as a many-to-many set in its own link table with read-write second-level caching.
 * Categories only has its link table name set here.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using RALRENEX.BL.Setup.Transaction;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    public class DiTreasuryFilterNhibMapper : DiPortletFilterBaseNhibMap<DiTreasuryFilter, DiTreasuryRights>
    {
        /// <summary>
        /// Passed to the base constructor as the main table name.
        /// </summary>
        private const string _TABLE_NAME = "TRSR";

        public DiTreasuryFilterNhibMapper()
            : base(_TABLE_NAME)
        {
            this.TableName(x => x.Companies, "TRSR_2CMPS");
            Set<Company>(x => x.Companies, prop =>
            {
                // Inverse(false) makes this side own the association, so changes to the set write
                // the link rows.
                prop.Inverse(false);
                prop.Cache(m => m.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
            }, x => x.ManyToMany());

            this.TableName(x => x.Accounts, "TRSR_2BACC");
            Set<AccountBaseCompany>(x => x.Accounts, prop =>
            {
                prop.Inverse(false);
                prop.Cache(m => m.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
            }, x => x.ManyToMany());

            this.TableName(x => x.Banks, "TRSR_2BNKS");
            Set<Bank>(x => x.Banks, prop =>
            {
                prop.Inverse(false);
                prop.Cache(m => m.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
            }, x => x.ManyToMany());

            // Categories is given the TRSR_2CTGR table name without a Set call in this
            // constructor.
            this.TableName(x => x.Categories, "TRSR_2CTGR");

        }
    }
}
