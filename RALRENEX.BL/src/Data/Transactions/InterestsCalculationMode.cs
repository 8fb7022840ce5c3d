/*
 * Selects how interest is computed: standard, yield, compounded or zero-coupon, stored as bytes 0
 * to 3; CalcInterest receives it as calcMode.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
    public enum InterestsCalculationMode : byte
    {
		[Display(ResourceType = typeof(SR), Name = "Standard")]
		Standard = 0,

		[Display(ResourceType = typeof(SR), Name = "Yield")]
		Yield,

		[Display(ResourceType = typeof(SR), Name = "Compounded")]
		Compounded,

		[Display(ResourceType = typeof(SR), Name = "ZeroCoupon")]
		ZeroCoupon
	}
}
