/*
 * Defines the persisted account-number format entity, which holds IBAN, BBAN and free-form mask
 * strings along with a country, a per-country default flag and a priority. The file also wires the
 * entity into the framework: a full-text field container, CRUD rights with a repository right
 * definition, an NHibernate mapping with a read-write cache, an entity configuration, and a tree
 * comparer. ToJson serializes through AccountFormatModel, so every stored mask is parsed whenever
 * the entity is serialized.
 */
using BRADEREX.GeneralSetup.BL.Modularity;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    [DisplayResource(typeof (SR))]
    [DisplayEntityName("AccountFormat", typeof(SR))]
    [ClassId("9226DBF4-67B0-4AE9-92B4-B28949DFBA9C")]
    [LookupEntity(false)]
    [EntityCategory(typeof(TypeCategoryStp), EntityUsage.AllPossible, false, 40)]
    public class AccountFormat : EntityWithWarnAndXEye<short>, IListEntity
    {
        public const string DEF_FREE = "DEF-FREE";

        public virtual string Code { get; set; }

        public virtual string Description { get; set; }

        public virtual string Notes { get; set; }

        public virtual Country Country { get; set; }

        public virtual bool DefaultForCountry { get; set; }

        /// <summary>
        /// Complex mask text in the Name[Count,Mask] syntax that
        /// AccountFormatModel.ParseComplexMask reads. A null or empty value means the format
        /// defines no IBAN layout, and the model then reports an IBAN length of zero. BBANFormat
        /// and FreeFormat use the same syntax.
        /// </summary>
        public virtual string IBANFormat { get; set; }

        public virtual string BBANFormat { get; set; }

        public virtual string FreeFormat { get; set; }

        [PropertyHint("AccountFormat_IbanIndependent_Hint", typeof(SR))]
        public virtual bool IbanIndependent { get; set; }
        
        public virtual bool FreeFormSupported { get; set; }

        public virtual short Priority { get; set; }

        /// <summary>
        /// The AccountFormatModel constructor parses all three masks, so an invalid mask throws
        /// InvalidAccountIdFormatException here and no JSON is produced.
        /// </summary>
        public virtual string ToJson() => JSON.ToJson(new AccountFormatModel(this), true, true, 10, false, true, true, false, true);
    }

    public class AccountFormatFTFields : FullTextFieldsContainer<AccountFormat>
    {
    }

    [ClassId("085684C7-0D9E-400A-B6F4-16965771E426")]
    public class AccountFormatRights : CrudRights<AccountFormat>
    {
        public override string NodeName => SR.AccountFormat;
    }

    public class AccountFormatRightDef : RepositoryFunctionalRightDef<AccountFormat, short, IRepositoryExtended<AccountFormat, short>, AccountFormatRights>
    {
    }

    public class AccountFormatNhibMap : ClassMapping<AccountFormat>
    {
        public AccountFormatNhibMap()
        {
            // Maps the entity to the ACCFMT table; properties not listed here fall back to the
            // conformist mapping's defaults.
            this.TableName("ACCFMT");
            // A read-write second-level cache lets the cached copies stay consistent when format
            // rows are updated.
            Cache(c => { c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite); });
        }
    }

    public class AccountFormatConfiguration : EntityConfiguration<AccountFormat>
    {
        protected override void Initialize()
        {
            Define(c => c.Code).SetExcludeFromBatchUpdate();
        }
    }

    public class AccountFormatTreeComparer : EntityTreeComparer<AccountFormat>
    {
        protected override void Init()
        {
            // Lists the properties the tree comparer compares, in this order, and registers the
            // group ahead of the comparer's other group; Code and Description are not in the list.
            var sortUnspecified = new EntityTreeSortGroup<AccountFormat>();

            sortUnspecified.AddProperty(e => e.Notes);
            sortUnspecified.AddProperty(e => e.Country);
            sortUnspecified.AddProperty(e => e.DefaultForCountry);
            sortUnspecified.AddProperty(e => e.Priority);
            sortUnspecified.AddProperty(e => e.BBANFormat);
            sortUnspecified.AddProperty(e => e.IbanIndependent);
            sortUnspecified.AddProperty(e => e.IBANFormat);
            sortUnspecified.AddProperty(e => e.FreeFormSupported);
            sortUnspecified.AddProperty(e => e.FreeFormat);

            AddBeforeOtherGroup(sortUnspecified);
        }
    }
}
