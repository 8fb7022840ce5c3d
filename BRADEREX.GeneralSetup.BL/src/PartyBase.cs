/*
 * Defines the base party entity with type, code, description, notes and timestamps, along with its
 * NHibernate mapping, a generic validator and a generic abstract subclass that adds sets of
 * identifiers, addresses and network addresses. The generic subclass fixes PartyType from its own
 * type argument and exposes each set through EventedCollectionExtensions, which receives the
 * owning instance. The mapping makes PartyType and Code one unique key, and the validator checks
 * that same pair, requires Code and Description, limits Description to 125 characters to match the
 * column, and allows at most one Main element in each set.
 */
using NHibernate.Envers.Configuration.Attributes;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator;
using NHibernate.Validator.Cfg.Loquacious;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Envers;

namespace BRADEREX.GeneralSetup.BL
{
    ///<summary>
    ///Класс "Базовый контрагент"
    ///</summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("PartyBase", typeof(SR))]
    [ClassId("22FEC417-B9DF-45AE-AF88-5339091142DA")]
    [LookupEntity(false)]
    [EntityCategory(typeof(UndefinedCategory))]
    public class PartyBase : EntityWithWarnAndXEye<int>, IListEntity, IEntityWithCode, IPartyBase, IModificationTimeStamps
    {
        ///<summary>
        ///Тип организации
        ///</summary>
        public virtual PartyType PartyType { get; protected set; }

        ///<summary>
        ///Код
        ///</summary>
        public virtual string Code { get; set; }

        ///<summary>
        ///Краткое наименование
        ///</summary>
        public virtual string Description { get; set; }

        ///<summary>
        ///Примечание
        ///</summary>
        public virtual string Notes { get; set; }

        /// <summary>
        /// Part of IModificationTimeStamps, as is ModificationDateTime; this class never assigns
        /// either of them.
        /// </summary>
        public virtual DateTime CreationDateTime { get; set; }

        public virtual DateTime ModificationDateTime { get; set; }
    }

    ///<summary>
    ///Маппинг для <c>PartyBase</c>
    ///</summary>
    public class PartyBaseNhibMap : ClassMapping<PartyBase>
    {
        public PartyBaseNhibMap()
        {
            this.TableName("PARTY_BASE");
            this.TablePKColName("PARTY_ID");
            // The length of 125 matches the MaxLength(125) rule in PartyBaseValidator, so change
            // both together.
            this.Property(x => x.Description, map => map.Length(125));
            this.CodeNotNaturalId(x => x.Code);
            // PartyType and Code share the unique key UNQ_CODE, which forms one composite
            // constraint: two parties of the same type both coded 001 violate it, while the same
            // code on two different types does not.
            this.Property(x => x.PartyType, cm => cm.UniqueKey("UNQ_CODE"));
            // This second customization of Code adds it to the UNQ_CODE key together with
            // PartyType.
            this.Property(x => x.Code, cm => cm.UniqueKey("UNQ_CODE"));
            this.Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }

