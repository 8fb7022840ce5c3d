using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// NHibernate mapping for entity Account2Cash
    /// </summary>
    public class Account2CashNhibMap : EntityExtenderNhibMap<Account2Cash, AccountBaseCompany, long>
    {
        public Account2CashNhibMap()
        {             
            MappingConvention.TableName<Account2Cash>(this, "CSH2ACC");
            // not saved in db             
            MappingConvention.NotMapped<Account2Cash, AccLockState>(this, x => x.LockState);
            MappingConvention.NotMapped<Account2Cash, string>(this, x => x.Name);
            // The account is read as the account it is, not as a proxy of its base type (a treasury transfer's credit side casts it to Account)
            ManyToOne(x => x.Master, m => m.Lazy(LazyRelation.NoLazy));
            #region cache strategy
            // ReadWrite cache usage means cached rows are updated together with changes made
            // through NHibernate.
            Cache(c => c.Usage(CacheUsage.ReadWrite));
            #endregion
        }
    }
}
