using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Direction;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Envers;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.BL.Validation.CustomValidation.ConditionalValidation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data
{
	/// <summary>
	/// Represent a transaction entry in a bank account.
	/// It is a sub statement record.
	/// </summary>
	[DisplayResource(typeof(SR))]
	[DisplayEntityName(nameof(SR.BnkStatement), typeof(SR))]
	[ClassId("A98BEA42-AE3F-44C7-95BB-E2FA8B834C4B")]
	[LookupEntity(false)]
	[EntityCategory(typeof(MainDataCategoryRec), EntityUsage.AllPossible, false, (byte)20)]
	public class BnkStatement
		: EntityWithWarnAndXEye<long>, IAccountStatement<Account2Rec, Account, long>, IModificationTimeStampsAndUser,
			IRcnStatement<BnkStatement, long, RcnBnkGlResult, RcnBnkGl2Bnk, BnkStatementOrigin>, IAmountWithDirectionStatement,
			IDirectionConverter<ReconciliationDirectionConverter>, IDateSorting 
	{
		#region Business Props

		/// <summary>
		/// Account to which the transaction belongs.
		/// </summary>
		public virtual Account2Rec Account { get; set; }

		BnkStatementType _statementTp;
		/// <summary>
		/// Type of bank statement input, such as journal, check, EFT, Wire etc.
		/// The direction of the bank statement taken from this category.
		/// </summary>
		[Display(Name = nameof(BRADEREX.GeneralSetup.BL.SR.BTC), ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
		public virtual BnkStatementType StatementTp
		{
			// Setting the type also sets IsDebit when the type has a Debit or Credit direction;
			// any other direction leaves IsDebit as it was. A null type clears the type but keeps
			// the previous IsDebit value.
			get => _statementTp;
			set
			{
				_statementTp = value;
				if (value != null && value.Direction == TrxDirection.Debit)
					IsDebit = true;
				if (value != null && value.Direction == TrxDirection.Credit)
					IsDebit = false;
			}
		}


		/// <summary>
		/// The bank's transaction code.
		/// For example, the bank might use transaction code 430 to represent a bill payment transaction.
		/// </summary>
		public virtual string BTCLocal { get; set; }

		/// <summary>
		/// Normally driven by the StatementTp setter, so setting IsDebit directly and then
		/// assigning a type may overwrite it.
		/// </summary>
		public virtual bool IsDebit { get; set; }
		/// <summary>
        /// The amount in the currency of the account.
		/// </summary>
		[AmountForCurrency(nameof(Currency))]
		public virtual decimal Amount { get; set; }


		/// <summary>
        /// The currency of the account.
        /// </summary>
        public virtual Currency Currency => Account?.Master?.Currency;


		/// <summary>
        /// The currency of the statement entry. (Origin of amount)
        /// </summary>
        public virtual Currency TrnCurrency { get; set; }
		/// <summary>
		/// The non-generic interface works with object, so assigning anything that is not a
		/// Currency throws an InvalidCastException here; null passes through.
		/// </summary>
		object IRcnStatement.TrnCurrency
		{
			get => TrnCurrency;
			set => TrnCurrency = (Currency) value;
        }

		/// <summary>
        /// The amount in the <see cref="TrnCurrency"/>.
		/// </summary>
		[AmountForCurrency(nameof(TrnCurrency))]
		public virtual decimal TrnAmount { get; set; }

		/// <summary>
		/// A description of the contents of the transaction entry.
		/// </summary>
		public virtual string Description { get; set; }

		/// <summary>
        /// Additional description to be added to this transaction.
		/// </summary>
		public virtual string Description2 { get; set; }

		/// <summary>
        /// It’s an application specific unique number assigned to each transaction.
		/// </summary>
        [Display(Name=nameof(SR.ChequeVoucherNB), ResourceType = typeof(SR))]
		public virtual string ChequeNB { get; set; }
		public virtual string DocumentNB { get; set; }

		ISet<RcnBnkGl2Bnk> _results;
		EventedSetWrapper<RcnBnkGl2Bnk> _wrapedResults;

		public virtual ISet<RcnBnkGl2Bnk> Results
		{
			get
			{
				// Adding a result sets its Ent back-reference to this statement and removing one
				// clears it, so both sides stay consistent without extra code.
				return EventedCollectionExtensions.ConfigureRelation<RcnBnkGl2Bnk, BnkStatement>(ref _results, ref _wrapedResults, (x, owner) => x.Ent = this, (x, owner) => x.Ent = null);
			}
			protected set
			{
				// Replacing the set goes through SetContainer so the wrapper tracking add and
				// remove is rebuilt around the new collection.
				EventedCollectionExtensions.SetContainer<RcnBnkGl2Bnk, BnkStatement>(ref _results, ref _wrapedResults, value, this);
			}
		}

		#endregion Bussiness Props

		#region Tech prop
		
		public virtual DateTime CreationDateTime { get; set; }
		public virtual DateTime ModificationDateTime { get; set; }
		public virtual User ModifiedBy { get; set; }
		#endregion Tech Props

		#region Special Props

		/// <summary>
		/// Every new statement starts with origin 3.
		/// </summary>
		public virtual  BnkStatementOrigin Origin { get; set; } = new BnkStatementOrigin(3);

		[Display(Name = nameof(MiroLin.Tech.BL.SR.OriginFlags), ResourceType = typeof(MiroLin.Tech.BL.SR))]
		public virtual OriginFlags OriginFlags { get; set; } = OriginFlags.NotEdited;

		[Display(Name = nameof(MiroLin.Tech.BL.SR.RecState), ResourceType = typeof(MiroLin.Tech.BL.SR))]
		public virtual ReconciledEntityState RecState { get; set; }

		/// <summary>
		/// Both dates default to the current UTC time when the object is created, and loaded rows
		/// then replace them.
		/// </summary>
		public virtual DateTime ValueDate { get; set; } = DateTimeHelper.UtcNow;
		public virtual DateTime TrnDate { get; set; } = DateTimeHelper.UtcNow;

		[Display(Name = nameof(MiroLin.Tech.BL.SR.UseInBalanceVal), ResourceType = typeof(MiroLin.Tech.BL.SR))]
		public virtual bool UseInBalanceVal { get; set; } = true;
		[Display(Name = nameof(MiroLin.Tech.BL.SR.UseInBalanceTrn), ResourceType = typeof(MiroLin.Tech.BL.SR))]
		public virtual bool UseInBalanceTrn { get; set; } = true;

		public virtual BnkFileStatementEntryDetails BnkFileEntryDetails { get; set; }

		#endregion Special Props
	}

	#region Full text bus.fields
	public class BnkStatementFTFields : FullTextFieldsContainer<BnkStatement>
	{
	}
	#endregion

	#region ExpImp bus.fields
	/// <summary>
    /// Bank statement exp-imp. preperty mapping.
	/// </summary>
	public class BnkStatementExportImportFields : ExportImportFieldsConfig<BnkStatement>
	{
		public BnkStatementExportImportFields()
		{
			// Document exp-imp mapping
            NotRequired(e => e.Origin);
			NotRequired(e => e.OriginFlags);
            // RecState and BnkFileEntryDetails are left out of export and import, while the origin
            // fields and balance flags may be present but are not required.
            Exclude(e => e.RecState, ImpExpPropExcuded.Both);
			NotRequired(e => e.UseInBalanceVal);
			NotRequired(e => e.UseInBalanceTrn);
            Exclude(e => e.BnkFileEntryDetails, ImpExpPropExcuded.Both);
		}
	}
	#endregion

	#region Tree compere
	public class BnkStatementTreeComparere : RcnStatementTreeComparer<BnkStatement, long, RcnBnkGlResult, RcnBnkGl2Bnk, BnkStatementOrigin>
	{
		protected override void AddPropsToMainGroup(EntityTreeSortGroup<BnkStatement> mainGrp)
		{
			// The null checks stop a missing group from reaching the base class or AddProperty.
			if (mainGrp == null) throw new ArgumentNullException(nameof(mainGrp));

			// Account and type sort ahead of the shared fields from the base class, and cheque,
			// document and second description sort after them, so the order of these calls sets
			// the sort priority.
			mainGrp.AddProperty(e => e.Account);
			mainGrp.AddProperty(e => e.StatementTp);

			base.AddPropsToMainGroup(mainGrp);

			mainGrp.AddProperty(e => e.ChequeNB);
			mainGrp.AddProperty(e => e.DocumentNB);
			mainGrp.AddProperty(e => e.Description2);
		}

		protected override void AddPropsToTechGroup(EntityTreeSortGroup<BnkStatement> techGrp)
		{
			if (techGrp == null) throw new ArgumentNullException(nameof(techGrp));

			techGrp.AddProperty(e => e.BnkFileEntryDetails);
			techGrp.AddProperty(e => e.Results);

			base.AddPropsToTechGroup(techGrp);
		}

	}
	#endregion

	#region Rights
	[ClassId("DFE50F06-87E0-4416-B62B-7B80EA5BA015")]
	public class BnkStatementRights : CrudRights<BnkStatement>
	{
		public override string NodeName => SR.BnkStatement;
	}

	public class BnkStatementRightDef : RepositoryFunctionalRightDef<BnkStatement, long, BnkStatementRepository, BnkStatementRights>
	{
	}

	#endregion Rights

	#region NHib
	public class BnkStatementNhibMap : ClassMapping<BnkStatement>
	{
		public BnkStatementNhibMap()
		{
			this.TableName("STMBNK");
			//-------------------------
			Set(t => t.Results, m => m.Inverse(true));
			
			// Each name in the list puts the column into that composite index, so account, type
			// and the two dates form the account/date and account/type/date indexes used for
			// lookups by date.
			this.ManyToOne(x => x.Account, c => c.Index("I_ACC_VD, I_ACC_BD, I_ACC_TP_VD, I_ACC_TP_BD"));
			this.ManyToOne(x => x.StatementTp, c => c.Index("R_RC_STMBNK_2_BNKSTTP, I_ACC_TP_VD, I_ACC_TP_BD"));
			this.Property(x => x.ValueDate, m => m.Index("I_ACC_VD, I_ACC_TP_VD"));
			this.Property(x => x.TrnDate, m => m.Index("I_ACC_BD, I_ACC_TP_BD"));

			// A null index name keeps the mapping convention from adding a default index for
			// ModifiedBy.
			this.ManyToOne(x => x.ModifiedBy, c => c.Index(null));

			// Changes to reconciliation state and origin data are not written to the audit
			// history, so matching and re-matching do not add audit revisions.
			MappingConvention.ModuleRegisterToAuditEntity<BnkStatement>()
				.ExcludeProperty(x => x.RecState)
				.ExcludeProperty(x => x.Origin)
				.ExcludeProperty(x => x.OriginFlags)
				;

			this.ExcludePropertyFromSByCheckPath(x => x.BnkFileEntryDetails);

			this.NotMapped(x => x.Currency);
		}
	}
	#endregion Nhibernate

	#region Validation
	public class BnkStatementValidator : RecStatementValidatorBase<BnkStatement, RcnBnkGl2Bnk, Account2Rec, Account, BnkStatementOrigin>
	{
		public BnkStatementValidator()
		{
			//  AmountShouldNotBeZero If Trn Currency Not Null
			DefineConditional(x => x.TrnAmount, ConditionalChain.Create()
					.AndCondition(new ComparisonRule<BnkStatement, decimal>(x => x.TrnAmount, Relation.NotEqualTo, decimal.Zero))
					.OrCondition(new NullComparisonRule<BnkStatement, Currency>(x => x.TrnCurrency, false)))
				.WithMessage(SR.ValidationErrNullCurrency);

			// The type is required because it supplies the debit/credit direction.
			Define(x => x.StatementTp).NotNullable();
		}
	}
	#endregion

	#region Editability
	public class BnkStatementEditability : RcnStatementEditability<BnkStatement>
	{
	}
	#endregion Editability

	#region UDF def
	[ClassId("66A05970-D4B2-4209-9442-37273D9AD254")]
	public class BnkStatementUDF : EntityUDF<BnkStatement, long>
	{
		public const string UDF_FIELD_NAME = "UDF4D";
	}

	public class BnkStatementUDFNhibMap : EntityUDFNhibMap<BnkStatementUDF, BnkStatement, long>
	{
	}

	public class BnkStatementUDFValidator : EntityUDFValidator<BnkStatementUDF, BnkStatement, long>
	{
	}
	/// <summary>
	/// If the owner statement is read only applies read only to all udf fields
	/// </summary>
	public class BnkStatementUDFEditability : EntityEditabilityBuilder<BnkStatementUDF>
	{
		protected override IEntityEditabilityBuilderInitial<BnkStatementUDF> Configure()
		{
			// Once the owning statement is read only, for example after it is reconciled or
			// cancelled, every custom field on it becomes read only too, and the given message
			// explains why.
			return SetRule2BeReadOnly(Term(t => t.Id.Owner.IsReadOnly()), 0)
				.ApplyAlways()
				.ForAllFields()
				.WithExplainMessage(SR.ValidationErrSomeReconciledOrCanceled);
        }
	}
	#endregion UDF def

	#region Entity comment
	[ClassId("A51594A5-D6C0-41AB-9807-F0E8AC52753C")]
	[DisplayEntityName(nameof(MiroLin.Tech.BL.SR.EntityName_EntityComment), typeof(MiroLin.Tech.BL.SR))]
	public class BnkStatementComment : EntityCommentBase<BnkStatement>
	{
	}

	public class BnkStatementCommentNhibMap : EntityCommentBaseNhibMap<BnkStatementComment, BnkStatement>
	{
		/// <summary>
		/// The prefix ties the comment table's naming to the statement table STMBNK.
		/// </summary>
		public BnkStatementCommentNhibMap() : base("STMBNK_")
		{
		}
	}
	public class BnkStatementCommentValidator : EntityCommentBaseValidator<BnkStatementComment, BnkStatement>
	{
	}

	public class BnkStatementCommentRightDef : EntityCommentBaseRightDef<BnkStatementComment, BnkStatement, long, EntityCommentRepository<BnkStatementComment, BnkStatement, long>>
	{
	}
	#endregion Entity comment

	/// <summary>
    /// Map GlType.Id to GlType.Title.
    /// This class is contract between view renderer (conversion view states to client states)
    /// and controler that actually loads the json when gets the views and returns ViewModel
    /// 
    /// User can change only Value, so the view rendrer responsibility is to make difference between editable and readonly state
    /// </summary>
    public class GlTypesFieldData: ICalcFieldData
    {
        /// <summary>
        /// Used as flag
        /// </summary>
        public int Flag { get; set; }

        /// <summary>
        /// Maps each GlType id to its title, and only code in the same assembly can replace it.
        /// </summary>
        public IDictionary<long, string> GlTypes  {get; internal set;}
    }
}
