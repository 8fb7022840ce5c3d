/*
 * Provides an abstract NHibernate by-code mapping base for portlet filter entities whose filter
 * type carries a rights container. The constructor passes the base table name to the inherited
 * mapping, then maps three many-to-many sets, each to its own table named from the base table plus
 * a suffix. Each set is the owning side and uses read-write collection caching. ReportCcy and
 * ReferenceCcy also receive derived table names.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using NHibernate;
using NHibernate.Mapping.ByCode;
using RALRENEX.BL.Setup.Parties;
using BRADEREX.GeneralSetup.BL;

namespace RALRENEX.BL.Data.Portlets
{
    public abstract class
        DiPortletFilterBaseNhibMap<TFltrBase, TRights> :
            EntityProjectionSettingParametersNhibMap<TFltrBase>
        where TFltrBase : DiPortletFilterBase<TRights>
        where TRights : FunctionalRightsContainer
    {
        protected DiPortletFilterBaseNhibMap(string tableName)
            : base(tableName)
        {
            // The table name is built by appending a suffix, so a base table "FLT" gives
            // "FLT_2CNTR".
            this.TableName(x => x.ConterParties, tableName + "_2CNTR");

            Set(x => x.ConterParties, prop =>
                                      {
                                          // Inverse(false) makes this side own the association, so
                                          // NHibernate writes the join-table rows from this
                                          // collection.
                                          prop.Inverse(false);
                                          prop.Cache(m => m.Usage(CacheUsage.ReadWrite));
                                      }, x => { x.ManyToMany(); });

            this.TableName(x => x.Intermediaries, tableName + "_2INRM");

            Set(x => x.Intermediaries, prop =>
                                       {
                                           prop.Inverse(false);
                                           prop.Cache(m => m.Usage(CacheUsage.ReadWrite));
                                       }, x => { x.ManyToMany(); });

            this.TableName(x => x.TrnCurrencies, tableName + "_2CURR");

            Set(x => x.TrnCurrencies, prop =>
            {
                prop.Inverse(false);
                prop.Cache(m => m.Usage(CacheUsage.ReadWrite));
            }, x => { x.ManyToMany(); });

            // These two members receive only a derived table name here, with no Set mapping in
            // this constructor.
            this.TableName(x => x.ReportCcy, tableName + "_2REP_CCY");
            this.TableName(x => x.ReferenceCcy, tableName + "_2REF_CCY");
        }
    }
}
