/*
 * Sets up the report layout grouped by delegatee, reusing the shared AccAuth row mapping. Its
 * constructor adds captions for the delegatee, bank, company, department, name, surname, position,
 * operations, limits and the date range. It also adds captions for state, status, account and
 * description. Of the three layouts shown, it is the only one with both State and Department
 * entries.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Reporting;
using BRADEREX.AccAuthorization.BL.Delegation;

namespace BRADEREX.AccAuthorization.BL.Reporting
{
	public class AccAuthRptModelHelperByDelegatee : AccAuthRptModelHelper
	{
		public AccAuthRptModelHelperByDelegatee(IReadOnlyCollection<AccAuth> source)
			: base(source)
		{
			Parameters.Add(new ReportParameter { Name = "Title", Value = SR.Report_BSDReportByDelegatee });
			Parameters.Add(new ReportParameter { Name = "Copyright", Value = SR.Report_Copyright });
			Parameters.Add(new ReportParameter { Name = "Delegatee", Value = SR.Delegatee });
			Parameters.Add(new ReportParameter { Name = "Bank", Value = SR.Report_Bank });
			Parameters.Add(new ReportParameter { Name = "Company", Value = SR.Report_Company });
			// Shares its name with the Department field, which the base maps from the delegatee
			// contact's department.
			Parameters.Add(new ReportParameter { Name = "Department", Value = SR.Report_Department });
			Parameters.Add(new ReportParameter { Name = "FirstName", Value = SR.Report_Name });
			Parameters.Add(new ReportParameter { Name = "LastName", Value = SR.Report_Surname });
			Parameters.Add(new ReportParameter { Name = "EmpPosition", Value = SR.Report_Position });
			Parameters.Add(new ReportParameter { Name = "Operations", Value = SR.Report_Operation });
			Parameters.Add(new ReportParameter { Name = "CreditLimitMin", Value = SR.Report_LimitMin });
			Parameters.Add(new ReportParameter { Name = "CreditLimitMax", Value = SR.Report_LimitMax });
			Parameters.Add(new ReportParameter { Name = "StartDate", Value = SR.Report_StartDate });
			Parameters.Add(new ReportParameter { Name = "EndDate", Value = SR.Report_EndDate });
			// State and Status are separate captions. In the base mapping, EmployeeState comes
			// from Delegatee.Active, while Status is the authorization status cast to int.
			Parameters.Add(new ReportParameter { Name = "State", Value = SR.Report_State });
			Parameters.Add(new ReportParameter { Name = "Status", Value = SR.Report_Status });
			Parameters.Add(new ReportParameter { Name = "Account", Value = SR.Report_Account });
			// Description is added last, so it ends the Parameters list after the account caption.
			Parameters.Add(new ReportParameter { Name = "Description", Value = SR.Report_Description });
		}
	}
}
