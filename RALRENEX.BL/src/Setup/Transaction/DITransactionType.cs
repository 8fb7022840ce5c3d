/*
 * Defines the transaction type entity with its category, subcategory, interco flag and bank and
 * interco flow settings, plus its rights and an NHibernate mapping built on the shared
 * transaction-type mapping.
 */
namespace RALRENEX.BL.Setup.Transaction
{
	using System.ComponentModel.DataAnnotations;
	using BRADEREX.Cash.BL.Setup.Transaction;
	using NHibernate.Mapping.ByCode;
	using MiroLin.BL;
	using MiroLin.BL.Attributes;
	using MiroLin.BL.EntityConfiguration.Attributes;
	using MiroLin.BL.EntityUsage;
	using MiroLin.BL.Localization;
	using MiroLin.BL.Validation;
	using MiroLin.Tech.BL;
	using MiroLin.Tech.BL.EntityTree;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tech.BL.Security.Rights;
	using MiroLin.Tools;
	using RALRENEX.BL.Modularity;

	[ClassId("0B62C961-E133-416A-A8B9-03C8C64BC57A")]
	[DisplayResource(new[] { typeof(RALRENEX.BL.SR), typeof(BRADEREX.GeneralSetup.BL.SR), typeof(BRADEREX.Cash.BL.SR) })]
	[DisplayEntityName("TransactionType", typeof(RALRENEX.BL.SR))]
	[LookupEntity(false)]
	[EntityCategory(typeof(SetupModuleSpecificCategoryDI), EntityUsage.AllPossible, false, 100)]
	public class DITransactionType : BaseTransactionType, IListEntity
	{
		public virtual DITransactionCategory Category { get; set; }

		public virtual DITransactionSubCategory SubCategory { get; set; }
		
		public virtual bool HasInterco { get; set; }

		// New types generate flows unless this is turned off.
		public virtual bool GenerateFlows { get; set; } = true;

		private TrnTypeBankFlows _bankFlows;
		public virtual TrnTypeBankFlows BankFlows
		{
			// Created on first read, so the getter never returns null. Assigning null just makes
			// the next read create a fresh, empty settings object; IntercoFlows works the same
			// way.
			get => _bankFlows ?? (_bankFlows = new TrnTypeBankFlows());
			set => _bankFlows = value;
		}

		private TrnTypeIntercoFlows _intercoFlows;
		public virtual TrnTypeIntercoFlows IntercoFlows
		{
			get => _intercoFlows ?? (_intercoFlows = new TrnTypeIntercoFlows());
			set => _intercoFlows = value;
		}
	}

	[ClassId("68907BC7-CD2D-4278-B7B2-1502CEE0DDB5")]
	public class DITransactionTypeRights : CrudRights<DITransactionType>
	{
		/// <summary>
		/// The rights node reuses the TransactionType caption from the BRADEREX.Cash resources.
		/// </summary>
		public override string NodeName => BRADEREX.Cash.BL.SR.TransactionType;
	}

	public class DITransactionTypeRightDef : RepositoryFunctionalRightDef<DITransactionType, int, IRepositoryExtended<DITransactionType, int>, DITransactionTypeRights> { }

	public class DITransactionTypeNHibMap : BaseTransactionTypeNHibMap<DITransactionType>
	{
		/// <summary>
		/// Passes "TRNTP" to the shared base mapping, then registers the two flow components under
		/// the names "B" and "I" through BasePropName.
		/// </summary>
		public DITransactionTypeNHibMap() : base("TRNTP")
		{
			this.BasePropName(t => t.BankFlows, "B");
			this.BasePropName(t => t.IntercoFlows, "I");
		}
	}
}
