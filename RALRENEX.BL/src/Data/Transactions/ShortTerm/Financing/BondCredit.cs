/*
 * Declares the bond credit transaction and its companion classes: the entity, persistence maps,
 * validators, rights, tree comparers, repository, business logic, export/import fields,
 * user-defined fields, and the fee, penalty, tax and attachment children. Most classes are empty
 * subclasses that close a generic short-term base over the same five type arguments, so their
 * behaviour lives in those bases. Every map takes its table naming from the two constants on
 * BondCreditNHibMap. The BL subclass answers three hooks with fixed values for this type.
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
    /// Bond credit entity, closed over its own schedule, tax, fee and penalty types, with file
    /// attachments through IEntityWithAttachments; its EntityCategory order value is 30, against 20
    /// for TermDeposit and 40 for Discount in this document.
    /// </summary>
    [ClassIdAttribute("F106B7F2-5090-4468-9E9E-1DEF97A8E357")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("BondCredit", typeof(SR))]
    [LookupEntity(false)]
    [EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 30)]
    public class BondCredit : ShortTermTransaction<BondCredit, BondCreditSchedule, BondCreditTax, BondCreditFee, BondCreditPenalty>,IEntityWithAttachments<BondCreditFileStore>
    {
        /// <summary>
        /// JsonIgnore keeps attachments out of Newtonsoft serialization of the entity. Both
        /// accessors delegate to EventedCollectionExtensions and pass the backing fields by ref, so
        /// the helper may assign them; this is passed as the owning master in the getter and as the
        /// container in the setter.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual ISet<BondCreditFileStore> Files
        {
            get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<BondCreditFileStore, Int64, BondCredit>(ref _files, ref _wrappedFiles, this); }
            set { EventedCollectionExtensions.SetContainer<BondCreditFileStore, BondCredit>(ref _files, ref _wrappedFiles, value, this); }
        }

        /// <summary>
        /// Raw set and its evented wrapper, handed to the helper as a pair in both accessors;
        /// changing either field directly bypasses the helper and can leave the two out of step.
        /// </summary>
        private ISet<BondCreditFileStore> _files;
        private EventedSetWrapper<BondCreditFileStore> _wrappedFiles;

        /// <summary>
        /// Each new bond credit starts with bullet periodicity for interest maturity dates. The
        /// assignment needs the base constructor to have created Interests and its MaturityDates,
        /// or it throws NullReferenceException.
        /// </summary>
        public BondCredit()
        {
            Interests.MaturityDates.Periodicity = TrnPeriodicity.Bullet;
        }
    }

    public class BondCreditJSONImportExportProcessor : ShortTermJSONImportExportProcessor<BondCredit, BondCreditSchedule, BondCreditTax, BondCreditFee, BondCreditPenalty>
    {
    }

    [ClassIdAttribute("464E81B1-FC5C-4077-B574-8F5CD7DD958D")]
    public class BondCreditRights : CrudRights<BondCredit>
    {
        public override string NodeName
        {
            get { return SR.BondCredit; }
        }
    }

    public class BondCreditRightDef : RepositoryFunctionalRightDef<BondCredit, Int64, IRepositoryExtended<BondCredit, Int64>, BondCreditRights>
    {
    }

    public class BondCreditNHibMap : ShortTermTransactionNHibMap<BondCredit, BondCreditSchedule, BondCreditTax, BondCreditFee, BondCreditPenalty>
    {
        /// <summary>
        /// TABLE_NAME goes to the base map and to the fee, penalty and tax maps; TABLE_PREFIX is
        /// used only by the file store map, so "BC_" + "FILESTORE" gives table BC_FILESTORE and
        /// "BC_" + "FILES_ID" gives key column BC_FILES_ID. Changing either constant renames what
        /// those maps expect in the database.
        /// </summary>
        public const string TABLE_NAME = "BC";
        public const string TABLE_PREFIX = "BC_";

        public BondCreditNHibMap()
            : base(TABLE_NAME)
        {
        }
    }

    public class BondCreditValidator : ShortTermTransactionValidator<BondCredit, BondCreditSchedule, BondCreditTax, BondCreditFee, BondCreditPenalty>
    {
    }

    public class BondCreditTreeComparer : ShortTermTransactionTreeComparer<BondCredit, BondCreditSchedule, BondCreditTax, BondCreditFee, BondCreditPenalty>
    {
        protected override void Init()
        {
            // base.Init() runs first so the base's sort groups exist before the attachment group,
            // holding only Files, is added after them.
            base.Init();
            //Attachments		
            EntityTreeSortGroup<BondCredit> lastGr = new EntityTreeSortGroup<BondCredit>();
            lastGr.AddProperty(e => e.Files);
            AddAfterOtherGroup(lastGr);
        }
    }

    public class BondCreditRepository : ShortTermTransactionRepository<BondCredit, BondCreditSchedule, BondCreditTax, BondCreditFee, BondCreditPenalty>
    {
        /// <summary>
        /// The interest-rate repository and the BL arrive as Lazy and are passed on unresolved;
        /// this constructor never reads Value.
        /// </summary>
        public BondCreditRepository(Lazy<IInterestRateRepository> interestRateRepo, Lazy<IDITransactionBaseBL<BondCredit, BondCreditSchedule>> dITrnBL)
            : base(interestRateRepo, dITrnBL)
        {
        }
    }

    public class BondCreditBL : ShortTermTrnBL<BondCredit, BondCreditSchedule, BondCreditTax, BondCreditFee, BondCreditPenalty>
    {
        public BondCreditBL(Lazy<IRepository<CashFlow, Int64>> cashFlowRepo,
                            Lazy<IRepository<Account2Cash, Int64>> acc2CashRepo,
                            Lazy<IEntityEnumeratorBL> trnEnumBL)
            : base(cashFlowRepo, acc2CashRepo, trnEnumBL)
        {
        }

        /// <summary>
        /// Marks bond credit as financing, as DiscountBL does; TermDepositBL returns false.
        /// </summary>
        public override bool IsFinancing()
        {
            return true;
        }

        /// <summary>
        /// Each BL class in this document returns a different StatementOriginDI member here.
        /// </summary>
        protected override IOriginInstance GetCashFlowOrigin()
        {
            return StatementOriginDI.BondCredit;
        }
        /// <summary>
        /// Fixed to false, as in DiscountBL; TermDepositBL does not override this hook.
        /// </summary>
        protected override bool IsPredeterminedFlagForVariableRate()
        {
            return false;
        }
    }

    public class BondCredit_Editability : BaseTransactionDI_Editability<BondCredit>
    {
    }

    public class BondCreditExportImportFields : BaseTermTransactionExportImportFields<BondCredit, ShortTermTransactionSetup>
    {
        public BondCreditExportImportFields()
        {
            // Removes Interests.OPMinusAmort from the inherited field list with the Exp option;
            // all other fields follow BaseTermTransactionExportImportFields.
            Exclude(e => e.Interests.OPMinusAmort, ImpExpPropExcuded.Exp);
        }
    }

    [ClassIdAttribute("1843C5F8-04AB-4FED-803A-049285FBDA68")]
    public class BondCreditUDF : EntityUDF<BondCredit, Int64>
    {
    }

    public class BondCreditUDFNhibMap : EntityUDFNhibMap<BondCreditUDF, BondCredit, Int64>
    {
    }

    public class BondCreditUDFValidator : EntityUDFValidator<BondCreditUDF, BondCredit, Int64>
    {
    }

    [ClassIdAttribute("10AF276F-F53A-46C1-82A6-04B84BF91ECE")]
    [DisplayResource(typeof(SR))]
    public class BondCreditFee : FlatFeeBase<BondCredit>
    {
    }

    public class BondCreditFeeNhibMap : FeeBaseNhibMap<BondCreditFee, BondCredit>
    {
        /// <summary>
        /// Fee, penalty and tax maps all pass BondCreditNHibMap.TABLE_NAME to their bases, so
        /// renaming that constant changes what each of them receives.
        /// </summary>
        public BondCreditFeeNhibMap() : base(BondCreditNHibMap.TABLE_NAME) { }
    }

    public class BondCreditFeeValidator : FeeBaseValidator<BondCreditFee, BondCredit>
    {
    }

    public class BondCreditFeeTreeComparer : FlatFeeBaseTreeComparer<BondCreditFee, BondCredit>
    {
    }

    public class BondCreditFieldsConfig : ShortTermTrnFieldsConfig<BondCredit, BondCreditSchedule, BondCreditTax, BondCreditFee, BondCreditPenalty>
    {
    }

    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR))]
	[DisplayEntityName("BondCreditFileStore", typeof(SR))]
	[ClassId("5CE759EA-7396-4633-9B46-17DE5E49592F")]
    public class BondCreditFileStore : BaseFileStore<BondCredit>
	{
	}

	public class BondCreditFileStoreNhibMap : BaseFileStoreNhibMap<BondCreditFileStore, BondCredit>
	{
		public BondCreditFileStoreNhibMap()
		{
            // Unlike the fee, penalty and tax maps, this map sets its table and key column itself
            // from TABLE_PREFIX.
            this.TableName(BondCreditNHibMap.TABLE_PREFIX + "FILESTORE");
            this.TablePKColName(BondCreditNHibMap.TABLE_PREFIX + "FILES_ID");
		}
	}

	public class BondCreditFileStoreValidator : BaseFileStoreValidator<BondCreditFileStore>
	{
	}

	[ClassIdAttribute("AF525F43-81B9-4044-A2C4-828F21A480DF")]
    [DisplayResource(typeof(SR))]
    public class BondCreditPenalty : PenaltyBase<BondCredit>
    {
    }

    public class BondCreditPenaltyNhibMap : PenaltyBaseNhibMap<BondCreditPenalty, BondCredit>
    {
        public BondCreditPenaltyNhibMap() : base(BondCreditNHibMap.TABLE_NAME) { }
    }

    public class BondCreditPenaltyValidator : PenaltyBaseValidator<BondCreditPenalty, BondCredit>
    {
    }

    [ClassIdAttribute("BFAE80CA-1FEF-41CD-9A96-0BA3DA709DAD")]
    [DisplayResource(typeof(SR))]
    public class BondCreditTax : TaxBase<BondCredit>
    {
    }

    public class BondCreditTaxNhibMap : TaxBaseNhibMap<BondCreditTax, BondCredit>
    {
        public BondCreditTaxNhibMap() : base(BondCreditNHibMap.TABLE_NAME) { }
    }

    public class BondCreditTaxValidator : TermTrnTaxValidator<BondCreditTax, BondCredit>
    {
    }
}
