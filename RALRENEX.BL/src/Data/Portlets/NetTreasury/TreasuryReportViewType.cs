/*
 * Chooses whether the net treasury report is laid out by date (0) or by entity (1).
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    public enum TreasuryReportViewType : int
    {
		[Display(ResourceType = typeof(SR), Name = "Date")]
		Date = 0,

		[Display(ResourceType = typeof(SR), Name = "Entity")]
        Entity
    }
}
