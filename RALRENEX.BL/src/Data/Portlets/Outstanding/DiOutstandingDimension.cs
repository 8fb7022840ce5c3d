/*
 * Lists the dimensions offered by the outstanding portlet, from company and counterparty through
 * currency and dates to rate type, each with a localized name.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Portlets.Outstanding
{
	/// <summary>
	/// No member sets a value, so Company is 0 and each later member counts up by one, ending with
	/// RateType at 10. Reordering members changes stored values.
	/// </summary>
	public enum DiOutstandingDimension : short
	{
		[Display(ResourceType = typeof(SR), Name = "Company2DI")]
		Company,

		[Display(ResourceType = typeof(SR), Name = "CounterParty2DI")]
		CounterParty,

		[Display(ResourceType = typeof(SR), Name = "Intermediary")]
		Intermediary,

		[Display(ResourceType = typeof(SR), Name = "Folder")]
		Folder,

		[Display(ResourceType = typeof(SR), Name = "Portfolio")]
		Portfolio,

		[Display(ResourceType = typeof(SR), Name = "SubCategory")]
		SubCategory,

		[Display(ResourceType = typeof(SR), Name = "Currency")]
		Currency,

		[Display(ResourceType = typeof(SR), Name = "TrnCode")]
		TrnCode,

		[Display(ResourceType = typeof(SR), Name = "EndDate")]
		EndDate,

		[Display(ResourceType = typeof(SR), Name = "StartDate")]
		StartDate,

		[Display(ResourceType = typeof(SR), Name = "RateType")]
		RateType
	}
}
