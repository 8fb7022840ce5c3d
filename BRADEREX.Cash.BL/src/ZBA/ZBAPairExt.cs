/*
 * Lazily maps each pair to a BalancingTransfer; every enumeration calls GenerateTransfer again and
 * yields new transfers.
 */
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.BL.ZBA
{
	internal static class ZBAPairExt
	{
		public static IEnumerable<BalancingTransfer> GenerateTransfers(this IEnumerable<ZBAPair> pairs)
		{
			return pairs.Select(x => x.GenerateTransfer());
		}
	}
}
