/*
 * Holds the report models and report helpers for account-authorization listings. Each helper's
 * constructor fills the inherited Parameters collection with name and label pairs taken from the
 * SR resources. AccAuthRptModelMaster is a flat report row: raw values are set on it, and
 * read-only properties turn them into display text using the current culture.
 * AccountRptModelHelper configures an AutoMapper map from Account2Auth entities to AccountRptModel
 * rows, using private helpers for the composite branch address and contact name.
 * AccAuthRptModelDetailedByDelegators and EmployeesRptModel are plain value holders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;
using AutoMapper;

namespace BRADEREX.AccAuthorization.BL.Reporting
{
    public class AccAuthRptModelHelperByCompany : AccAuthRptModelHelper
    {
        public AccAuthRptModelHelperByCompany(IReadOnlyCollection<AccAuth> source)
            : base(source)
        {
            // Parameter names are plain string keys, so a misspelt name still compiles; each Value
            // is the localized caption from SR.
            Parameters.Add(new ReportParameter { Name = "Title", Value = SR.Report_BSDReportByCompany });
            Parameters.Add(new ReportParameter { Name = "Copyright", Value = SR.Report_Copyright });
            Parameters.Add(new ReportParameter { Name = "Company", Value = SR.Report_Company });
            Parameters.Add(new ReportParameter { Name = "Description", Value = SR.Report_Description });
            Parameters.Add(new ReportParameter { Name = "Delegatee", Value = SR.Delegatee });
            Parameters.Add(new ReportParameter { Name = "Bank", Value = SR.Report_Bank });
            Parameters.Add(new ReportParameter { Name = "Account", Value = SR.Report_Account });
            Parameters.Add(new ReportParameter { Name = "GLAccount", Value = SR.Report_GLAccount });
            Parameters.Add(new ReportParameter { Name = "OperationCode", Value = SR.Report_OperationCode });
            Parameters.Add(new ReportParameter { Name = "CreditLimitMax", Value = SR.Report_LimitMax });
            Parameters.Add(new ReportParameter { Name = "StartDate", Value = SR.Report_StartDate });
            Parameters.Add(new ReportParameter { Name = "EndDate", Value = SR.Report_EndDate });
        }
    }

    /// <summary>
    /// Registers thirteen label parameters. Unlike the by-company helper it adds CreditLimitMin,
    /// Service and Position and leaves out Account and OperationCode.
    /// </summary>
    public class AccAuthRptModelHelperByOperationType : AccAuthRptModelHelper
    {
        public AccAuthRptModelHelperByOperationType(IReadOnlyCollection<AccAuth> source)
            : base(source)
        {
            Parameters.Add(new ReportParameter { Name = "Title", Value = SR.Report_BSDReportByOpearionType });
            Parameters.Add(new ReportParameter { Name = "Copyright", Value = SR.Report_Copyright });
            Parameters.Add(new ReportParameter { Name = "Bank", Value = SR.Report_Bank });
            Parameters.Add(new ReportParameter { Name = "Company", Value = SR.Report_Company });
            Parameters.Add(new ReportParameter { Name = "StartDate", Value = SR.Report_StartDate });
            Parameters.Add(new ReportParameter { Name = "EndDate", Value = SR.Report_EndDate });
            Parameters.Add(new ReportParameter { Name = "GLAccount", Value = SR.Report_GLAccount });
            Parameters.Add(new ReportParameter { Name = "Description", Value = SR.Report_Description });
            Parameters.Add(new ReportParameter { Name = "CreditLimitMin", Value = SR.Report_LimitMin });
            Parameters.Add(new ReportParameter { Name = "CreditLimitMax", Value = SR.Report_LimitMax });
            Parameters.Add(new ReportParameter { Name = "Delegatee", Value = SR.Delegatee });
            Parameters.Add(new ReportParameter { Name = "Service", Value = SR.Report_Service });
            Parameters.Add(new ReportParameter { Name = "Position", Value = SR.Report_Position });
        }
    }

    /// <summary>
    /// Report row for authorization reports; settable properties carry raw data and the getter-only
    /// properties derive the text shown in the report.
    /// </summary>
    public class AccAuthRptModelMaster : ReportModelMaster
    {
        /// <summary>
        /// Report codes for the five authorization layouts that share this row type.
        /// </summary>
        public const string REPORT_CODE_BY_ACCOUNT = "AccAuthReportByAccount";
        public const string REPORT_CODE_BY_DELEGATEE = "AccAuthReportByDelegatee";
        public const string REPORT_CODE_BY_BANK_SIGN_DELEGATION = "AccAuthReportByBankSignatureDelegation";
        public const string REPORT_CODE_BY_COMPANY = "AccAuthReportByCompany";
        public const string REPORT_CODE_BY_OPERATION_TYPE = "AccAuthReportByOperationType";

        public long Id { get; set; }

        public string Notes { get; set; }

        public string PackCode { get; set; }

        public string OriginTemplateDescription { get; set; }

        public string Delegators { get; set; }

        public string AccCode { get; set; }

        public string AccDescription { get; set; }

        public string CompanyCode { get; set; }

        public string CompanyDescription { get; set; }

        public string BankCode { get; set; }

        public string BankDescription { get; set; }

        public string Currency { get; set; }

        public string LimitCurrency { get; set; }

        public string EmployeeCode { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>
        /// Joins FirstName and LastName with a single space; when both are null the result is one
        /// space, not an empty string.
        /// </summary>
        public string EmployeeName { get { return FirstName + " " + LastName; } }

        public string EmployeePosition { get; set; }

        public bool EmployeeState { get; set; }
        /// <summary>
        /// Maps the boolean flag to the localized active or inactive word.
        /// </summary>
        public string EmployeeStateDescription { get { return EmployeeState ? SR.Report_Active : SR.Report_Inactive; } }

        public string Department { get; set; }

        /// <summary>
        /// A zero LimitMax means no limit and shows SR.Report_NoLimit. Otherwise the amount is
        /// formatted with the SR.Report_Zero format under Cult.Cur() and followed by a space and
        /// LimitCurrency; for example 1500 with LimitCurrency "EUR" gives the formatted 1500, then
        /// " EUR".
        /// </summary>
        public string OperationLimitMax { get { return LimitMax == decimal.Zero ? SR.Report_NoLimit : LimitMax.ToString(SR.Report_Zero, Cult.Cur()) + " " + LimitCurrency; } }

        /// <summary>
        /// Same rule as OperationLimitMax, applied to LimitMin: zero shows the no-limit text.
        /// </summary>
        public string OperationLimitMin { get { return LimitMin == decimal.Zero ? SR.Report_NoLimit : LimitMin.ToString(SR.Report_Zero, Cult.Cur()) + " " + LimitCurrency; } }

        public string PeriodType { get; set; }

        public decimal LimitMin { get; set; }

        public decimal LimitMax { get; set; }

        /// <summary>
        /// Also driven by LimitMax, but it appends Currency rather than LimitCurrency, then
        /// SR.Report_PerWord and PeriodType. A zero LimitMax shows SR.Report_NoPeriodLimit.
        /// </summary>
        public string PeriodAllowed { get { return LimitMax == decimal.Zero ? SR.Report_NoPeriodLimit : LimitMax.ToString(SR.Report_Zero, Cult.Cur()) + " " + Currency + SR.Report_PerWord + PeriodType; } }

        public DateTime CreationDate { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Any EndDate before 1970-01-01, including an unset default DateTime, renders as an empty
        /// string; later dates are formatted with _dateFormat under Cult.Cur().
        /// </summary>
        public string FinishDate { get { return EndDate >= new DateTime(1970, 1, 1) ? EndDate.ToString(_dateFormat, Cult.Cur()) : string.Empty; } }

        public int Status { get; set; }

        public string StatusDescription
        {
            get
            {
                // Casting an int to the enum never throws, so any Status outside the four handled
                // values falls to the default case and shows SR.Unknown.
                switch ((AccAuthStatus)Status)
                {
                    case AccAuthStatus.Submitted: return SR.Submitted;
                    case AccAuthStatus.PreValidated: return SR.PreValidated;
                    case AccAuthStatus.Validated: return SR.Validated;
                    case AccAuthStatus.Cancelled: return SR.Cancelled;
                    default: return SR.Unknown;
                }
            }
        }

        public string Operation { get; set; }

        public string OperationDescription { get; set; }
    }

    /// <summary>
    /// Minimal row for listing delegators by name; EmployeeName follows the same space-joined rule
    /// as the master row.
    /// </summary>
    public class AccAuthRptModelDetailedByDelegators
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmployeeName { get { return FirstName + " " + LastName; } }
    }

    /// <summary>
    /// Row for the list-of-accounts report, filled by AccountRptModelHelper's mapping.
    /// </summary>
    public class AccountRptModel : ReportModelMaster
    {
        public const string REPORT_CODE_TEMPLATE = "ListOfAccounts";

        public string Bank { get; set; }

        public string BankDesc { get; set; }

        public string Company { get; set; }

        public string CompanyDesc { get; set; }

        public string Branch { get; set; }

        public string BranchDesc { get; set; }

        public string BranchAddress { get; set; }

        public string RIBCode { get; set; }

        public string AccCode { get; set; }

        public string ContactName { get; set; }

        public string ContactTel { get; set; }
    }

    /// <summary>
    /// Maps Account2Auth entities to AccountRptModel rows; the constructor adds ten label
    /// parameters for the account list.
    /// </summary>
    public class AccountRptModelHelper : ReportModelHelper<Account2Auth, long, AccountRptModel, AccAuthBsdReport, AccAuthBsdReportFileStore>
    {
        public AccountRptModelHelper(IReadOnlyCollection<Account2Auth> source)
            : base(source)
        {
            Parameters.Add(new ReportParameter { Name = "Title", Value = SR.Report_ListOfAccounts });
            Parameters.Add(new ReportParameter { Name = "Copyright", Value = SR.Report_Copyright });
            Parameters.Add(new ReportParameter { Name = "BankDesc", Value = SR.Report_Bank });
            Parameters.Add(new ReportParameter { Name = "CompanyDesc", Value = SR.Report_Company });
            Parameters.Add(new ReportParameter { Name = "Branch", Value = SR.Report_Branch });
            Parameters.Add(new ReportParameter { Name = "RIBCode", Value = SR.Report_RIBCode });
            Parameters.Add(new ReportParameter { Name = "AccCode", Value = SR.Report_AccountCode });
            Parameters.Add(new ReportParameter { Name = "AccountCategory", Value = SR.Report_AccountCategory });
            Parameters.Add(new ReportParameter { Name = "ContactName", Value = SR.Report_ContactName });
            Parameters.Add(new ReportParameter { Name = "ContactTel", Value = SR.Report_ContactTel });
        }

        /// <summary>
        /// Master, Branch and Addresses are dereferenced without checks, so they must be non-null.
        /// Each non-blank part gets a trailing ", ", and the joined string is trimmed at the end.
        /// For example, Street "Main St" and City "Paris" with the other parts blank give "Main St,
        /// Paris".
        /// </summary>
        private static string GetBranchAddress(Account2Auth acc)
        {
            // Always takes the first branch address; a branch with no address entries, or a null
            // Addr on that entry, yields an empty string.
            var addr = acc.Master.Branch.Addresses.Select(a => a.Addr).FirstOrDefault();
            if (addr == null) { return string.Empty; }

            // Blank or whitespace-only parts are dropped entirely, so no empty separators appear
            // between the remaining parts.
            var appartment = string.IsNullOrWhiteSpace(addr.Appartment) ? string.Empty : addr.Appartment + ", ";
            var street = string.IsNullOrWhiteSpace(addr.Street) ? string.Empty : addr.Street + ", ";
            var building = string.IsNullOrWhiteSpace(addr.Building) ? string.Empty : addr.Building + ", ";
            var city = string.IsNullOrWhiteSpace(addr.City) ? string.Empty : addr.City + ", ";
            var zip = string.IsNullOrWhiteSpace(addr.Zip) ? string.Empty : addr.Zip + ", ";
            // Country is tested only for null. A Country whose Description is empty still
            // contributes ", ", which the final trim then removes.
            var country = addr.Country == null ? string.Empty : addr.Country.Description + ", ";

            // TrimEnd removes every trailing comma and space, including any that end the last
            // part's own value, not only the added separator.
            var result = String.Format(Cult.Inv(), "{0}{1}{2}{3}{4}{5}", appartment, street, building, city, zip, country).TrimEnd(',', ' ');

            return result;
        }

        /// <summary>
        /// Returns "Last First" with surname first. A null Person yields an empty string, but
        /// Master.Contact.Contact itself must be non-null.
        /// </summary>
        private static string GetContactName(Account2Auth acc)
        {
            var person = acc.Master.Contact.Contact.Person;

            if (person != null)
            {
                return person.Last + " " + person.First;
            }

            return string.Empty;
        }

        /// <summary>
        /// AutoMapper hook for the master-row members; a null map throws ArgumentNullException
        /// before any member is configured.
        /// </summary>
        protected override void MapMasterProperties(IMappingExpression<Account2Auth, AccountRptModel> map)
        {
            if (map == null)
            {
                throw new ArgumentNullException("map");
            }

            // RIBCode takes the value of the first identifier that is both Main and of type Local,
            // or null if there is none. ContactTel uses the first phone when the Phones collection
            // is non-empty, otherwise an empty string. Navigation chains such as
            // Master.Branch.Bank are followed without null checks.
            map
                .ForMember(dto => dto.Bank, opt => opt.MapFrom(acc => acc.Master.Branch.Bank.Code))
                .ForMember(dto => dto.BankDesc, opt => opt.MapFrom(acc => acc.Master.Branch.Bank.Description))
                .ForMember(dto => dto.Company, opt => opt.MapFrom(acc => acc.Master.AccOwner.Code))
                .ForMember(dto => dto.CompanyDesc, opt => opt.MapFrom(acc => acc.Master.AccOwner.Description))
                .ForMember(dto => dto.Branch, opt => opt.MapFrom(acc => acc.Master.Branch.Code))
                .ForMember(dto => dto.BranchDesc, opt => opt.MapFrom(acc => acc.Master.Branch.Description))
                .ForMember(dto => dto.BranchAddress, opt => opt.MapFrom(acc => GetBranchAddress(acc)))
                .ForMember(dto => dto.RIBCode, opt => opt.MapFrom(acc => acc.Master.Identifiers.Where(i => i.Main && i.IdentifierType == AccountIDType.Local).Select(i => i.Value).FirstOrDefault()))
                .ForMember(dto => dto.AccCode, opt => opt.MapFrom(acc => acc.Master.Code))
                .ForMember(dto => dto.ContactName, opt => opt.MapFrom(acc => GetContactName(acc)))
                .ForMember(dto => dto.ContactTel, opt => opt.MapFrom(acc => acc.Master.Contact.Contact.Phones.Count > 0 ? acc.Master.Contact.Contact.Phones.First().Phone : string.Empty))
                ;
        }
    }

    /// <summary>
    /// Row for the list-of-employees report. Every field, including Status, is held as a string, so
    /// any formatting must happen before values are assigned.
    /// </summary>
    public class EmployeesRptModel : ReportModelMaster
    {
        public const string REPORT_CODE_TEMPLATE = "ListOfEmployees";
        public string Id { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Department { get; set; }
        public string Position { get; set; }
        public string Status { get; set; }
        public string Role { get; set; }
    }
}
