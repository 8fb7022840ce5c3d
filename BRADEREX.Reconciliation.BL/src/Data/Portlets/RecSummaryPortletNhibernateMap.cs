/*
 * Maps RecSummaryPortletFilter to the RCNREP table and its three collections to link tables whose
 * names come from that table name plus a suffix.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using System.Linq.Expressions;
    using BRADEREX.Reconciliation.BL.Setup;

    using NHibernate.Mapping.ByCode;

    using MiroLin.BL;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;

    public class RecSummaryPortletNhibernateMap : EntityProjectionSettingParametersNhibMap<RecSummaryPortletFilter>
    {
        /// <summary>
        /// Base table name that every link-table name is built from, for example RCNREP_2CMPS for
        /// companies.
        /// </summary>
        private const string _TABLE_NAME = "RCNREP";

        public RecSummaryPortletNhibernateMap()
            : base(_TABLE_NAME)
        {
            // Companies is an owning (non-inverse) many-to-many set, so saving the filter writes
            // its link rows. It uses read-write second-level caching.
            this.Set(
                x => x.Companies, 
                prop =>
                    {
                        prop.Inverse(false);
                        prop.Cache(m => m.Usage(CacheUsage.ReadWrite));
                    }, 
                x => x.ManyToMany());

            this.TableName(x => x.Companies, _TABLE_NAME + "_2CMPS");

            // Accounts is mapped the same way as Companies, with its link rows stored in
            // RCNREP_2ACCS.
            this.Set(
                x => x.Accounts, 
                prop =>
                    {
                        prop.Inverse(false);
                        prop.Cache(m => m.Usage(CacheUsage.ReadWrite));
                    }, 
                x => x.ManyToMany());

            this.TableName(x => x.Accounts, _TABLE_NAME + "_2ACCS");

            // SortBy is given only its table name, RCNREP_2SRTBY, with no Set call here.
            this.TableName(x => x.SortBy, _TABLE_NAME + "_2SRTBY");
        }
    }
}
