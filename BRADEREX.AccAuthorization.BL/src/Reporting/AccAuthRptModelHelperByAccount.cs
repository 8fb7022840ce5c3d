using System.Collections.Generic;
using MiroLin.Tech.BL.Reporting;
using BRADEREX.AccAuthorization.BL.Delegation;

namespace BRADEREX.AccAuthorization.BL.Reporting
{
	public class AccAuthRptModelHelperByAccount : AccAuthRptModelHelper
	{
		public AccAuthRptModelHelperByAccount(IReadOnlyCollection<AccAuth> source)
			: base(source)
		{
			// This runs after the base constructor, so the source collection is already handed to
			// the base. The parameters are appended in this order, and each Name is a fixed key
			// string.
			Parameters.Add(new ReportParameter { Name = "Title", Value = SR.Report_BSDReportByAccount });
			Parameters.Add(new ReportParameter { Name = "Copyright", Value = SR.Report_Copyright });
			Parameters.Add(new ReportParameter { Name = "Account", Value = SR.Report_Account });
			Parameters.Add(new ReportParameter { Name = "Bank", Value = SR.Report_Bank });
			Parameters.Add(new ReportParameter { Name = "Company", Value = SR.Report_Company });
			Parameters.Add(new ReportParameter { Name = "Currency", Value = SR.Report_Currency });
			Parameters.Add(new ReportParameter { Name = "FirstName", Value = SR.Report_Name });
			Parameters.Add(new ReportParameter { Name = "LastName", Value = SR.Report_Surname });
			Parameters.Add(new ReportParameter { Name = "EmpPosition", Value = SR.Report_Position });
			Parameters.Add(new ReportParameter { Name = "DlgType", Value = SR.Report_DelegType });
			Parameters.Add(new ReportParameter { Name = "Operations", Value = SR.Report_Operation });
			Parameters.Add(new ReportParameter { Name = "CreditLimitMin", Value = SR.Report_LimitMin });
			Parameters.Add(new ReportParameter { Name = "CreditLimitMax", Value = SR.Report_LimitMax });
			Parameters.Add(new ReportParameter { Name = "StartDate", Value = SR.Report_StartDate });
			Parameters.Add(new ReportParameter { Name = "EndDate", Value = SR.Report_EndDate });
		}
	}
}
