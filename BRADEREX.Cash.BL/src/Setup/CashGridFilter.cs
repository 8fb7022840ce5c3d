/*
 * Stores one saved cash grid filter. It holds the entity sets that narrow the grid (accounts,
 * companies, banks, branches, currencies and three kinds of groups), the currency, rate, date and
 * balance choices, and the display flags. GetFlowStatuses turns the three include flags into a
 * status list. RateDate is computed from RateDateOptions and the string ToDate on every read and
 * is not stored. Private profiles of this filter get CashGridRights as their rights container.
 */
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.GeneralSetup.BL;
using Castle.Core.Internal;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Setup
{
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("CashPortletFilter", typeof(SR))]
    [ClassId("757DD3F5-46B7-49CD-BC62-77675732B790")]
    [EntityCategory(typeof(Modularity.OtherSetupCategory), EntityUsage.AllPossible, false, 41)]
    public class CashGridFilter : BaseEntityFilterParameters
    {
        /// <summary>
        /// Each backing field stays null until its property is first read or assigned. A null
        /// assigned through a setter is replaced by a new empty set on the next read.
        /// </summary>
        private ISet<Account2Cash> _accounts;
        private ISet<Company> _companies;
        private ISet<Bank> _banks;
        private ISet<BankBranch> _branches;
        private ISet<Currency> _currencies;
        private ISet<CompanyGroup> _companyGroups;
        private ISet<BankGroup> _bankGroups;
        private ISet<AccountGroup> _accountGroups;


        #region FilterExpressionn parameters
        #region Entity filtering

        public virtual ISet<Account2Cash> Accounts
        {
            // Collection getters create an empty set on first read, so callers never see null; an
            // empty set places no restriction of its own.
            get { return this._accounts ?? (this._accounts = new HashSet<Account2Cash>()); }
            // The setter stores the given set itself, so later changes the caller makes to that
            // set show up in the filter.
            set { this._accounts = value; }
        }

        public virtual ISet<Company> Companies
        {
            get { return _companies ?? (_companies = new HashSet<Company>()); }
            set { _companies = value; }
        }

        public virtual ISet<Bank> Banks
        {
            get { return _banks ?? (_banks = new HashSet<Bank>()); }
            set { _banks = value; }
        }

        public virtual ISet<BankBranch> Branches
        {
            get { return _branches ?? (_branches = new HashSet<BankBranch>()); }
            set { _branches = value; }
        }

        public virtual ISet<Currency> Currencies
        {
            get { return _currencies ?? (_currencies = new HashSet<Currency>()); }
            set { _currencies = value; }
        }

        public virtual ISet<CompanyGroup> CompanyGroups
        {
            get { return _companyGroups ?? (_companyGroups = new HashSet<CompanyGroup>()); }
            set { _companyGroups = value; }
        }

        public virtual ISet<BankGroup> BankGroups
        {
            get { return _bankGroups ?? (_bankGroups = new HashSet<BankGroup>()); }
            set { _bankGroups = value; }
        }

        public virtual ISet<AccountGroup> AccountGroups
        {
            get { return _accountGroups ?? (_accountGroups = new HashSet<AccountGroup>()); }
            set { _accountGroups = value; }
        }

        public virtual CashViewType ViewType { get; set; }

        /// <summary>
        /// RefCcy is labelled with the ReferenceCurrency resource text, not with its property name.
        /// </summary>
        [Display(ResourceType = typeof(SR), Name = "ReferenceCurrency")]
        public virtual Currency RefCcy { get; set; }

        public virtual QuotationPlace QuotationPlace { get; set; }

        public virtual Currency Ccy { get; set; }

        /// <summary>
        /// Only LastEntered changes RateDate on its own. It makes RateDate return the current UTC
        /// time whatever ToDate holds.
        /// </summary>
        public virtual RateDateOptions RateDateOptions { get; set; }

        public virtual RateTypeOptions RateType { get; set; }

        /// <summary>
        /// Dates are kept as strings and parsed on use; ToDate feeds RateDate.
        /// </summary>
        public virtual string FromDate { get; set; }

        /// <summary>
        /// ToDate is read as a date both here in RateDate and in the filter validator, which
        /// requires it to be no earlier than FromDate.
        /// </summary>
        public virtual string ToDate { get; set; }

        /// <summary>
        /// Transaction date is the default date type for new filters.
        /// </summary>
        public virtual CashDateType DateType { get; set; } = CashDateType.Transaction;

        public virtual CashDateStep TimeStep { get; set; }

        /// <summary>
        /// The three include flags are read only through GetFlowStatuses, which turns each set flag
        /// into one status.
        /// </summary>
        public virtual bool IncludeOriginal { get; set; }

        public virtual bool IncludeConfirmed { get; set; }

        public virtual bool IncludeActual { get; set; }

        public virtual bool ShowFullBalance { get; set; }

        /// <summary>
        /// Builds statuses in the fixed order Original, Confirmed, Actual; with no flag set the
        /// list is empty.
        /// </summary>
        public virtual IList<CashFlowStatus> GetFlowStatuses()
        {
            // A new list is built on each call, so a caller can change the result without
            // affecting the filter.
            var statuses = new List<CashFlowStatus>();

            if (IncludeOriginal) statuses.Add(CashFlowStatus.Original);
            if (IncludeConfirmed) statuses.Add(CashFlowStatus.Confirmed);
            // Example: with IncludeOriginal and IncludeActual set and IncludeConfirmed clear, the
            // result is Original then Actual.
            if (IncludeActual) statuses.Add(CashFlowStatus.Actual);

            return statuses;
        }

        [Display(ResourceType = typeof(SR), Name = "ShowAllRows")]
        public virtual bool ShowAllRows { get; set; }

        public virtual bool ExpandAll { get; set; }

        /// <summary>
        /// Each call returns a new CashGridRights instance.
        /// </summary>
        public override FunctionalRightsContainer GetRightContainerForPrivateProfile()
        {
            return new CashGridRights();
        }

        [Display(ResourceType = typeof(SR), Name = "Report_BankBalance")]
        public virtual BankBalanceProvider BankBalanceProvider { get; set; }

        [Display(ResourceType = typeof(SR), Name = "Report_CashBalance")]
        public virtual CashBalanceType CashBalanceType { get; set; }

        public virtual bool OnlyWithDiscrepancy { get; set; }

        public virtual bool HideInterco { get; set; }

        public virtual BankBalanceAvailability BankBalanceAvailability { get; set; }

        public virtual CashBalanceChartAccountsGroupingType BalanceGroupingType { get; set; }

        public virtual CashBalanceChartType ChartType { get; set; }

        /// <summary>
        /// Rate date is the parsed ToDate unless spot rates are chosen or ToDate is blank, in which
        /// case it is the current UTC time.
        /// </summary>
        public virtual DateTime RateDate
        {
            get
            {
                // Example: with any option other than LastEntered and ToDate holding a date
                // string, that date is used. If ToDate is empty or only spaces, control falls
                // through to the current time.
                if (RateDateOptions != RateDateOptions.LastEntered
                 && !string.IsNullOrWhiteSpace(ToDate))
                {
                    // The converter result is unboxed straight to DateTime, with no null check.
                    return (DateTime) new FilterParameterConverter(typeof(DateTime))
                        .ConvertValue(ToDate, null);
                }
                
                // The value comes from the clock on each read, so two reads of RateDate can
                // differ.
                return DateTimeHelper.UtcNow;
            }
        }

        #endregion

        #endregion
    }
}
