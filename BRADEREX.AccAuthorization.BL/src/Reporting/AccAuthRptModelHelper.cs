/*
 * Flattens AccAuth delegation records into AccAuthRptModelMaster report rows by filling in the
 * AutoMapper map that the ReportModelHelper base exposes for overriding. Each row field is read
 * from a nested path through the account, its branch, bank and owner, the delegatee, the period or
 * the operation type. A missing limit becomes 0 and the status becomes its integer value. The
 * delegators are joined into one comma-separated name string. The subclasses reuse this mapping
 * and differ only in the report parameters they add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;
using BRADEREX.AccAuthorization.BL.Delegation;

namespace BRADEREX.AccAuthorization.BL.Reporting
{
	public class AccAuthRptModelHelper : ReportModelHelper<AccAuth, long, AccAuthRptModelMaster, AccAuthBsdReport, AccAuthBsdReportFileStore>
	{
		public AccAuthRptModelHelper(IReadOnlyCollection<AccAuth> source)
			: base(source)
		{			
		}

		/// <summary>
		/// Appends "First Last, " for each delegator, then trims whitespace so that the comma
		/// becomes the last character for TrimEndChar to remove. For example, delegators A B and C
		/// D give "A B, C D", and no delegators give an empty string.
		/// </summary>
		private static string GetDelegators(AccAuth accAuth)
		{
			return accAuth.Delegators.Aggregate(string.Empty, (current, employee2Auth) => current + string.Format(Cult.Inv(), "{0} {1}, ", employee2Auth.Master.Contact.Person.First, employee2Auth.Master.Contact.Person.Last)).Trim().TrimEndChar(',');
		}

		/// <summary>
		/// Throws ArgumentNullException on a null map before any member is configured. Every other
		/// mapping step assumes the full navigation chain of each AccAuth is loaded.
		/// </summary>
		protected override void MapMasterProperties(IMappingExpression<AccAuth, AccAuthRptModelMaster> map)
		{
			if (map == null)
			{
				throw new ArgumentNullException("map");
			}

			map.ForMember(dto => dto.AccCode, opt => opt.MapFrom(auth => auth.Account.Master.Code));
			map.ForMember(dto => dto.AccDescription, opt => opt.MapFrom(auth => auth.Account.Master.Description));
			map.ForMember(dto => dto.BankCode, opt => opt.MapFrom(auth => auth.Account.Master.Branch.Bank.Code));
			map.ForMember(dto => dto.CompanyCode, opt => opt.MapFrom(auth => auth.Account.Master.AccOwner.Code));
			map.ForMember(dto => dto.BankDescription, opt => opt.MapFrom(auth => auth.Account.Master.Branch.Bank.Description));
			map.ForMember(dto => dto.CompanyDescription, opt => opt.MapFrom(auth => auth.Account.Master.AccOwner.Description));
			map.ForMember(dto => dto.Currency, opt => opt.MapFrom(auth => auth.Account.Master.Currency.Id));
			map.ForMember(dto => dto.LimitCurrency, opt => opt.MapFrom(auth => auth.Currency.Id));
			map.ForMember(dto => dto.EmployeeCode, opt => opt.MapFrom(auth => auth.Delegatee.Master.Code));
			map.ForMember(dto => dto.FirstName, opt => opt.MapFrom(auth => auth.Delegatee.Master.Contact.Person.First));
			map.ForMember(dto => dto.LastName, opt => opt.MapFrom(auth => auth.Delegatee.Master.Contact.Person.Last));
			map.ForMember(dto => dto.EmployeePosition, opt => opt.MapFrom(auth => auth.Delegatee.Master.Position.Code));
			map.ForMember(dto => dto.EmployeeState, opt => opt.MapFrom(auth => auth.Delegatee.Active));
			map.ForMember(dto => dto.Department, opt => opt.MapFrom(auth => auth.Delegatee.Master.Contact.Department));
			map.ForMember(dto => dto.PeriodType, opt => opt.MapFrom(auth => auth.Period.Description));
			map.ForMember(dto => dto.Operation, opt => opt.MapFrom(auth => auth.OperationType.Code));
			map.ForMember(dto => dto.OperationDescription, opt => opt.MapFrom(auth => auth.OperationType.Description));
			// A null LimitMax is shown as 0, so the report cannot tell a missing limit from a zero
			// one.
			map.ForMember(dto => dto.LimitMax, opt => opt.MapFrom(auth => auth.LimitMax ?? 0));
			// The status enum is written to the row as its underlying integer.
			map.ForMember(dto => dto.Status, opt => opt.MapFrom(auth => (int)auth.Status));
			// Delegators is computed rather than read from a single property, so every row runs
			// one string build over its delegator list.
			map.ForMember(dto => dto.Delegators, opt => opt.MapFrom(accAuth => GetDelegators(accAuth)));
		}
	}
}
