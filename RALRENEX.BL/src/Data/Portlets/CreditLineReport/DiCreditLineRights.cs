/*
 * Declares the rights node for the credit-line portlet filter and a settings repository for
 * CreditLineReportFilter. It also declares a filter right definition that ties the filter, that
 * repository and DiCreditLineRights together. The AutoMapper profile has an empty constructor and
 * registers no maps.
 */
#region Using Directives

using System.ComponentModel.DataAnnotations;
using FastEnumUtility;
using NHibernate.Linq;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using RALRENEX.BL.Data;
using RALRENEX.BL.Data.Portlets;
using RALRENEX.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;

#endregion
namespace RALRENEX.BL.Data.Portlets.CreditLineReport
{
    [ClassId("34F842FA-E38B-4509-B723-D852D4608987")]
    public class DiCreditLineRights : BasePortletRights<CreditLineReportFilter>
    {
        /// <summary>
        /// Label under which these rights appear; it is a fixed English string, not a resource
        /// lookup.
        /// </summary>
        public override string NodeName => "Credit Line Portlet filter";

    }

    public class DiCreditLineFilterRepository : EntityProjectionSettingsRepository<CreditLineReportFilter> { }

    public class DiCreditLineFilterRightDef
        : EntityProjectionSettingsRepositoryFltDef<CreditLineReportFilter, DiCreditLineFilterRepository, DiCreditLineRights>
	{}

	public class DiCreditLineFilterMapper : AutoMapper.Profile
	{
		public DiCreditLineFilterMapper()
		{

		}
	}
}
