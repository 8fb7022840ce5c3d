/*
 * Extends the transaction accounts with TrnBankAccounts, TrnIntercoAccountsCmp and
 * TrnIntercoAccountsCntrp groups and an external account. The three groups are created lazily so
 * their getters never return null, and the NHibernate component mapping pairs the external account
 * with the name string "ACC_EXT".
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.BL.Attributes;
using RALRENEX.BL.Setup.Accounts;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
	[DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
	public class TermTransactionAccounts : TransactionAccounts
	{
		private TrnBankAccounts _bankAccounts;
		/// <summary>
		/// Assigning null only resets the group; the next read creates a new, empty one.
		/// </summary>
		public virtual TrnBankAccounts BankAccounts { get { return _bankAccounts ?? (_bankAccounts = new TrnBankAccounts()); } set { _bankAccounts = value; } }
		/// <summary>
		/// Unlike the three groups, this has no lazy default and stays null until set.
		/// </summary>
		public virtual AccountBase2DI ExternalAccount { get; set; }
		private TrnIntercoAccountsCmp _intercoAccountsCmp;
		public virtual TrnIntercoAccountsCmp IntercoAccountsCmp { get { return _intercoAccountsCmp ?? (_intercoAccountsCmp = new TrnIntercoAccountsCmp()); } set { _intercoAccountsCmp = value; } }
		private TrnIntercoAccountsCntrp _intercoAccountsCntrp;
		public virtual TrnIntercoAccountsCntrp IntercoAccountsCntrp { get { return _intercoAccountsCntrp ?? (_intercoAccountsCntrp = new TrnIntercoAccountsCntrp()); } set { _intercoAccountsCntrp = value; } }
	}
	public class TermTransactionAccountsNHibMap : ComponentMapping<TermTransactionAccounts>
	{
		public TermTransactionAccountsNHibMap()
		{
			this.BasePropName(t => t.ExternalAccount, "ACC_EXT");
		}
	}
}