    ///<summary>
    ///Базовый валидатор для <c>PartyBase</c>
    ///</summary>
    public class PartyBaseValidator<TCounterParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress> : ValidationDefEx<TCounterParty>
        where TCounterParty : PartyBase<TCounterParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress>
        where TOrganizationIdentifier : OrganizationIdentifier<int, TCounterParty>
        where TOrganizationAddress : OrganizationAddress<int, TCounterParty>
        where TNetAddress : NetAddress<long, TCounterParty>
    {
        public PartyBaseValidator()
        {
            Expression<Func<TCounterParty, string>> codeGetter = x => x.Code;
            Define(codeGetter).NotNullableAndNotEmpty();
            // Declares Code unique together with PartyType, mirroring the UNQ_CODE key in the
            // mapping.
            DefineUniqueIndex(x => x.Code, "PartyType");

            Expression<Func<TCounterParty, string>> descriptionGetter = x => x.Description;
            Define(descriptionGetter)
                .NotNullableAndNotEmpty()
                .And.MaxLength(125);

            Expression<Func<TCounterParty, IEnumerable<TOrganizationIdentifier>>> identifiersGetter = x => x.Identifiers;
            // A null set passes; otherwise Count(i => i.Main) must be 0 or 1, so two identifiers
            // with Main set fail with the hasOneMain message, and HasValidElements then validates
            // each element.
            Define(identifiersGetter)
                .Satisfy(s => s == null || s.Count(i => i.Main) <= 1).WithMessage("{validator.hasOneMain}")
                .And
                .HasValidElements();

            Expression<Func<TCounterParty, IEnumerable<TOrganizationAddress>>> organizationAddressGetter = x => x.Addresses;
            // Addresses follow the same rule: null passes, and more than one Main element fails.
            Define(organizationAddressGetter)
                .Satisfy(s => s == null || s.Count(i => i.Main) <= 1).WithMessage("{validator.hasOneMain}")
                .And
                .HasValidElements();

            Expression<Func<TCounterParty, IEnumerable<TNetAddress>>> netAddressGetter = x => x.NetAddresses;
            // Network addresses follow the same rule; their key type is long rather than int.
            Define(netAddressGetter)
                .Satisfy(s => s == null || s.Count(i => i.Main) <= 1).WithMessage("{validator.hasOneMain}")
                .And
                .HasValidElements();
        }
    }

    ///<summary>
    ///Базовый класс "Контрагент"
    ///</summary>
    [NotEntity]
    public abstract class PartyBase<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress> :
        PartyBase, IPartyBase<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress>
        where TParty : PartyBase<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress>
        where TOrganizationIdentifier : OrganizationIdentifier<int, TParty>
        where TOrganizationAddress : OrganizationAddress<int, TParty>
        where TNetAddress : NetAddress<long, TParty>
    {
        ///<summary>
        ///Тип организации
        ///</summary>
        public override PartyType PartyType { get; protected set; } = PartyTypes.Get(typeof(TParty));

        /// <summary>
        /// Backing set for Identifiers, paired with the wrapper field below; both are passed by
        /// ref, so the helper may assign either one.
        /// </summary>
        private ISet<TOrganizationIdentifier> _identifiers;
        private EventedSetWrapper<TOrganizationIdentifier> _wrappedIdentifiers;
        ///<summary>
        ///Идентификаторы
        ///</summary>
        public virtual ISet<TOrganizationIdentifier> Identifiers
        {
            get
            {
                // Casting this to TParty works only when a subclass passes itself as TParty; any
                // other type argument makes the cast throw InvalidCastException.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TOrganizationIdentifier, int, TParty>(ref _identifiers, ref _wrappedIdentifiers, (TParty)this);
            }
            // A new set is not stored directly but passed to SetContainer, together with both
            // backing fields by ref and the owner.
            set { EventedCollectionExtensions.SetContainer(ref _identifiers, ref _wrappedIdentifiers, value, this); }
        }

        private ISet<TOrganizationAddress> _addresses;
        private EventedSetWrapper<TOrganizationAddress> _wrappedAdresses;
        ///<summary>
        ///Адреса
        ///</summary>
        public virtual ISet<TOrganizationAddress> Addresses
        {
            get
            {
                // Same pattern as Identifiers, with an int key.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TOrganizationAddress, int, TParty>(ref _addresses, ref _wrappedAdresses, (TParty)this);
            }
            set { EventedCollectionExtensions.SetContainer(ref _addresses, ref _wrappedAdresses, value, this); }
        }

        private ISet<TNetAddress> _netAddresses;
        private EventedSetWrapper<TNetAddress> _wrappedNetAdresses;
        ///<summary>
        ///Сетевые адреса
        ///</summary>
        public virtual ISet<TNetAddress> NetAddresses
        {
            get
            {
                // The key type argument here is long, matching the NetAddress<long, TParty>
                // constraint, while identifiers and addresses use int.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TNetAddress, long, TParty>(ref _netAddresses, ref _wrappedNetAdresses, (TParty)this);
            }
            set { EventedCollectionExtensions.SetContainer(ref _netAddresses, ref _wrappedNetAdresses, value, this); }
        }
    }
}
