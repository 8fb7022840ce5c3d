/*
 * Defines a versioned bank-account pool entity that groups cash accounts under a pivot account,
 * bank and intercompany chart, with debit and credit reconciliation rules, a transaction type and
 * ZBA settings. Around it are an empty full-text field container, CRUD rights named after the
 * pool, a right definition linking the pool, its repository and those rights, and an NHibernate
 * mapping to the ACCPL table. ZBA settings are exposed only through an evented wrapper built from
 * two private fields.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.BL.Validation;

using System.Collections.Generic;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using BRADEREX.Cash.BL.Modularity;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup
{
    [DisplayResource(typeof(SR)), DisplayEntityName("BankAccountsPool", typeof(SR))]
    [MiroLin.Tools.ClassIdAttribute("7876BD96-546F-4B40-8543-342EC512BF8A")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryCash), EntityUsage.AllPossible, false, 30)]
    public class BankAccountsPool : EntityVersioned<long>, IListEntity, ISelectByEntity
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual IntercoChart IntercoChart { get; set; }
        public virtual Bank Bank { get; set; }
        /// <summary>
        /// PivotAccount is a separate reference from the Accounts set, and nothing here requires it
        /// to be one of the pooled accounts.
        /// </summary>
        public virtual Account2Cash PivotAccount { get; set; }
        /// <summary>
        /// Initialised so a new pool starts with an empty account set.
        /// </summary>
        public virtual ISet<Account2Cash> Accounts { get; set; } = new HashSet<Account2Cash>();

        #region Master Board
        /// <summary>
        /// Raw backing set; the property reaches it only through the helper methods, which take it
        /// by ref so they can create or replace it.
        /// </summary>
        private ISet<ZBASetting> _zbaSettings;
        /// <summary>
        /// Evented wrapper returned by the getter, kept alongside the raw set so both can be
        /// refreshed together.
        /// </summary>
        private EventedSetWrapper<ZBASetting> _wrappedZbaSettings;
        public virtual ISet<ZBASetting> ZbaSettings
        {
            // The getter wraps the backing set so that added settings are tied to this pool as
            // their master.
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<ZBASetting, int, BankAccountsPool>(ref _zbaSettings, ref _wrappedZbaSettings, this);
            // Assignment goes through a helper that receives both fields and this pool, so the raw
            // set and its wrapper are replaced together.
            set => EventedCollectionExtensions.SetContainer<ZBASetting, BankAccountsPool>(ref _zbaSettings, ref _wrappedZbaSettings, value, this);
        }
        #endregion Master Board

        public virtual string PivotStringToSearch { get; set; }
        public virtual CashRcnRule DebitRule { get; set; }
        public virtual CashRcnRule CreditRule { get; set; }
        public virtual CashTransactionType TransactionType { get; set; }

        /// <summary>
        /// Name mirrors Code and is excluded from the mapping.
        /// </summary>
        public virtual string Name => Code;
    }

    /// <summary>
    /// Has no members; all of its full-text behaviour comes from the generic base for
    /// BankAccountsPool.
    /// </summary>
    public class BankAccountsPoolFTFields : FullTextFieldsContainer<BankAccountsPool>
    { }

    [MiroLin.Tools.ClassIdAttribute("1B294EE9-A494-464D-B06B-60397CC3D82F")]
    public class BankAccountsPoolRights : CrudRights<BankAccountsPool>
    {
        public override string NodeName => SR.BankAccountsPool;
    }
    /// <summary>
    /// Links the pool, its long key, the repository and the rights class, and adds nothing of its
    /// own.
    /// </summary>
    public class BankAccountsPoolRightDef : RepositoryFunctionalRightDef<BankAccountsPool, long, BankAccountsPoolRepository, BankAccountsPoolRights> { }

    public class BankAccountsPoolNhibMap : ClassMapping<BankAccountsPool>
    {
        public const string TABLE_NAME = "ACCPL";
        public BankAccountsPoolNhibMap()
        {
            this.TableName(TABLE_NAME);
            // Accounts are stored in the link table ACCPL_2_ACC.
            Set(x => x.Accounts, colmap =>
            {
                // Non-inverse, so saving the pool writes the link rows.
                colmap.Inverse(false);
            }, map => map.ManyToMany());
            // The lambda overload names the collection table, not the entity table.
            this.TableName(x => x.Accounts, "ACCPL_2_ACC");
            // ZBA settings are stored in ACCPL_S.
            this.TableName(x => x.ZbaSettings, "ACCPL_S");
            this.NotMapped(x => x.Name);
            // Pools use the read-write second-level cache.
            Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }
}
