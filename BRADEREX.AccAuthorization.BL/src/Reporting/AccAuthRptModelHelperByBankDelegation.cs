using System.Collections.Generic;
using MiroLin.Tech.BL.Reporting;
using BRADEREX.AccAuthorization.BL.Delegation;

namespace BRADEREX.AccAuthorization.BL.Reporting
{
	public class AccAuthRptModelHelperByBankDelegation : AccAuthRptModelHelper
	{
		public AccAuthRptModelHelperByBankDelegation(IReadOnlyCollection<AccAuth> source)
			: base(source)
		{
			Parameters.Add(new ReportParameter { Name = "Title", Value = SR.Report_BSDReportbyBankSignatureDelegation });
			Parameters.Add(new ReportParameter { Name = "Copyright", Value = SR.Report_Copyright });
			Parameters.Add(new ReportParameter { Name = "OperationCode", Value = SR.Report_OperationCode });
			Parameters.Add(new ReportParameter { Name = "Delegatee", Value = SR.Delegatee });
			// Shares its name with the comma-joined Delegators field built by GetDelegators in the
			// base mapping.
			Parameters.Add(new ReportParameter { Name = "Delegators", Value = SR.Delegators });
			Parameters.Add(new ReportParameter { Name = "CreditLimitMin", Value = SR.Report_LimitMin });
			Parameters.Add(new ReportParameter { Name = "CreditLimitMax", Value = SR.Report_LimitMax });
			Parameters.Add(new ReportParameter { Name = "StartDate", Value = SR.Report_StartDate });
			Parameters.Add(new ReportParameter { Name = "EndDate", Value = SR.Report_EndDate });
			Parameters.Add(new ReportParameter { Name = "CreationDate", Value = SR.Report_CreationDate });
			Parameters.Add(new ReportParameter { Name = "Status", Value = SR.Report_Status });
			Parameters.Add(new ReportParameter { Name = "Account", Value = SR.Report_Account });
			Parameters.Add(new ReportParameter { Name = "TempDesc", Value = SR.Report_OrigTempDesc });
			// The caption comes from SR.Period, and its name matches the PeriodType field, which
			// the base maps from the period description.
			Parameters.Add(new ReportParameter { Name = "PeriodType", Value = SR.Period });
		}
	}
}
