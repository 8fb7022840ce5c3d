/*
 * Shared NHibernate by-code mapping for organization address entities: each concrete map passes
 * one table name, from which both the table and its key column are named, and read-write
 * second-level caching is turned on for the entity.
 */
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using NHibernate.Envers.Configuration.Attributes;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator;
using NHibernate.Validator.Cfg.Loquacious;
using System.Diagnostics.Contracts;

namespace BRADEREX.GeneralSetup.BL
{
    ///<summary>
    ///Маппинг для <c>OrganizationAddress</c>
    ///</summary>
    public class OrganizationAddressNhibMap<TAddress> : ClassMapping<TAddress> where TAddress : class, IOrganizationAddress
    {
        /// <summary>
        /// Protected, so only a derived map that supplies its own table name can create it.
        /// </summary>
        protected OrganizationAddressNhibMap(string tableName)
        {
            this.TableName(tableName);
            // The key column is the table name plus _ID, for example CMP_ADDR gives CMP_ADDR_ID.
            this.TablePKColName($"{tableName}_ID");
            this.Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }
}
