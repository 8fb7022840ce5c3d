/*
 * Setup entity for a cash transaction type: besides the inherited code and description it holds
 * category and subcategory, debit and credit flow and budget codes with their descriptions,
 * delivery days, an interco flag with four interco flow components and a reference to a mirror
 * type. CashTransactionTypeValidator enforces the direction and interco rules, and
 * CashTransactionTypeNHibMap stores it in TRNTP.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Modularity;

namespace BRADEREX.Cash.BL.Setup.Transaction
{
    /// <summary>
    /// Вид транзакции в подсистеме кассы.
    /// </summary>
    [ClassId("BBBDA8BA-CBAF-4EC1-B55A-25847D655DF1")]
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    [DisplayEntityName("TransactionType", typeof(SR))]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryCash), EntityUsage.AllPossible, false, 50)]
    public class CashTransactionType : BaseTransactionType, IListEntity
    {

		/// <summary>Категория транзакции </summary>
		public virtual CashTransactionCategory Category
		{
			// Compared by enum name in the validator's conditional rules for DbFlow and CrFlow.
			get;
            set;
		}

        /// <summary>Подкатегория транзакции </summary>
        [Display(ResourceType = typeof(SR), Name = nameof(SubCategory))]
		public virtual CashTransactionSubCategory SubCategory
		{
			get;
            set;
		}

        /// <summary>Дебетовый код потока </summary>
        [Display(ResourceType = typeof(SR), Name = nameof(SR.DebitFlowCode))]
		public virtual FlowCode DbFlow
		{
			// When set, its FlowSubcategory.Direction must be TrxDirection.Debit; CrFlow likewise
			// needs Credit.
			get;
            set;
		}

        /// <summary>Кредитный код потока </summary>
        [Display(ResourceType = typeof(SR), Name = nameof(SR.CreditFlowCode))]
		public virtual FlowCode CrFlow
		{
			get;
            set;
		}

        /// <summary>Дебетовый код бюджета </summary>
        [Display(ResourceType = typeof(SR), Name = nameof(SR.DebitBudgetCode))]
		public virtual BudgetCode DbBudg
		{
			// When set, Category.Direction must be BudgetCategoryDirection.Debit; CrBudg likewise
			// needs Credit.
			get;
            set;
		}

        /// <summary>Кредитный код бюджета </summary>
        [Display(ResourceType = typeof(SR), Name = nameof(SR.CreditBudgetCode))]
		public virtual BudgetCode CrBudg
		{
			get;
            set;
		}

        /// <summary>Описание дебета </summary>
        [Display(ResourceType = typeof(SR), Name = nameof(SR.DebitFlowDescription))]
		public virtual string DbDscr
		{
			get;
            set;
		}

        /// <summary>Описание кредита </summary>
        [Display(ResourceType = typeof(SR), Name = nameof(SR.CreditFlowDescription))]
		public virtual string CrDscr
		{
			get;
            set;
		}

        /// <summary>Доставка дней </summary>
        [Display(ResourceType = typeof(SR), Name = nameof(SR.DeliveryDate))]
		public virtual short Delivery
		{
			get;
            set;
		}

		/// <summary>Интерко платеж </summary>
		public virtual bool HasInterco
		{
			// When true, all four interco components below must exist with a Flw set; their Bdg
			// and Dscr stay optional.
			get;
			set;
		}

		/// <summary>
		/// Mapped under base name DVACR; the other three use DVADB, DVBCR and DVBDB.
		/// </summary>
		public virtual IntercoFlowData CreditDevA
		{
			get;
			set;
		}

		public virtual IntercoFlowData DebitDevA
		{
			get;
			set;
		}

		public virtual IntercoFlowData CreditDevB
		{
			get;
			set;
		}

		public virtual IntercoFlowData DebitDevB
		{
			get;
			set;
		}

		public virtual CashTransactionType MirrorType
		{
			get;
			set;
		}
	}
}
