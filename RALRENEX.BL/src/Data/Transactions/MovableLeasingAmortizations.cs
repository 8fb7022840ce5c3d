/*
 * Amortization data for movable leasing, extending TrnAmortizations with a calculation mode and a
 * decimal calculation rate.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.BL.Localization;
using RALRENEX.BL.Data.Transactions.Term;

namespace RALRENEX.BL.Data.Transactions
{
    [DisplayResource(typeof(SR))]
    public class MovableLeasingAmortizations : TrnAmortizations
    {
        public virtual MovableLeasingAmortizationsCalcMode CalculationMode { get; set; }
        public virtual decimal CalcRate { get; set; }
    }
}
