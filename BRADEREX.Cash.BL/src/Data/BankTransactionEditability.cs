/*
 * Applies the generic reconciliation-statement editability rules to BankTransaction without adding
 * any rules of its own.
 */
using MiroLin;
using MiroLin.BL;

using NHibernate;

using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;

using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
	public class BankTransactionEditability : RcnStatementEditability<BankTransaction>
	{
	}
}
