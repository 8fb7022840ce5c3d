/*
 * Defines a dated payment in a currency, owned by TOwner through CmpPsevdoOwned. A validator
 * rejects amounts of zero or less, and a map takes its table name from the owner's table prefix.
 */
using System;
using System.Linq.Expressions;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL;
using RALRENEX.BL;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL;
using MiroLin.BL.EntityConfiguration.Attributes;

namespace RALRENEX.BL.Data.Transactions.Term
{
	[DisplayResource(typeof(SR))]
	public class TermTrnPayment<TOwner> : CmpPsevdoOwned<long, TOwner>
	{
		public virtual DateTime PayDate
		{
			get;
			set;
		}

		/// <summary>
		/// AmountForCurrency names Ccy as the currency property that belongs to this amount.
		/// </summary>
		[AmountForCurrency("Ccy")]
		public virtual Decimal Amount
		{
			get;
			set;
		}

		[Display(ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR), Name = "Currency")]
		public virtual Currency Ccy
		{
			get;
			set;
		}



	}

	public class TermTrnPaymentValidator<T, TOwner> : ValidationDefEx<T>
		where T : TermTrnPayment<TOwner>
	{
		public TermTrnPaymentValidator()
		{
			// Only strictly positive amounts pass, so 0 and negative amounts fail validation.
			DefineComparison(x => x.Amount).Compare(Relation.GreaterThan, decimal.Zero);

		}
	}

	public class TermTrnPaymentNhibMap<T, TOwner> : NHibernate.Mapping.ByCode.Conformist.ClassMapping<T>
		where T : TermTrnPayment<TOwner>
	{
		protected TermTrnPaymentNhibMap(string tablePrefix)
		{
			// For the prefix TL, the table is TL_PRPPMT and its key column is TL_PRPPMT_ID.
			string tableName = tablePrefix + "_PRPPMT";
			this.TableName(tableName);
			this.TablePKColName(tableName + "_ID");
		}
	}
}
