/*
 * Supplies the property grouping used when BankTransaction entries are compared in entity trees.
 * Each override adds transaction-specific properties around the base reconciliation-statement
 * properties. Every group method throws on a null group.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
	public class BankTransactionTreeComparere : RcnStatementTreeComparer<BankTransaction, long, RcnBnkFlowResult, RcnBnkFlow2Bnk, BankTransactionOrigin>
	{
		protected override void AddPropsToMainGroup(EntityTreeSortGroup<BankTransaction> mainGrp)
		{
			// ReSharper disable once UseNegatedPatternMatching
			if (mainGrp != null == false)
			{
				throw new ArgumentNullException("mainGrp");
			}
			mainGrp.AddProperty(e => e.Account);
			mainGrp.AddProperty(e => e.BTC);
			mainGrp.AddProperty(e => e.BTCLocal);
			mainGrp.AddProperty(e => e.FlowCode);
			// The base properties go between FlowCode and ChequeNB, so the reference is added
			// last. Moving this call changes the order of the main group.
			base.AddPropsToMainGroup(mainGrp);
			mainGrp.AddProperty(e => e.ChequeNB);
		}

		protected override void AddPropsToAmtGroup(EntityTreeSortGroup<BankTransaction> amtGrp)
		{
			// ReSharper disable once UseNegatedPatternMatching
			if (amtGrp != null == false)
			{
				throw new ArgumentNullException("amtGrp");
			}
			// Here the base amount properties come first, and the counter-value currency is
			// appended after them.
			base.AddPropsToAmtGroup(amtGrp);
			amtGrp.AddProperty(e => e.CntrvCurrency);
		}

		protected override void AddPropsToTechGroup(EntityTreeSortGroup<BankTransaction> techGrp)
		{
			if (techGrp == null)
			{
				throw new ArgumentNullException("techGrp");
			}
			// Transaction-specific technical properties, including the reconciliation link set,
			// are added before the base ones.
			techGrp.AddProperty(x => x.SubjectToFees);
			techGrp.AddProperty(x => x.Processed);
			techGrp.AddProperty(x => x.BnkFileEntryDetails);
			techGrp.AddProperty(x => x.Results);
		    base.AddPropsToTechGroup(techGrp);
        }
    }
}
