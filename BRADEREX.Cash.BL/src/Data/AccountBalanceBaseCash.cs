/*
 * Adds nullable value and transaction dates to the engine's account balance, for accounts
 * constrained to IEntity<Int64>.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using System;

namespace BRADEREX.Cash.BL.Data
{
	public class AccountBalanceBaseCash<TAcc> : AccountBalanceBase<TAcc> where TAcc : IEntity<Int64>
	{
		public virtual Nullable<DateTime> ValueDate { get; set; }

		public virtual Nullable<DateTime> TrnDate { get; set; }
	}
}
