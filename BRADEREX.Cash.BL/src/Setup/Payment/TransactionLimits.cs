/*
 * Versioned setup entity with a short key that ties one CashTransactionType to two decimal
 * thresholds: the limit used for validation and the limit at which a document must be authorized.
 * It sits in the Cash setup category, is excluded from batch update, and gets an empty full-text
 * field container.
 */
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.Payment
{
	[DisplayResource(typeof (SR))]
	[ClassId("F0E265B3-1A89-4494-A777-2C959907897F")]
	[ExcludeFromBatchUpdate]
	[EntityCategory(typeof (SetupModuleSpecificCategoryCash), EntityUsage.AllPossible, false, 51)]
	public class TransactionLimits : MiroLin.BL.EntityVersioned<short>
	{
		/// <summary>Тип транзакции </summary>
		public virtual CashTransactionType TransactionCode { get; set; }

		/// <summary>Лимит для валидации </summary>
		public virtual decimal ValidationLimit { get; set; }

		/// <summary>Лимит с которым необходимо авторизовывать документ</summary>
		public virtual decimal AuthorizationLimit { get; set; }
	}

	public class TransactionLimitsFTFields : FullTextFieldsContainer<TransactionLimits>
	{
	}
}
