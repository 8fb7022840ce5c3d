/*
 * Defines the account entity hierarchy together with its NHibernate mapping, validation rules and
 * tree-comparison setup. AccountBase holds the shared account data in table ACC_ROOT. Owner-typed
 * subclasses derive their owner party type from the generic argument. Joined-subclass maps store
 * each concrete account in its own table that shares the ACC_ID key. The validator's uniqueness of
 * Code per owner type mirrors the composite UNQ_CODE database key.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;
using Newtonsoft.Json;

namespace BRADEREX.GeneralSetup.BL
{
    [DisplayResource(typeof(SR))]
    [ClassId("C01929A8-1FAF-4DDC-973B-4CA23B41A0B0")]
    [MappingGroup("Accounts")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false)]
    public class AccountBase : EntityWithWarnAndXEye<long>, IAccount, IEntityWithAttachments<AccFileStore>, IModificationTimeStamps
    {
        /// <summary>
        /// The setter is protected; the owner-typed subclass overrides this property to initialise
        /// it from its party type parameter.
        /// </summary>
        public virtual PartyType AccOwnerType { get; protected set; }

        public virtual String Code { get; set; }

        public virtual String Description { get; set; }

        public virtual String Notes { get; set; }

        public virtual Currency Currency { get; set; }

        public virtual DateTime? CloseDate { get; set; }

        /// <summary>
        /// Backing set and its evented wrapper; both are handed to the helper methods by ref so
        /// they can be created or replaced in place.
        /// </summary>
        private ISet<AccFileStore> _files;
        private EventedSetWrapper<AccFileStore> _wrappedFiles;

        [JsonIgnore]
        public virtual ISet<AccFileStore> Files
        {
            get
            {
                // The account itself is passed as the master side of the master-detail relation
                // with its file entries.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<AccFileStore, long, AccountBase>(ref _files, ref _wrappedFiles, this);
            }
            set
            {
                EventedCollectionExtensions.SetContainer<AccFileStore, AccountBase>(ref _files, ref _wrappedFiles, value, this);
            }
        }

        public virtual DateTime CreationDateTime { get; set; }

        public virtual DateTime ModificationDateTime { get; set; }

        /// <summary>
        /// New accounts start active unless set otherwise.
        /// </summary>
        public virtual bool Active { get; set; } = true;
    }

    public class AccountBaseNhibMap : ClassMapping<AccountBase>
    {
        public const string MAPPING_GROUP = "Accounts";

        public AccountBaseNhibMap()
        {
            this.TableName("ACC_ROOT");
            this.TablePKColName("ACC_ID");
            this.CodeNotNaturalId(x => x.Code);
            // AccOwnerType and Code share the UNQ_CODE key name, forming one composite unique key,
            // so the same code may exist under different owner types.
            this.Property(x => x.AccOwnerType, cm => cm.UniqueKey("UNQ_CODE"));
            this.Property(x => x.Code, cm => cm.UniqueKey("UNQ_CODE"));
            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    [NotEntity]
    public abstract class AccountBase<TPartyAB> : AccountBase, IAccountWithOwner, IEntityActivable
    where TPartyAB : PartyBase
    {
        /// <summary>
        /// Evaluated per instance, so an AccountBase&lt;X&gt; always starts with
        /// PartyTypes.Get(typeof(X)).
        /// </summary>
        public override PartyType AccOwnerType { get; protected set; } = PartyTypes.Get(typeof(TPartyAB));

        [PropertyTypeDisplayNameAsPropDisplayName]
        public virtual TPartyAB AccOwner { get; set; }

        /// <summary>
        /// Exposes the typed owner as PartyBase; it holds no state of its own and is excluded from
        /// the joined mapping.
        /// </summary>
        [JsonIgnore]
        public virtual PartyBase AccOwnerBase => AccOwner;

        public abstract bool CanActivate(out IList<string> reasonMessages);

        public abstract bool CanDeactivate(out IList<string> reasonMessages);
    }

    public class AccountBaseValidator<TAccount, TParty> : ValidationDefEx<TAccount>
        where TAccount : AccountBase<TParty>
        where TParty : PartyBase
    {
        public AccountBaseValidator()
        {
            Define(x => x.Code).NotNullableAndNotEmpty();
            // The uniqueness check on Code is scoped by AccOwnerType, matching the database unique
            // key.
            DefineUniqueIndex(x => x.Code, "AccOwnerType");
            Define(x => x.Currency).NotNullable();

            // Every owner-typed account must reference its owning party.
            Define(x => x.AccOwner).NotNullable();
        }
    }

    public abstract class AccountBaseJoinedNhibMap<TAccount, TId> : JoinedSubclassMapping<TAccount>
        where TAccount : AccountBase, IEntity<TId>, IAccountWithOwner, IRealAccount
    where TId : IEquatable<TId>
    {
        protected AccountBaseJoinedNhibMap(String tableName, string reserved)
        {
            this.TableName(tableName);
            // Uses the same key column as ACC_ROOT, so each subclass row joins to its root row by
            // ACC_ID.
            this.TablePKColName("ACC_ID");
            // These members are excluded from the subclass table's column mapping.
            this.NotMapped(x => x.AccOwnerBase);
            this.NotMapped(x => x.AccountIdValue);
            this.NotMapped(x => x.AccountIdType);
            this.NotMapped(x => x.IdentifiersGroups);
            this.NotMapped(x => x.LockState);
        }
    }

    public abstract class AccountBaseTreeComparer<TAcc> : EntityTreeComparer<TAcc>
        where TAcc : AccountBase
    {
        /// <summary>
        /// Main properties are ordered before all other properties, and technical ones such as
        /// attached files after them.
        /// </summary>
        protected override void Init()
        {
            var mainGrp = new EntityTreeSortGroup<TAcc>();
            this.ConfigureMainGrp(mainGrp);
            this.AddBeforeOtherGroup(mainGrp);

            var techGrp = new EntityTreeSortGroup<TAcc>();
            this.ConfigureTechGrp(techGrp);
            this.AddAfterOtherGroup(techGrp);
        }

        protected virtual void ConfigureMainGrp(EntityTreeSortGroup<TAcc> mainGrp)
        {
            if (mainGrp == null)
            {
                throw new ArgumentNullException(nameof(mainGrp));
            }

            mainGrp.AddProperty(e => e.Notes);
            mainGrp.AddProperty(e => e.Currency);
        }

        protected virtual void ConfigureTechGrp(EntityTreeSortGroup<TAcc> techGrp)
        {
            if (techGrp == null)
            {
                throw new ArgumentNullException(nameof(techGrp));
            }

            techGrp.AddProperty(e => e.Files);
        }
    }

    /// <summary>
    /// Closed form of the comparer for plain AccountBase, using the base main and technical groups
    /// unchanged.
    /// </summary>
    public class AccountBaseTreeComparer : AccountBaseTreeComparer<AccountBase>
    {
    }

    public abstract class AccountBaseTreeComparer<TAcc, TPartyAB> : AccountBaseTreeComparer<TAcc>
        where TAcc : AccountBase<TPartyAB>
        where TPartyAB : PartyBase
    {
        /// <summary>
        /// This replaces the base main group rather than extending it, so Notes and Currency are
        /// listed again, with the owner type and owner placed between them.
        /// </summary>
        protected override void ConfigureMainGrp(EntityTreeSortGroup<TAcc> mainGrp)
        {
            if (mainGrp == null)
            {
                throw new ArgumentNullException(nameof(mainGrp));
            }

            mainGrp.AddProperty(e => e.Notes);
            mainGrp.AddProperty(e => (object)e.AccOwnerType);
            mainGrp.AddProperty(e => e.AccOwner);
            mainGrp.AddProperty(e => e.Currency);
        }
    }
}
