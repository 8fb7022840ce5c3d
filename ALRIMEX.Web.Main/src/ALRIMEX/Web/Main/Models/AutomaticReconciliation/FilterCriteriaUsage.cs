/*
 * Stored as a byte; E2 is 0, so it is the default value.
 */
namespace ALRIMEX.Web.Main.Models.AutomaticReconciliation
{
	using System.ComponentModel.DataAnnotations;

	public enum FilterCriteriaUsage : byte
	{
		[Display(Name = "UseOppositeCriteria", ResourceType = typeof(SR))]
		E2 = 0,

		[Display(Name = "UseOppositeCriteria", ResourceType = typeof(SR))]
		E1 = 1
	}
}
