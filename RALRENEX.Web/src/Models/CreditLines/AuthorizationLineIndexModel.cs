/*
 * Lists authorization lines by closing the generic financial-line index over AuthorizationLine,
 * its AuthorizationLineVM view type and AuthorizationLineSchedule. Every column, calculated field
 * and detail comes from the base.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Setup;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.CreditLines
{
	public class AuthorizationLineIndexModel : BaseFinancialLineIndexModel<AuthorizationLine, AuthorizationLineVM, AuthorizationLineSchedule>
	{
		public AuthorizationLineIndexModel(string entityPathSuffix,
			IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}
	}
}
