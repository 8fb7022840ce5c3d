using Castle.Windsor;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Helpers
{
	using MiroLin.Tools;

	/// <summary>
	/// Helper for Cash.RecEngine.
	/// </summary>
	public static class CashRcnInfoHelper
	{

		/// <summary>
		/// Returns <b>true</b> if direction of cash flow is opposed to bank balance in balance row.
		/// </summary>
		/// <returns>opposed</returns>
		public static bool IsOppositeDirectionByAccount()
		{
			// This always returns false, so callers never treat a cash flow as opposed to the
			// balance row.
			return false;
		}
	}
}
