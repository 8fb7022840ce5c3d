/*
 * Maps AccountGroup for NHibernate to the ACCGRP table, with join tables ACCGRP_2_ACC and
 * ACCGRP_2_ACCI for its two member sets. Both sets are many-to-many with Inverse(false), so
 * changes on the group side write the join rows. The entity uses a read-write second-level cache.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountGroupNhibMap : ClassMapping<AccountGroup>
    {
        private const string ACCGRP = "ACCGRP";
        private const string _2_ACC = "_2_ACC";
        private const string _2_ACCI = "_2_ACCI";

        public AccountGroupNhibMap()
        {
            this.TableName(ACCGRP);
            this.TableName(x => x.Entities, ACCGRP + _2_ACC);
            this.TableName(x => x.EntitiesInterco, ACCGRP + _2_ACCI);

            this.Property(group => group.Code);
            this.Property(group => group.Description);

            this.Set(x => x.Entities, colmap => colmap.Inverse(false), map =>
            {
                map.ManyToMany();
            });
            this.Set(x => x.EntitiesInterco, colmap => colmap.Inverse(false), map =>
            {
                map.ManyToMany();
            });
            this.Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }
}
