/*
 * Declares the term deposit investment transaction and its companion classes: an entity with
 * attachments, persistence maps, validators, rights, tree comparers, repository, business logic,
 * export/import fields, user-defined fields and fee, penalty, tax and file store children. It
 * follows the financing files' layout, with the behaviour inherited from generic short-term bases
 * closed over the five term deposit types. It differs from those files in four places: the
 * constructor leaves maturity periodicity alone, IsFinancing returns false, the variable-rate hook
 * is not overridden, and export excludes Setup.RiskDays rather than Interests.OPMinusAmort.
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

namespace RALRENEX.BL.Data.Transactions.ShortTerm.Investment
{
	/// <summary>
	/// Term deposit entity with its own schedule, tax, fee and penalty types and an attachment set;
	/// its EntityCategory order value is 20, the lowest of the three entities in this document.
	/// </summary>
	[ClassIdAttribute("695BD179-F173-4B4F-9410-5E678FF99672")]
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("TermDeposit", typeof(SR))]
	[LookupEntity(false)]
	[EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 20)]
	public class TermDeposit : ShortTermTransaction<TermDeposit, TermDepositSchedule, TermDepositTax, TermDepositFee, TermDepositPenalty>,IEntityWithAttachments<TermDepositFileStore>
	{
		/// <summary>
		/// Kept out of Newtonsoft JSON by JsonIgnore. Both accessors delegate to
		/// EventedCollectionExtensions, passing the backing fields by ref so the helper may assign
		/// them, and passing this as the owning term deposit.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public virtual ISet<TermDepositFileStore> Files
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TermDepositFileStore, Int64, TermDeposit>(ref _files, ref _wrappedFiles, this); }
			set { EventedCollectionExtensions.SetContainer<TermDepositFileStore, TermDeposit>(ref _files, ref _wrappedFiles, value, this); }
		}

		/// <summary>
		/// Both fields go to the helper together in each accessor; change them only through Files.
		/// </summary>
		private ISet<TermDepositFileStore> _files;
		private EventedSetWrapper<TermDepositFileStore> _wrappedFiles;

		/// <summary>
		/// Empty, so maturity periodicity keeps whatever the base sets, whereas BondCredit and
		/// Discount force bullet periodicity.
		/// </summary>
		public TermDeposit()
		{
		}
	}
	public class TermDepositJSONImportExportProcessor : ShortTermJSONImportExportProcessor<TermDeposit, TermDepositSchedule, TermDepositTax, TermDepositFee, TermDepositPenalty>
	{
	}

	[ClassIdAttribute("4D760817-DAB9-4FEF-ADB2-8FAA91C17AF1")]
	public class TermDepositRights : CrudRights<TermDeposit>
	{
		public override string NodeName
		{
			get { return SR.TermDeposit; }
		}
	}

	public class TermDepositRightDef : RepositoryFunctionalRightDef<TermDeposit, Int64, IRepositoryExtended<TermDeposit, Int64>, TermDepositRights>
	{
	}

	public class TermDepositNHibMap : ShortTermTransactionNHibMap<TermDeposit, TermDepositSchedule, TermDepositTax, TermDepositFee, TermDepositPenalty>
	{
		/// <summary>
		/// "TD" goes to the base map and to the fee, penalty and tax maps. The prefix is used only
		/// by the file store map: "TD_" + "FILESTORE" gives table TD_FILESTORE and "TD_" +
		/// "FILES_ID" gives key column TD_FILES_ID.
		/// </summary>
		public const string TABLE_NAME = "TD";
		public const string TABLE_PREFIX = "TD_";

        public TermDepositNHibMap()
            : base(TABLE_NAME)
        {
        }
	}

	public class TermDepositValidator : ShortTermTransactionValidator<TermDeposit, TermDepositSchedule, TermDepositTax, TermDepositFee, TermDepositPenalty>
	{
	}

	public class TermDepositTreeComparer : ShortTermTransactionTreeComparer<TermDeposit, TermDepositSchedule, TermDepositTax, TermDepositFee, TermDepositPenalty>
	{
		protected override void Init()
		{
			// The base groups are set up before the Files-only group is added after them.
			base.Init();
			//Attachments		
			EntityTreeSortGroup<TermDeposit> lastGr = new EntityTreeSortGroup<TermDeposit>();
			lastGr.AddProperty(e => e.Files);
			AddAfterOtherGroup(lastGr);
		}
	}

	public class TermDepositRepository : ShortTermTransactionRepository<TermDeposit, TermDepositSchedule, TermDepositTax, TermDepositFee, TermDepositPenalty>
    {
        /// <summary>
        /// The Lazy dependencies reach the base unresolved; Value is not read here.
        /// </summary>
        public TermDepositRepository(Lazy<IInterestRateRepository> interestRateRepo, Lazy<IDITransactionBaseBL<TermDeposit, TermDepositSchedule>> dITrnBL)
            : base(interestRateRepo, dITrnBL)
        {
        }
	}

    /// <summary>
    /// Overrides only IsFinancing and GetCashFlowOrigin; IsPredeterminedFlagForVariableRate keeps
    /// the base implementation, while the two financing BL classes fix it to false.
    /// </summary>
    public class TermDepositBL : ShortTermTrnBL<TermDeposit, TermDepositSchedule, TermDepositTax, TermDepositFee, TermDepositPenalty>
    {
        public TermDepositBL(Lazy<IRepository<CashFlow, Int64>> cashFlowRepo,
                             Lazy<IRepository<Account2Cash, Int64>> acc2CashRepo,
                             Lazy<IEntityEnumeratorBL> trnEnumBL)
            : base(cashFlowRepo, acc2CashRepo, trnEnumBL)
        {
        }

        /// <summary>
        /// False marks term deposit as not financing, the opposite of BondCreditBL and DiscountBL.
        /// </summary>
        public override bool IsFinancing()
        {
            return false;
        }

        protected override IOriginInstance GetCashFlowOrigin()
        {
            // A StatementOriginDI member distinct from those used by the two financing BL classes.
            return StatementOriginDI.TermDeposit;
        }
	}

	public class TermDeposit_Editability : BaseTransactionDI_Editability<TermDeposit>
	{
	}

	public class TermDepositExportImportFields : BaseTermTransactionExportImportFields<TermDeposit, ShortTermTransactionSetup>
	{
		public TermDepositExportImportFields()
		{
			// Excludes Setup.RiskDays with the Exp option, where the financing types exclude
			// Interests.OPMinusAmort instead.
			Exclude(e => e.Setup.RiskDays, ImpExpPropExcuded.Exp);
		}
	}

	[ClassIdAttribute("97A95B6C-0368-432A-8F16-CDAEECA27C4E")]
	public class TermDepositUDF : EntityUDF<TermDeposit, Int64>
	{
	}

	public class TermDepositUDFNhibMap : EntityUDFNhibMap<TermDepositUDF, TermDeposit, Int64>
	{
	}

	public class TermDepositUDFValidator : EntityUDFValidator<TermDepositUDF, TermDeposit, Int64>
	{
	}
	public class TermDepositFieldsConfig : ShortTermTrnFieldsConfig<TermDeposit, TermDepositSchedule, TermDepositTax, TermDepositFee, TermDepositPenalty>
	{
	}

	[ClassIdAttribute("DC28AAC5-93FD-4FE1-815A-3B3F84C5196B")]
	[DisplayResource(typeof(SR))]
	public class TermDepositFee : FlatFeeBase<TermDeposit>
	{
	}

	public class TermDepositFeeNhibMap : FeeBaseNhibMap<TermDepositFee, TermDeposit>
	{
		/// <summary>
		/// Fee, penalty and tax maps each pass TermDepositNHibMap.TABLE_NAME to their bases, so
		/// renaming that constant affects all three.
		/// </summary>
		public TermDepositFeeNhibMap() : base(TermDepositNHibMap.TABLE_NAME) { }
	}

	public class TermDepositFeeValidator : FeeBaseValidator<TermDepositFee, TermDeposit>
	{
	}

	public class TermDepositFeeTreeComparer : FlatFeeBaseTreeComparer<TermDepositFee, TermDeposit>
	{
	}
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR))]
	[DisplayEntityName("TermDepositFileStore", typeof(SR))]
	[ClassId("C7ABCCD9-2B2B-47D1-AFF9-B9AE13AF865B")]
    public class TermDepositFileStore : BaseFileStore<TermDeposit>
	{
	}

	public class TermDepositFileStoreNhibMap : BaseFileStoreNhibMap<TermDepositFileStore, TermDeposit>
	{
		public TermDepositFileStoreNhibMap()
		{
            // Table and key column are set here from TABLE_PREFIX instead of through a base
            // constructor argument.
            this.TableName(TermDepositNHibMap.TABLE_PREFIX + "FILESTORE");
            this.TablePKColName(TermDepositNHibMap.TABLE_PREFIX + "FILES_ID");
		}
	}

	public class TermDepositFileStoreValidator : BaseFileStoreValidator<TermDepositFileStore>
	{
	}

	[ClassIdAttribute("1713ED24-C75A-4953-B62E-653646F3C1B0")]
	[DisplayResource(typeof(SR))]
	public class TermDepositPenalty : PenaltyBase<TermDeposit>
	{
	}

	public class TermDepositPenaltyNhibMap : PenaltyBaseNhibMap<TermDepositPenalty, TermDeposit>
	{
        public TermDepositPenaltyNhibMap() : base(TermDepositNHibMap.TABLE_NAME) { }
	}

	public class TermDepositPenaltyValidator : PenaltyBaseValidator<TermDepositPenalty, TermDeposit>
	{
	}

	[ClassIdAttribute("9C66FC21-7269-4A80-8CB2-FD26D1159754")]
	[DisplayResource(typeof(SR))]
	public class TermDepositTax : TaxBase<TermDeposit>
	{
	}

	public class TermDepositTaxNhibMap : TaxBaseNhibMap<TermDepositTax, TermDeposit>
	{
        public TermDepositTaxNhibMap() : base(TermDepositNHibMap.TABLE_NAME) { }
	}

	public class TermDepositTaxValidator : TermTrnTaxValidator<TermDepositTax, TermDeposit>
	{
	}
}
