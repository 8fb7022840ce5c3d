/*
 * Maps outstanding-portlet filter entities with NHibernate by-code mapping, naming each filter
 * collection's join table after the base table. Companies, portfolios, folders and initial
 * accounts become read-write cached many-to-many sets owned by the filter; the other five
 * collections only get a table name here.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.Tech.BL.Security.Rights;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    public abstract class DiOutstandingFilterBaseMapper<TFltrBase, TRights> : DiPortletFilterBaseNhibMap<TFltrBase, TRights>
        where TRights : BasePortletRights<TFltrBase>
        where TFltrBase : DiOutstandingFilterBase<TRights, TFltrBase>
    {
        /// <summary>
        /// Each join table name is the base name plus a suffix; for example "FLT" gives "FLT_2CMP"
        /// for companies.
        /// </summary>
        protected DiOutstandingFilterBaseMapper(string _TABLE_NAME) : base(_TABLE_NAME)
        {
            this.TableName(x => x.Companies, _TABLE_NAME + "_2CMP");
            // Inverse(false) makes the filter side write the link rows when the set changes.
            this.Set(x => x.Companies, prop => { prop.Inverse(false); prop.Cache(m => m.Usage(CacheUsage.ReadWrite)); },
                x => x.ManyToMany());

            this.TableName(x => x.Portfolios, _TABLE_NAME + "_2PRTF");
            this.Set(x => x.Portfolios, prop => { prop.Inverse(false); prop.Cache(m => m.Usage(CacheUsage.ReadWrite)); },
                x => x.ManyToMany());

            this.TableName(x => x.Folders, _TABLE_NAME + "_2FLDR");
            this.Set(x => x.Folders, prop => { prop.Inverse(false); prop.Cache(m => m.Usage(CacheUsage.ReadWrite)); },
                x => x.ManyToMany());
            this.TableName(x => x.InitialAccs, _TABLE_NAME + "_2ACCS");

            this.Set(x => x.InitialAccs, prop => { prop.Inverse(false); prop.Cache(m => m.Usage(CacheUsage.ReadWrite)); },
                x => x.ManyToMany());

            // These five collections get no Set call in this constructor, so their inverse and
            // cache settings are not chosen here.
            this.TableName(x => x.Dimension, _TABLE_NAME + "_2DMNS");
            this.TableName(x => x.Categories, _TABLE_NAME + "_2CTGR");
            this.TableName(x => x.RateTypes, _TABLE_NAME + "_2RTTS");
            this.TableName(x => x.SubCategories, _TABLE_NAME + "_2TRNT");
            this.TableName(x => x.Statuses, _TABLE_NAME + "_2STTS");

        }
    }
}
