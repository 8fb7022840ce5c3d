/*
 * Carries one date step: its id, Order, Number and BalanceSheetDateStape type.
 */
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;

namespace RALRENEX.Web.Models.Portlets
{
    public class DateStepsDto
    {
        public long Id { get; set; }
        public int Order { get; set; }
        public int Number { get; set; }
        public BalanceSheetDateStape Type { get; set; }
    }
}
