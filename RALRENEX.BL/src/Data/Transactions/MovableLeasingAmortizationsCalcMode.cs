using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>
    /// Leasing amortization method; byte values follow declared order from ConstantAnnuity = 0.
    /// </summary>
    public enum MovableLeasingAmortizationsCalcMode : byte
	{
		/// <summary>
		/// Постоянный аннуитет
		/// </summary>
		[Display(ResourceType = typeof(SR), Name = "ConstantAnnuity")]
		ConstantAnnuity = 0,

		/// <summary>
		/// Постоянный аннуитет за года
		/// </summary>
		[Display(ResourceType = typeof(SR), Name = "ConstantAnnuityByLevel")]
		ConstantAnnuityByLevel
	}
}
