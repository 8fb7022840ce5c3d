/*
 * Defines the Bank party entity: identifiers, addresses and net addresses inherited from
 * PartyBase, plus a country, a read-only Name and a many-to-many set of bank groups. It also holds
 * the classes that plug Bank into the platform: rights, an NHibernate joined-subclass mapping,
 * tree sorting, user-defined fields, configuration, Excel field rules and JSON import/export.
 * During JSON import, the processor replaces each reference the bank points to with an existing
 * entity found by code or id. Each child row is reset to id 0 before it is saved.
 */
using System;
using System.Security.Cryptography;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Modularity;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Engine;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.BL.Serialization;

namespace BRADEREX.GeneralSetup.BL
{
    #region Bank
    /// <summary>
    /// Банк
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("Bank", typeof(SR))]
    [ClassId("9852DC57-2EB4-4D1A-B0C7-38DD83C492B4")]
    [LookupEntity(false)]
    [EntityCategory(typeof(BnkDataCategoryStp),
        EntityUsage.AllPossible)]
    public class Bank : PartyBase<Bank,OrganizationIdentifierB, OrganizationAddressB, NetAddressB>, 
                            ISelectByEntity
         
    {
        /// <summary>
        /// Страна
        /// </summary>
        public virtual Country Country { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public virtual String Name
        { 
            get
            {
                // Name is simply the bank's Code. It is excluded from the mapping, so nothing
                // separate is stored for it.
                return Code;   
            }
        }

        /// <summary>
        /// The raw set and the evented wrapper around it are kept as a pair, and both are passed by
        /// reference to the helper methods below.
        /// </summary>
        private ISet<BankGroup> _groups;
        private EventedSetWrapper<BankGroup> _wrapedGroups;

        /// <summary>
        /// Группы
        /// </summary>
        public virtual ISet<BankGroup> Groups
        {
            get
            {
                // Returns the groups through the evented wrapper, naming BankGroup.Entities as the
                // opposite side of the many-to-many relation.
                return EventedCollectionExtensions.ConfigureRelationForPureMN(ref _groups, ref _wrapedGroups, this, x => x.Entities);
            }
            set
            {
                // Assigning a new set goes through SetContainer, so the wrapper field is updated
                // along with the raw set.
                EventedCollectionExtensions.SetContainer(ref _groups, ref _wrapedGroups, value, this);
            }
        }
    }

    public class BankFTFields : FullTextFieldsContainer<Bank>
    {

    }

    [ClassId("508E9ABA-291A-4C01-BFA0-BC7277D6EF5F")]
    public class BankRights : CrudRights<Bank>
    {
        public override string NodeName
        {
            get { return SR.Bank; }
        }
    }

    public class BankRightDef : RepositoryFunctionalRightDef<Bank, int, IRepositoryExtended<Bank, int>, BankRights>
    {
    }

    #endregion Bank

    #region BankNhibMap
    /// <summary>
    /// Маппинг сущности
    /// </summary>
    public class BankNhibMap : JoinedSubclassMapping<Bank>
    {
        public BankNhibMap()
            : base()
        {
            this.TableName("BNK");
            // Identifiers, addresses and net addresses are each stored in their own child table:
            // BNK_IDNT, BNK_ADDR and BNK_NADDR.
            this.TableName(x => x.Identifiers, "BNK_IDNT");
            this.TableName(x => x.Addresses, "BNK_ADDR");
            this.TableName(x => x.NetAddresses, "BNK_NADDR");
          
            this.NotMapped<Bank, string>(x => x.Name);
            // With Inverse(true), NHibernate does not write the link rows from the Bank side. The
            // association is persisted from the BankGroup side.
            this.Set(x => x.Groups, prop => prop.Inverse(true),
                    map => map.ManyToMany());
            
        }
    }
    #endregion

   
    #region BankTreeComparer
    public class BankTreeComparer : PartyBaseTreeComparer<Bank, OrganizationIdentifierB, 
        OrganizationAddressB, NetAddressB>
    {
        /// <summary>
        /// Throws on a null group, then sets the sort order: groups first, then the properties
        /// added by the base class, then country.
        /// </summary>
        protected override void ConfigureMainGrp(EntityTreeSortGroup<Bank> mainGrp)
        {
            if (mainGrp == null)
            {
                throw new ArgumentNullException("mainGrp");
            }
            
            mainGrp.AddProperty(e => e.Groups);

            base.ConfigureMainGrp(mainGrp);
            mainGrp.AddProperty(e => e.Country);
        }
    }
    #endregion //BankTreeComparer

    #region BankUDF & BankUDFNhibMap & BankUDFValidator
    [ClassId("C7876B76-93F9-4916-AF0F-103236FEF41E")]
    public class BankUDF : EntityUDF<Bank, int>
    {
    }
    /// <summary>
    /// Маппинг UDF
    /// </summary>
    public class BankUDFNhibMap : EntityUDFNhibMap<BankUDF, Bank, int> { }
    /// <summary>
    /// Валидатор UDF
    /// </summary>
    public class BankUDFValidator : EntityUDFValidator<BankUDF, Bank, int> { }
    #endregion

    #region BankConfiguration
    public class BankConfiguration : EntityConfiguration<Bank>
    {
        #region Overrides of EntityConfiguration<Bank>

        /// <summary>
        /// Initialize
        /// </summary>
        protected override void Initialize()
        {
            Define(c => c.Code).SetExcludeFromBatchUpdate();
        }
        #endregion //Overrides of EntityConfiguration<Bank>
    }
    #endregion

    #region BankExportImportFieldsConfig
    public class BankExportImportFieldsConfig : ExportImportFieldsConfig<Bank>
    {
        public BankExportImportFieldsConfig()
        {
            // Code and Description must be supplied. PartyType is excluded from the data but still
            // appears in the template as a control field.
            Required(c => c.Code);
            Required(c => c.Description);
            Exclude(c => c.PartyType, ImpExpPropExcuded.AddControlFieldToTemplate);
        }
    }
    #endregion //BankExportImportFieldsConfig

    public class BankSONExportImportConfiguration : JSONExportImportConfiguration<Bank>
    {
        /// <summary>
        /// init
        /// </summary>
        public override void Init()
        {
            // Banks can both be exported and imported as JSON.
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }

    public class BankJSONImportExportProcessor : JSONImportExportProcessor<Bank, int>
    {
        /// <summary>
        /// Called during JSON import to replace each entity the bank refers to with a resolved one.
        /// Country is matched by Id, groups and all child types by Code.
        /// </summary>
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<Bank, int> entityWithExtenders,
            JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            // importContext is checked first, so a null context throws ArgumentNullException even
            // when the entity is also missing.
            if (importContext == null) throw new ArgumentNullException("importContext");

            // A null entityWithExtenders and a master entity that is not a Bank both lead to the
            // same ArgumentException.
            var entity = entityWithExtenders?.MasterEntity as Bank;
            if (entity == null)
                throw new ArgumentException("entityWithExtenders has wrong MasterEntity", nameof(entityWithExtenders));

            entity.Country = importContext.ResolveEntity(entity.Country, c => c.Id, true);

            // The groups collection is resolved as a whole, with each group matched on its Code.
            importContext.ResolveCollection(entity, e => e.Groups, g => g.Code);

            entity.Addresses.ForEach(a =>
            {
                // As a company's (PartyBaseJSONImportExportProcessor): a new row, its type by Code, its country by Id.
                a.Id = 0;
                a.Addr.Type = importContext.ResolveEntity(a.Addr.Type, e => e.Code, true);
                a.Addr.Country = importContext.ResolveEntity(a.Addr.Country, e => e.Id, true);
            });

            entity.Identifiers.ForEach(a =>
            {
                // Identifiers are handled like addresses: the id is cleared and the identifier
                // type is resolved by Code.
                a.Id = 0;
                a.Identifier.Type = importContext.ResolveEntity(a.Identifier.Type, e => e.Code, true);
            });

            entity.NetAddresses.ForEach(a =>
            {
                // Net addresses are handled the same way: the id is cleared and the net-address
                // type is resolved by Code.
                a.Id = 0;
                a.Type = importContext.ResolveEntity(a.Type, e => e.Code, true);
            });
        }
    }
}
