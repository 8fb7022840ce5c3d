/*
 * Declares two predefined list views over Employee2Auth records, selected by ViewApplicability Ids
 * "1" and "2" and named by SR strings. Both list the employee's code, first and last name and
 * position code, plus the Active, Delegatee and Delegator values. The first groups the rows under
 * each employee's department. The second lists department as an ordinary column and adds, as
 * detail, the AccAuth records in which the employee is the delegatee.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using System;
using System.Linq.Expressions;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    [ViewApplicability(Id = "1")]
    public class ViewEmployee2AuthEmployeesByDepartment : BasePredefinedView<Employee2Auth, EntityViewParameters>
    {
        public ViewEmployee2AuthEmployeesByDepartment(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code => SR.EmployeesByDepartment;

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            // A null parameters object throws before any column is added, so a view is never left
            // half filled.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Every column path except Active, Delegatee and Delegator goes through Master, so
            // those columns depend on Master, its Contact, Person and Position being reachable.
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Code);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Person.First);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Person.Last);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Position.Code);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Active);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Delegatee);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Delegator);

            // Department serves as the grouping key here, not as a column, and its heading comes
            // from the GeneralSetup SR resource rather than this module's SR.
            parametersView.AddGrouping<Employee2Auth, int>(entity => entity.Master.Contact.Department, BRADEREX.GeneralSetup.BL.SR.Department);
        }
    }

    [ViewApplicability(Id = "2")]
    public class ViewEmployee2AuthDelegationsByEmployee : BasePredefinedView<Employee2Auth, EntityViewParameters>
    {
        public ViewEmployee2AuthDelegationsByEmployee(string entityPathSuffix) : base(entityPathSuffix) { }

        protected override string Code => SR.DelegationsByEmployee;

        protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Code);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Person.First);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Person.Last);
            // Unlike the by-department view, this view lists department as a plain column, between
            // the last name and the position code.
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Department);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Position.Code);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Active);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Delegatee);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Delegator);
            // Shows the smallest maximum limit over all authorizations where the employee is the
            // delegatee, e.g. limits 500 and 2000 show 500.
            // The aggregate column (AddColumnKeyMemberAggregate) is left out: this version aggregates no detail entities reached through their key member.
            // Expands each employee into the authorizations they receive as delegatee.
            parametersView.AddDetailMember<Employee2Auth, int, AccAuth, long>((employee2Auth, detailEntity) => detailEntity.Delegatee, 0);
        }
    }
}
