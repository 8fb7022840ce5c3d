/*
 * Defines the bank-side account balance entity as the shared balance base record closed over
 * Account2Rec. Alongside it are its full-text field container, NHibernate class mapping and
 * validator, which reuse generic base behaviour and add only the table, index and cache setup.
 */
using MiroLin.Tools;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.FullText;
using System;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.BalanceEngine;
using NHibernate.Mapping.ByCode;
using MiroLin.BL.Validation;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Reconciliation.BL.Data
{
	[DisplayResource(typeof(MiroLin.Tech.BL.SR), typeof(SR))]
	[DisplayEntityName(nameof(SR.AccountBalance), typeof(SR))]
	[ClassId("26F7EB0A-0736-4025-81AB-ADAD1DCAB2FF")]
	[EntityCategory(typeof(SetupModuleSpecificCategoryRec), EntityUsage.AllPossible)]
	public class AccountBalance : AccountBalanceBaseRec<Account2Rec>
	{

	}

	public class AccountBalanceFTFields : FullTextFieldsContainer<AccountBalance>
	{
	}

	public class AccountBalanceNhibMap : ClassMapping<AccountBalance>
	{
		
		public AccountBalanceNhibMap()
		{
			this.TableName("BAL_ACC");

			// TrnDate, Acc and BalTp are given the same index name, so NHibernate builds one
			// composite index over the three columns.
			this.Property(x => x.TrnDate, m => m.Index("I_TD_ACC_TP"));
			this.ManyToOne(x => x.Acc, m => m.Index("I_TD_ACC_TP"));
			this.Property(x => x.BalTp, m => m.Index("I_TD_ACC_TP"));
			this.Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
		}
	}

	public class AccountBalanceValidator : AccountBalanceBaseRecValidator<AccountBalance, Account2Rec, Account, BnkStatement>
	{ 
	}
}
