using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security.Rights;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Reporting.Filters
{
    /// <summary>
    ///   Provides filter options of <see cref="BankAccountAnalysisRpt" />.
    /// </summary>
    [ClassId("A1B0E29E-729F-4E07-A8F1-8CC97AD6E9A7")]
    [DisplayEntityName("Report_BankAccountAnalysisTitle", typeof (SR))]
    [DisplayResource(typeof (SR))]
    [EntityCategory(typeof (ReportCategoryCash), EntityUsage.AllPossible, false, 10)]
    public class BankAccountAnalysisRptFilter : IntervalDateReportFilter<Account2Cash, BankAccountAnalysisRptRights>
    {
        /// <summary>
        ///   The entity type which is root for all settings defining saveable filter layouts.
        /// </summary>
        public static readonly Type SAVED_ROOT_ENTITY_TYPE = typeof (Account2Cash);

        /// <summary>
        ///   Initializes a new instance of the <see cref="BankAccountAnalysisRptFilter" />-class.
        /// </summary>
        public BankAccountAnalysisRptFilter()
        {
            // The default period is the current calendar month, stored as fixed dates rather than
            // sliding formulas, so a filter saved now keeps this month's bounds when it is
            // reopened later.
            FromDateFormula = SlidingDateCalculator.ToFixedDate(
                DateTimeHelper.UtcNow.StartOfMonth() );

            // The month's end is computed from the same clock as its start; both bounds are taken
            // from the UTC clock, not local time.
            ToDateFormula = SlidingDateCalculator.ToFixedDate(
                DateTimeHelper.UtcNow.EndOfMonth() );

            // Saved layouts of this filter are keyed under the Account2Cash root with this suffix;
            // changing either string orphans the layouts already stored in the database.
            this.SetPathAndSuffix( SAVED_ROOT_ENTITY_TYPE, "BANK_ACCOUNT_ANALYSIS" );
        }
        /// <summary>
        ///     Select the accounts by personal filter.
        /// </summary>
        public virtual SelectBy SelectBy { get; set; }
        /// <summary>
        ///   Banks
        /// </summary>
        public virtual ISet<Bank> Banks { get; set; } = new HashSet<Bank>();
        /// <summary>
        ///   Companies     
        /// </summary>
        public virtual ISet<Company> Companies { get; set; } = new HashSet<Company>();
        /// <summary>
        ///   Currencies  
        /// </summary>
        public virtual ISet<Currency> Currencies { get; set; } = new HashSet<Currency>();
        /// <summary>
        ///   Account for terms.
        /// </summary>
        [Display( Name = "AccForTerms", ResourceType = typeof(SR) )]
        public virtual Account2Cash AcTrm { get; set; }
        /// <summary>
        /// No default is set here, so a new filter starts at the enum's zero value; GetEntityName
        /// throws for any value other than Account, Total or Entity.
        /// </summary>
        public virtual GroupingType GroupingType { get; set; }
        /// <summary>
        ///   The currency of the generated report.
        /// </summary>
        [Display( Name = "Currency", ResourceType = typeof(SR) )]
        public virtual Currency RptCcy { get; set; }
        /// <summary>
        ///   The reference currency.
        /// </summary>
        [Display( Name = "ReferenceCurrency", ResourceType = typeof(SR) )]
        public virtual Currency RefCcy { get; set; }
        /// <summary>
        ///   The <see cref="QuotationPlace"/> for FX transactions. 
        /// </summary>
        [Display( Name = "QuotationPlace", ResourceType = typeof(GeneralSetup.BL.SR) )]
        public virtual QuotationPlace QuotationPlace { get; set; }
        /// <summary>
        ///   Select the rate date option.
        /// </summary>
        public virtual RateDateOptions RateDateOption { get; set; }
        /// <summary>
        ///   The provider for the periods of the report.
        /// </summary>
        public virtual OptionProvider PeriodProvider { get; set; }
        /// <summary>
        ///   The format type.
        /// </summary>
        public virtual FormatType FormatType { get; set; }
        /// <summary>
        ///   The sub-period type.
        /// </summary>
        public virtual SubPeriod SubPeriod { get; set; }
        /// <summary>
        ///   The provider for the reworking type.
        /// </summary>
        public virtual OptionProvider ReworkingProvider { get; set; }
        /// <summary>
        ///   Activate the reworking?
        /// </summary>
        public virtual bool ActivateReworking { get; set; }
        /// <summary>
        ///   Activate the reworking anticipation?
        /// </summary>
        public virtual bool ActivateAnticipation { get; set; }
        /// <summary>
        ///   Include commissions to reworking?
        /// </summary>
        public virtual bool IncludeCommissionsToReworking { get; set; }
        /// <summary>
        ///   Should all posted premiums be shown? 
        /// </summary>
        public virtual bool ShowPostedPremiums { get; set; }
        /// <summary>
        ///   Should the internally posted premiums be shown? 
        /// </summary>
        public virtual bool ShowIntPostedPremiums { get; set; }
        /// <summary>
        ///   The transaction type. 
        /// </summary>
        public virtual TransactionType TransactionType { get; set; } = TransactionType.All;
        /// <summary>
        ///   Account for premiums.
        /// </summary>
        [Display( Name = "AccForPremiums", ResourceType = typeof (SR) )]
        public virtual Account2Cash AcPrm { get; set; }
        /// <summary>
        ///   Cash flow status for premiums.
        /// </summary>
        [Display( Name = "Status", ResourceType = typeof (SR) )]
        public virtual CashFlowStatus PrmStatus { get; set; }
        /// <summary>
        ///   Posting mode for premiums.
        /// </summary>
        public virtual PostingMode PostingMode { get; set; }
        /// <summary>
        ///   Total debit flow code.
        /// </summary>
        [Display( Name = "DebitFlowCode", ResourceType = typeof (SR) )]
        public virtual FlowCode TDbCd { get; set; }
        /// <summary>
        ///   Total credit flow code.
        /// </summary>
        [Display( Name = "CreditFlowCode", ResourceType = typeof (SR) )]
        public virtual FlowCode TCrCd { get; set; }
        /// <summary>
        ///   Total budget code.
        /// </summary>
        public virtual BudgetCode TBd { get; set; }
        /// <summary>
        ///   Cr. interest.
        /// </summary>
        [Display( Name = "Report_CreditInterest", ResourceType = typeof (SR) )]
        public virtual bool CreditInterest { get; set; }
        /// <summary>
        ///   Cr. interest flow code.
        /// </summary>
        public virtual FlowCode CICd { get; set; }
        /// <summary>
        ///   Cr. interest budget code.
        /// </summary>
        public virtual BudgetCode CIBd { get; set; }
        /// <summary>
        ///   Debit interest.
        /// </summary>
        [Display( Name = "Report_DebitInterest", ResourceType = typeof (SR) )]
        public virtual bool DebitInterest { get; set; }
        /// <summary>
        ///   Debit interest flow code.
        /// </summary>
        public virtual FlowCode DICd { get; set; }
        /// <summary>
        ///   Debit interest budget code.
        /// </summary>
        public virtual BudgetCode DIBd { get; set; }
        /// <summary>
        ///   Highest overdraft fee.
        /// </summary>
        [Display( Name = "Report_HighestOverdraftFee", ResourceType = typeof (SR) )]
        public virtual bool HighestOverdraftFee { get; set; }
        /// <summary>
        ///   Highest overdraft flow code.
        /// </summary>
        public virtual FlowCode HOFCd { get; set; }
        /// <summary>
        ///   Highest overdraft budget code.
        /// </summary>
        public virtual BudgetCode HOFBd { get; set; }
        /// <summary>
        ///   Not used fee.
        /// </summary>
        [Display( Name = "Report_NotUsedFee", ResourceType = typeof (SR) )]
        public virtual bool NotUsedFee { get; set; }
        /// <summary>
        ///   Not used flow code.
        /// </summary>
        public virtual FlowCode NUDCd { get; set; }
        /// <summary>
        ///   Not used budget code.
        /// </summary>
        public virtual BudgetCode NUDBd { get; set; }
        /// <summary>
        ///   Show commissions.
        /// </summary>
        [Display( Name = "Report_Commissions", ResourceType = typeof (SR) )]
        public virtual bool Commissions { get; set; }
        /// <summary>
        ///   Commissions flow code.
        /// </summary>
        public virtual FlowCode ComCd { get; set; }
        /// <summary>
        ///   Commissions budget code.
        /// </summary>
        public virtual BudgetCode ComBd { get; set; }
        /// <summary>
        ///   The commission posting mode.
        /// </summary>
        public virtual CommissionPostingMode ComPostingMode { get; set; }
        /// <summary>
        ///   Show account management fee ?
        /// </summary>
        [Display( Name = "Report_AccountManagementFee", ResourceType = typeof (SR) )]
        public virtual bool AccountManagementFee { get; set; }
        /// <summary>
        ///   Account management fee flow code.
        /// </summary>
        public virtual FlowCode AMFCd { get; set; }
        /// <summary>
        ///   Account management fee budget code.
        /// </summary>
        public virtual BudgetCode AMFBd { get; set; }
        /// <summary>
        ///   Show sum reworking amount ?
        /// </summary>
        [Display( Name = "Report_ReworkingAmount", ResourceType = typeof (SR) )]
        public virtual bool Reworking { get; set; }
        /// <summary>
        ///   Reworking debit flow code.
        /// </summary>
        [Display( Name = "DebitFlowCode", ResourceType = typeof (SR) )]
        public virtual FlowCode RwDCd { get; set; }
        /// <summary>
        ///   Reworking credit flow code.
        /// </summary>
        [Display( Name = "CreditFlowCode", ResourceType = typeof (SR) )]
        public virtual FlowCode RwCCd { get; set; }
        /// <summary>
        ///   Reworking budget code.
        /// </summary>
        public virtual BudgetCode RwBd { get; set; }
        /// <summary>
        ///   Show sum reworking anticipation amount ?
        /// </summary>
        [Display( Name = "Report_ReworkingAnticipationAmount", ResourceType = typeof (SR) )]
        public virtual bool ReworkingAnticipation { get; set; }
        /// <summary>
        ///   Reworking anticipation debit flow code.
        /// </summary>
        [Display( Name = "DebitFlowCode", ResourceType = typeof (SR) )]
        public virtual FlowCode RwADCd { get; set; }
        /// <summary>
        ///   Reworking anticipation credit flow code.
        /// </summary>
        [Display( Name = "CreditFlowCode", ResourceType = typeof (SR) )]
        public virtual FlowCode RwACCd { get; set; }
        /// <summary>
        ///   Reworking anticipation budget code.
        /// </summary>
        public virtual BudgetCode RwABd { get; set; }
        /// <summary>
        ///   Name the refworking by anticipation.
        /// </summary>
        [Display( Name = "Report_AnticipationAmount", ResourceType = typeof (SR) )]
        public virtual bool Anticipation { get; set; }
        /// <summary>
        ///   Anticipation debit flow code.
        /// </summary>
        [Display( Name = "DebitFlowCode", ResourceType = typeof (SR) )]
        public virtual FlowCode AntDCd { get; set; }
        /// <summary>
        ///   Anticipation credit flow code.
        /// </summary>
        [Display( Name = "CreditFlowCode", ResourceType = typeof (SR) )]
        public virtual FlowCode AntCCd { get; set; }
        /// <summary>
        ///   Anticipation budget code.
        /// </summary>
        public virtual BudgetCode AntBd { get; set; }
        /// <summary>
        ///     Get the default values for the filter.
        /// </summary>
        /// <returns>The default values for the filter.</returns>
        public static BankAccountAnalysisRptFilter GetDefault()
        {
            // The area setting may have no value, in which case both report and reference currency
            // start as null and must be chosen before the report can convert amounts.
            var defaultRefc = IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;
            // The quotation place is taken as is and may also be null when no default is
            // configured.
            var defaultQP = IocContainer.Get<DefaultQPSetting>().Value;
            // Only the currencies and the quotation place get defaults here; the period comes from
            // the constructor and every premium option starts switched off with no codes.
            return new BankAccountAnalysisRptFilter
                   {
                       RptCcy = defaultRefc,
                       RefCcy = defaultRefc,
                       QuotationPlace = defaultQP
                   };
        }
        /// <summary>
        ///   Get the selected entities of the filter.
        /// </summary>
        /// <returns>The entities of the filter.</returns>
        public virtual IReadOnlyCollection<ISelectByEntity> GetEntities()
        {
            // Only the set matching the current SelectBy is returned; entities left in the other
            // sets are ignored by this method, even though IsAtLeastOneEntitySelected counts them.
            switch ( SelectBy )
            {
                // Accounts is inherited from the base filter and is not among the sets mapped in
                // this class.
                case SelectBy.Accounts:               
                    // The result is read-only so callers cannot change the persisted set through
                    // it.
                    return Accounts.AsReadOnlyCollection();
                case SelectBy.Banks:                   
                    return Banks.AsReadOnlyCollection();
                case SelectBy.Companies:              
                    return Companies.AsReadOnlyCollection();
                case SelectBy.Currencies:             
                    return Currencies.AsReadOnlyCollection();
                // A SelectBy value added later must get a case here and in GetEntityName, or both
                // methods throw.
                default:
                    throw new ArgumentException( "Unknown entity" );
            }
        }
        /// <summary>
        ///   Get the name of the entities.
        /// </summary>
        /// <returns>The name of the entities.</returns>
        public virtual string GetEntityName()
        {
            // The column caption depends on the grouping first and only falls back to the
            // selection kind when grouping is by entity.
            switch( GroupingType )
            {
                // Grouping by account always shows the account caption, whatever the selection
                // kind.
                case GroupingType.Account:
                    return SR.Account;
                case GroupingType.Total:
                    return SR.GroupingType_Total;
                // With entity grouping the caption follows what was selected, e.g. selecting banks
                // gives the bank caption.
                case GroupingType.Entity:
                    switch( SelectBy )
                    {
                        case SelectBy.Accounts:               
                            return SR.Account;
                        case SelectBy.Banks:                   
                            return SR.Bank;
                        case SelectBy.Companies:              
                            return SR.Company;
                        case SelectBy.Currencies:             
                            return SR.Currency;
                        default:
                            throw new ArgumentException( "Unknown entity" );
                    }
                // Any unhandled grouping value throws instead of yielding an empty caption.
                default:
                    throw new ArgumentException( "Unknown grouping type" );
            }
        }
        /// <summary>
        ///   Get the number of months in a subperiod.
        /// </summary>
        /// <returns>The number of months in a subperiod.</returns>
        public virtual int GetNumberOfMonthInSubPeriod()
        {
            // The month count drives sub-period slicing of the report period, e.g. a quarter gives
            // 3, so a 12-month period splits into 4 columns.
            switch ( SubPeriod )
            {
                case SubPeriod.Month:
                    return 1;
                case SubPeriod.Quater:
                    return 3;
                case SubPeriod.SixMonth:
                    return 6;
                case SubPeriod.Year:
                    return 12;
                // None returns 0, so callers that divide by or step through this count must treat
                // zero as no sub-periods.
                case SubPeriod.None:
                    return 0;
                default:
                    throw new ArgumentException( "Unknown sub-period" );
            }
        }
        /// <summary>
        ///   Get the rate date for fx rates.
        /// </summary>
        /// <returns>The rate date.</returns>
        public virtual DateTime GetRateDate()
        {
            // The rate date decides which FX rates convert amounts into the report currency.
            switch ( RateDateOption )
            {
                // Last entered uses the current UTC time, so the same saved filter can give
                // different converted amounts on different days.
                case RateDateOptions.LastEntered:
                    return DateTimeHelper.UtcNow;
                // End date ties conversion to the period's end, so reruns of a closed period give
                // the same rates.
                case RateDateOptions.EndDate:
                    return ToDate;
                default:
                    throw new ArgumentException( "Unknown rate date option" );
            }
        }
        /// <summary>
        ///   Get the selected cash flow statuses.
        /// </summary>
        /// <returns>The cash flow statuses.</returns>
        public virtual ISet<CashFlowStatus> GetCashFlowStatuses()
        {
            // A new set is built on each call, so callers may change it without touching the
            // filter.
            switch ( TransactionType )
            {
                // All covers plan, interim and actual flows, e.g. three statuses in the set.
                case TransactionType.All:
                    return new HashSet<CashFlowStatus>
                           {
                               CashFlowStatus.Original,
                               CashFlowStatus.Confirmed,
                               CashFlowStatus.Actual
                           };
                // Actual narrows the report to booked flows only.
                case TransactionType.Actual:
                    return new HashSet<CashFlowStatus>
                           {
                               CashFlowStatus.Actual
                           };
                // Any other transaction type throws instead of returning an empty set that would
                // silently empty the report.
                default:
                    throw new ArgumentException( "Unknown transaction type" );
            }
        }
        /// <summary>
        ///   Check whether at least one entity is selected.
        /// </summary>
        /// <returns>
        ///   TRUE if at least one entity is selected; FALSE otherwise.
        /// </returns>
        public virtual bool IsAtLeastOneEntitySelected()
        {
            // Any non-empty set counts, regardless of SelectBy, so this can return true while
            // GetEntities returns an empty collection for the selected kind.
            return !Accounts.IsNullOrEmpty() ||
                   !Banks.IsNullOrEmpty()    ||
                   !Companies.IsNullOrEmpty()||
                   !Currencies.IsNullOrEmpty();
        }
        /// <summary>
        ///   Get the premium options from this filter.
        /// </summary>
        /// <returns>The premium options.</returns>
        public virtual PremiumsOptions GetPremiumsOptions()
        {
            // Only the premium-related settings are copied into a standalone options object, with
            // RptCcy as the premium currency; references are shared, not cloned, so later changes
            // to the filter do not reach an options object already built.
            return new PremiumsOptions
            {
                // General
                AccountForPremiums = AcPrm,
                Currency = RptCcy,
                QuotationPlace = QuotationPlace,
                Status = PrmStatus,
                PostingMode = PostingMode,

                // Total
                TotalDebitFlowCode = TDbCd,
                TotalCreditFlowCode = TCrCd,
                TotalBudgetCode = TBd,

                // Debit Interest
                DebitInterest = DebitInterest,
                DIFlowCode = DICd,
                DIBudgetCode = DIBd,

                // Credit Interest
                CreditInterest = CreditInterest,
                CIFlowCode = CICd,
                CIBudgetCode = CIBd,

                // Highest overdraft fee
                HighestOverdraftFee = HighestOverdraftFee,
                HOFFlowCode = HOFCd,
                HOFBudgetCode = HOFBd,

                // Not used fee
                NotUsedFee = NotUsedFee,
                NUDFlowCode = NUDCd,
                NUDBudgetCode = NUDBd,

                // Show commissions
                Commissions = Commissions,
                ComFlowCode = ComCd,
                ComBudgetCode = ComBd,
                ComPostingMode = ComPostingMode,

                // Account management fee
                AccountManagementFee = AccountManagementFee,
                AMFFlowCode = AMFCd,
                AMFBudgetCode = AMFBd,

                // Reworking
                Reworking = Reworking,
                ReworkingCrFlowCode = RwCCd,
                ReworkingDbFlowCode = RwDCd,
                ReworkingBudgetCode = RwBd,

                // Reworking anticipation
                ReworkingAnticipation = ReworkingAnticipation,
                ReworkingAnticipationCrFlowCode = RwACCd,
                ReworkingAnticipationDbFlowCode = RwADCd,
                ReworkingAnticipationBudgetCode = RwABd,

                // Anticipation
                Anticipation = Anticipation,
                AnticipationCrFlowCode = AntCCd,
                AnticipationDbFlowCode = AntDCd,
                AnticipationBudgetCode = AntBd
            };
        }
    }
    /// <summary>
    ///   Provides premium options.
    /// </summary>
    public class PremiumsOptions
    {
        /// <summary>
        ///   Account for premiums.
        /// </summary>
        public Account2Cash AccountForPremiums { get; set; }
        /// <summary>
        ///   The currency of the generated report.
        /// </summary>
        public Currency Currency { get; set; }
        /// <summary>
        ///   The <see cref="QuotationPlace"/> for FX transactions. 
        /// </summary>
        public QuotationPlace QuotationPlace { get; set; }
        /// <summary>
        ///   Cash flow status for premiums.
        /// </summary>
        public CashFlowStatus Status { get; set; }
        /// <summary>
        ///   Posting mode for premiums.
        /// </summary>
        public PostingMode PostingMode { get; set; }
        /// <summary>
        ///   Total debit flow code.
        /// </summary>
        public FlowCode TotalDebitFlowCode { get; set; }
        /// <summary>
        ///   Total credit flow code.
        /// </summary>
        public FlowCode TotalCreditFlowCode { get; set; }
        /// <summary>
        ///   Total budget code.
        /// </summary>
        public BudgetCode TotalBudgetCode { get; set; }
        /// <summary>
        ///   Debit interest.
        /// </summary>
        public bool DebitInterest { get; set; }
        /// <summary>
        ///   Debit interest flow code.
        /// </summary>
        public FlowCode DIFlowCode { get; set; }
        /// <summary>
        ///   Debit interest budget code.
        /// </summary>
        public BudgetCode DIBudgetCode { get; set; }
        /// <summary>
        ///   Cr. interest.
        /// </summary>
        public bool CreditInterest { get; set; }
        /// <summary>
        ///   Cr. interest flow code.
        /// </summary>
        public FlowCode CIFlowCode { get; set; }
        /// <summary>
        ///   Cr. interest budget code.
        /// </summary>
        public BudgetCode CIBudgetCode { get; set; }
        /// <summary>
        ///   Highest overdraft fee.
        /// </summary>
        public bool HighestOverdraftFee { get; set; }
        /// <summary>
        ///   Highest overdraft flow code.
        /// </summary>
        public FlowCode HOFFlowCode { get; set; }
        /// <summary>
        ///   Highest overdraft budget code.
        /// </summary>
        public BudgetCode HOFBudgetCode { get; set; }
        /// <summary>
        ///   Not used fee.
        /// </summary>
        public bool NotUsedFee { get; set; }
        /// <summary>
        ///   Not used flow code.
        /// </summary>
        public FlowCode NUDFlowCode { get; set; }
        /// <summary>
        ///   Not used budget code.
        /// </summary>
        public BudgetCode NUDBudgetCode { get; set; }
        /// <summary>
        ///   Show commissions.
        /// </summary>
        public bool Commissions { get; set; }
        /// <summary>
        ///   Commissions flow code.
        /// </summary>
        public FlowCode ComFlowCode { get; set; }
        /// <summary>
        ///   Commissions budget code.
        /// </summary>
        public BudgetCode ComBudgetCode { get; set; }
        /// <summary>
        ///   The commission posting mode.
        /// </summary>
        public CommissionPostingMode ComPostingMode { get; set; }
        /// <summary>
        ///   Show account management fee ?
        /// </summary>
        public bool AccountManagementFee { get; set; }
        /// <summary>
        ///   Account management fee flow code.
        /// </summary>
        public FlowCode AMFFlowCode { get; set; }
        /// <summary>
        ///   Account management fee budget code.
        /// </summary>
        public BudgetCode AMFBudgetCode { get; set; }
        /// <summary>
        ///   Show sum reworking amount ?
        /// </summary>
        public bool Reworking { get; set; }
        /// <summary>
        ///   Reworking credit flow code.
        /// </summary>
        public FlowCode ReworkingCrFlowCode { get; set; }
        /// <summary>
        ///   Reworking debit flow code.
        /// </summary>
        public FlowCode ReworkingDbFlowCode { get; set; }
        /// <summary>
        ///   Reworking budget code.
        /// </summary>
        public BudgetCode ReworkingBudgetCode { get; set; }
        /// <summary>
        ///   Show sum reworking anticipation amount ?
        /// </summary>
        public bool ReworkingAnticipation { get; set; }
        /// <summary>
        ///   Reworking anticipation credit flow code.
        /// </summary>
        public FlowCode ReworkingAnticipationCrFlowCode { get; set; }
        /// <summary>
        ///   Reworking anticipation debit flow code.
        /// </summary>
        public FlowCode ReworkingAnticipationDbFlowCode { get; set; }
        /// <summary>
        ///   Reworking anticipation budget code.
        /// </summary>
        public BudgetCode ReworkingAnticipationBudgetCode { get; set; }
        /// <summary>
        ///   Name the refworking by anticipation.
        /// </summary>
        public bool Anticipation { get; set; }
        /// <summary>
        ///   Anticipation credit flow code.
        /// </summary>
        public FlowCode AnticipationCrFlowCode { get; set; }
        /// <summary>
        ///   Anticipation debit flow code.
        /// </summary>
        public FlowCode AnticipationDbFlowCode { get; set; }
        /// <summary>
        ///   Anticipation budget code.
        /// </summary>
        public BudgetCode AnticipationBudgetCode { get; set; }
    }
}
