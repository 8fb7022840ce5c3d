namespace BRADEREX.AccAuthorization.BL.Reporting
{
    using AutoMapper;
    using System;
    using System.Collections.Generic;
    using Setup;
    using MiroLin.Tech.BL.Reporting;

    public class EmployeesRptModelHelper : ReportModelHelper<Employee2Auth,int,EmployeesRptModel, AccAuthBsdReport, AccAuthBsdReportFileStore>
    {
        public EmployeesRptModelHelper(IReadOnlyCollection<Employee2Auth> source)
            :base(source)
        {
            
            // Adds nine named parameters, each holding a localized SR string as a caption,
            // alongside the employee rows.
            this.Parameters.Add(new ReportParameter { Name = "Title", Value = SR.Report_ListOfEmployees});
            this.Parameters.Add(new ReportParameter { Name = "Copyright", Value = SR.Report_Copyright});
            this.Parameters.Add(new ReportParameter { Name = "Name", Value = SR.Report_Name});
            this.Parameters.Add(new ReportParameter { Name = "Surname", Value = SR.Report_Surname});
            this.Parameters.Add(new ReportParameter { Name = "Department", Value = SR.Report_Department});
            this.Parameters.Add(new ReportParameter { Name = "Position", Value = SR.Report_Position});
            this.Parameters.Add(new ReportParameter { Name = "Status", Value = SR.Report_Status});
            this.Parameters.Add(new ReportParameter { Name = "ID", Value = SR.Report_ID});
            this.Parameters.Add(new ReportParameter { Name = "Roles", Value = SR.Report_Roles});
        }

        protected override void MapMasterProperties(IMappingExpression<Employee2Auth, EmployeesRptModel> map)
        {
            // A null map throws ArgumentNullException before any member mapping is configured.
            if (map == null)
            {
                throw new ArgumentNullException("map");
            }

            // Id comes from the master code, Name and Surname from the contact person, Position
            // from the position's code, and Status from Active as the localized active or inactive
            // text.
            map
                .ForMember(dto => dto.Id, opt => opt.MapFrom(employee=>employee.Master.Code))
                .ForMember(dto => dto.Name, opt => opt.MapFrom(employee => employee.Master.Contact.Person.First))
                .ForMember(dto => dto.Surname, opt => opt.MapFrom(employee => employee.Master.Contact.Person.Last))
                .ForMember(dto => dto.Department, opt => opt.MapFrom(employee => employee.Master.Contact.Department))
                .ForMember(dto => dto.Position, opt => opt.MapFrom(employee => employee.Master.Position.Code))
                .ForMember(dto => dto.Status, opt => opt.MapFrom(employee => employee.Active ? SR.Report_Active : SR.Report_Inactive))
                .ForMember(dto => dto.Role, opt => opt.MapFrom(employee => GetRole(employee)));
        }

        /// <summary>
        /// Joins the flags in a fixed order. For example, Delegatee and Delegator both true give
        /// SR.Delegatee + ", " + SR.Delegator. Only Delegator true gives SR.Delegator with no
        /// comma. Both false give "-".
        /// </summary>
        private static string GetRole(Employee2Auth employee)
        {
            var role = string.Empty;
            if (employee.Delegatee)
            {
                role = SR.Delegatee;
            }
            if (employee.Delegator)
            {
                // The separator is added only when a delegatee part already exists, so a lone
                // delegator never gets a leading comma.
                if (!string.IsNullOrEmpty(role))
                {
                    role += ", ";
                }

                role += SR.Delegator;
            }
            // With neither flag set, the role column shows "-" instead of an empty value.
            if (string.IsNullOrEmpty(role))
            {
                role = "-";
            }
            return role;
        }
    }
	
}
