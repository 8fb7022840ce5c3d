/*
 * Declares the discount transaction and the companion classes built around it, in the same shape
 * as the bond credit file: an entity with attachments, persistence maps, validators, rights, tree
 * comparers, repository, business logic, export/import fields, user-defined fields and fee,
 * penalty, tax and file store children. Almost every class only closes a generic base over the
 * five discount types, so behaviour is inherited. Table names all derive from the constants on
 * DiscountNHibMap. DiscountBL gives the same financing and variable-rate answers as BondCreditBL
 * but its own cash-flow origin.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule.ShortTerm;

namespace RALRENEX.BL.Data.Transactions.ShortTerm.Financing
{
    /// <summary>
    /// Discount entity with its own schedule, tax, fee and penalty types and an attachment set;
    /// EntityCategory order value 40 is the highest of the three entities in this document.
    /// </summary>
    [ClassIdAttribute("86548802-8264-4ECE-83E6-FB5BF4E7843A")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("Discount", typeof(SR))]
    [LookupEntity(false)]
    [EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 40)]
    public class Discount : ShortTermTransaction<Discount, DiscountSchedule, DiscountTax, DiscountFee, DiscountPenalty>,IEntityWithAttachments<DiscountFileStore>
    {
        /// <summary>
        /// Not serialized by Newtonsoft because of JsonIgnore. Reads go through
        /// ConfigureRelationForMasterDetail and writes through SetContainer; both receive _files
        /// and _wrappedFiles by ref plus this, so the helper may replace the fields and ties the
        /// set to this discount.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual ISet<DiscountFileStore> Files
        {
            get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<DiscountFileStore, Int64, Discount>(ref _files, ref _wrappedFiles, this); }
            set { EventedCollectionExtensions.SetContainer<DiscountFileStore, Discount>(ref _files, ref _wrappedFiles, value, this); }
        }

        /// <summary>
        /// The two fields travel together into every Files call; leave them to the helper rather
        /// than assigning either one elsewhere.
        /// </summary>
        private ISet<DiscountFileStore> _files;
        private EventedSetWrapper<DiscountFileStore> _wrappedFiles;

        /// <summary>
        /// Forces bullet maturity periodicity on every new discount; Interests and
        /// Interests.MaturityDates must already be non-null once the base constructor finishes, or
        /// this line throws.
        /// </summary>
        public Discount()
        {
            Interests.MaturityDates.Periodicity = TrnPeriodicity.Bullet;
        }
   }

    public class DiscountJSONImportExportProcessor : ShortTermJSONImportExportProcessor<Discount, DiscountSchedule, DiscountTax, DiscountFee, DiscountPenalty>
    {
    }

    [ClassIdAttribute("133FC3F0-DF38-4D29-8F46-C24F66A97BF4")]
    public class DiscountRights : CrudRights<Discount>
    {
        public override string NodeName
        {
            get { return SR.Discount; }
        }
    }

    public class DiscountRightDef : RepositoryFunctionalRightDef<Discount, Int64, IRepositoryExtended<Discount, Int64>, DiscountRights>
    {
    }

    public class DiscountNHibMap : ShortTermTransactionNHibMap<Discount, DiscountSchedule, DiscountTax, DiscountFee, DiscountPenalty>
    {
        /// <summary>
        /// "DC" is handed to the base map and reused by the fee, penalty and tax maps; the prefix
        /// feeds only the file store map, where "DC_" + "FILESTORE" yields table DC_FILESTORE and
        /// "DC_" + "FILES_ID" yields key column DC_FILES_ID.
        /// </summary>
        public const string TABLE_NAME = "DC";
        public const string TABLE_PREFIX = "DC_";

        public DiscountNHibMap()
            : base(TABLE_NAME)
        {
        }
    }

    public class DiscountValidator : ShortTermTransactionValidator<Discount, DiscountSchedule, DiscountTax, DiscountFee, DiscountPenalty>
    {
    }

    public class DiscountTreeComparer : ShortTermTransactionTreeComparer<Discount, DiscountSchedule, DiscountTax, DiscountFee, DiscountPenalty>
    {
        protected override void Init()
        {
            // The base groups are built first; the new group containing just Files is then
            // registered after them.
            base.Init();
            //Attachments		
            EntityTreeSortGroup<Discount> lastGr = new EntityTreeSortGroup<Discount>();
            lastGr.AddProperty(e => e.Files);
            AddAfterOtherGroup(lastGr);
        }
    }

    public class DiscountRepository : ShortTermTransactionRepository<Discount, DiscountSchedule, DiscountTax, DiscountFee, DiscountPenalty>
    {
        /// <summary>
        /// Both arguments stay Lazy when handed to the base; nothing here forces their values.
        /// </summary>
        public DiscountRepository(Lazy<IInterestRateRepository> interestRateRepo, Lazy<IDITransactionBaseBL<Discount, DiscountSchedule>> dITrnBL)
            : base(interestRateRepo, dITrnBL)
        {
        }
    }

    public class DiscountBL : ShortTermTrnBL<Discount, DiscountSchedule, DiscountTax, DiscountFee, DiscountPenalty>
    {
        public DiscountBL(Lazy<IRepository<CashFlow, Int64>> cashFlowRepo,
                            Lazy<IRepository<Account2Cash, Int64>> acc2CashRepo,
                            Lazy<IEntityEnumeratorBL> trnEnumBL)
            : base(cashFlowRepo, acc2CashRepo, trnEnumBL)
        {
        }

        /// <summary>
        /// Discount counts as financing, matching BondCreditBL and unlike TermDepositBL.
        /// </summary>
        public override bool IsFinancing()
        {
            return true;
        }

        protected override IOriginInstance GetCashFlowOrigin()
        {
            // Origin specific to discount; BondCreditBL and TermDepositBL return other
            // StatementOriginDI members.
            return StatementOriginDI.Discount;
        }
        /// <summary>
        /// Returns false, the same as BondCreditBL.
        /// </summary>
        protected override bool IsPredeterminedFlagForVariableRate()
        {
            return false;
        }
    }

    public class Discount_Editability : BaseTransactionDI_Editability<Discount>
    {
    }

    public class DiscountExportImportFields : BaseTermTransactionExportImportFields<Discount, ShortTermTransactionSetup>
    {
        public DiscountExportImportFields()
        {
            // Only Interests.OPMinusAmort is removed, with the Exp option; the rest of the field
            // list is inherited unchanged.
            Exclude(e => e.Interests.OPMinusAmort, ImpExpPropExcuded.Exp);
        }
    }

    [ClassIdAttribute("9A9059B7-E284-4A4D-A4F4-B61083E99892")]
    public class DiscountUDF : EntityUDF<Discount, Int64>
    {
    }

    public class DiscountUDFNhibMap : EntityUDFNhibMap<DiscountUDF, Discount, Int64>
    {
    }

    public class DiscountUDFValidator : EntityUDFValidator<DiscountUDF, Discount, Int64>
    {
    }

    [ClassIdAttribute("DBC107BE-8D66-42CD-A6FC-4DE9BCB6EB18")]
    [DisplayResource(typeof(SR))]
    public class DiscountFee : FlatFeeBase<Discount>
    {
    }

    public class DiscountFeeNhibMap : FeeBaseNhibMap<DiscountFee, Discount>
    {
        /// <summary>
        /// Penalty and tax maps below pass the same DiscountNHibMap.TABLE_NAME to their bases.
        /// </summary>
        public DiscountFeeNhibMap() : base(DiscountNHibMap.TABLE_NAME) { }
    }

    public class DiscountFeeValidator : FeeBaseValidator<DiscountFee, Discount>
    {
    }

    public class DiscountFeeTreeComparer : FlatFeeBaseTreeComparer<DiscountFee, Discount>
    {
    }

    public class DiscountFieldsConfig : ShortTermTrnFieldsConfig<Discount, DiscountSchedule, DiscountTax, DiscountFee, DiscountPenalty>
    {
    }

    /// <summary>
    /// Discount attachment entity; it takes its display resource from the general-setup SR and its
    /// entity name from this namespace's SR.
    /// </summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR))]
	[DisplayEntityName("DiscountFileStore", typeof(SR))]
	[ClassId("24ED810E-EB5D-4B3F-B4E2-33D68E5D40F3")]
    public class DiscountFileStore : BaseFileStore<Discount>
	{
	}

	public class DiscountFileStoreNhibMap : BaseFileStoreNhibMap<DiscountFileStore, Discount>
	{
		public DiscountFileStoreNhibMap()
		{
            // This map names its table and primary-key column directly instead of passing
            // TABLE_NAME to a base constructor as the fee, penalty and tax maps do.
            this.TableName(DiscountNHibMap.TABLE_PREFIX + "FILESTORE");
            this.TablePKColName(DiscountNHibMap.TABLE_PREFIX + "FILES_ID");
		}
	}

	public class DiscountFileStoreValidator : BaseFileStoreValidator<DiscountFileStore>
	{
	}

	[ClassIdAttribute("E839E39D-81E5-4BD4-AEC9-4FDF55885144")]
    [DisplayResource(typeof(SR))]
    public class DiscountPenalty : PenaltyBase<Discount>
    {
    }

    public class DiscountPenaltyNhibMap : PenaltyBaseNhibMap<DiscountPenalty, Discount>
    {
        public DiscountPenaltyNhibMap() : base(DiscountNHibMap.TABLE_NAME) { }
    }

    public class DiscountPenaltyValidator : PenaltyBaseValidator<DiscountPenalty, Discount>
    {
    }

    [ClassIdAttribute("96874253-490F-4061-B63F-9A9CDD8CB199")]
    [DisplayResource(typeof(SR))]
    public class DiscountTax : TaxBase<Discount>
    {
    }

    public class DiscountTaxNhibMap : TaxBaseNhibMap<DiscountTax, Discount>
    {
        public DiscountTaxNhibMap() : base(DiscountNHibMap.TABLE_NAME) { }
    }

    public class DiscountTaxValidator : TermTrnTaxValidator<DiscountTax, Discount>
    {
    }
}
