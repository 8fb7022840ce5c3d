using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Setup;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.CreditLines
{
	/// <summary>
	/// Credit line grid; all columns and details come from the shared financial line base.
	/// </summary>
	public class CreditLineIndexModel : BaseFinancialLineIndexModel<CreditLine, CreditLineVM, CreditLineSchedule>
	{
		public CreditLineIndexModel(string entityPathSuffix,
			IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}
	}
}
