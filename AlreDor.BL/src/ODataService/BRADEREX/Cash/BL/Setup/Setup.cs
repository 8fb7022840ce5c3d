/*
 * Byte- and int-backed enums for cash setup: balance availability and calculation, calculation
 * basis and type, grid and chart grouping, discrepancy scope, checks, fees, frequencies and
 * rounding. Each member's OriginalNameAttribute gives the name the OData client matches against
 * the service. Members with the same name often carry different numbers across these enums, so
 * convert values between them by name rather than by casting the number.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup {

    /// <summary>
    /// Int-based because no underlying type is declared. TrxDate is 0 and ValueDate 1, the reverse
    /// order of CashDateType, where Value is 0 and Transaction 1.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountFeeAnalysis")]
    public enum AccountFeeAnalysis {

        [global::Microsoft.OData.Client.OriginalNameAttribute("TrxDate")]
        TrxDate = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueDate")]
        ValueDate = 1,
    }


    /// <summary>
    /// Standard is 0, so an unset field holds Standard rather than Bank.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("AvailableBalances")]
    public enum AvailableBalances : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Standard")]
        Standard = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        Bank = 1,
    }


    /// <summary>
    /// BalancingTolerance is 0 and is the default value of a field of this type.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalancingType")]
    public enum BalancingType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("BalancingTolerance")]
        BalancingTolerance = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("BalanceToRetain")]
        BalanceToRetain = 1,
    }


    /// <summary>
    /// Daily is 0, AvrgOfNmbr 1 and BalAvrg 2; this is a single choice, not combinable flags.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CalculateBalances")]
    public enum CalculateBalances : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Daily")]
        Daily = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("AvrgOfNmbr")]
        AvrgOfNmbr = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("BalAvrg")]
        BalAvrg = 2,
    }

    /// <summary>
    /// Member values are positions, not day counts: Basis360 is 0 and Basis365 is 1, so the numeric
    /// value cannot be read as 360 or 365.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CalculationBasisEnum")]
    public enum CalculationBasisEnum : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Basis360")]
        Basis360 = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Basis365")]
        Basis365 = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("BasisCustom")]
        BasisCustom = 2,
    }


    /// <summary>
    /// Level is 0 and Step 1, so Level is the default.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CalculationTypeEnum")]
    public enum CalculationTypeEnum : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Level")]
        Level = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Step")]
        Step = 1,
    }


    /// <summary>
    /// Starts with None = 0, so Company is 1 and Bank 2, one higher than in
    /// CashGridAccountsGroupingType. Account and the three group members share the numbers 3 to 6
    /// in both enums. Casting 2 across gives Bank here but Currency there.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashBalanceChartAccountsGroupingType")]
    public enum CashBalanceChartAccountsGroupingType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("None")]
        None = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Company")]
        Company = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        Bank = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        Account = 3,

        [global::Microsoft.OData.Client.OriginalNameAttribute("CompanyGroup")]
        CompanyGroup = 4,

        [global::Microsoft.OData.Client.OriginalNameAttribute("BankGroup")]
        BankGroup = 5,

        [global::Microsoft.OData.Client.OriginalNameAttribute("AccountGroup")]
        AccountGroup = 6,
    }

    /// <summary>
    /// Flags with the same members and values as CorrespondenceApplicability: Automatic | ManualRec
    /// is 3, and 0 names no member, so HasFlag(Automatic) on 0 is false.
    /// </summary>
    [global::System.Flags]
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashDiscrepancyApplicability")]
    public enum CashDiscrepancyApplicability : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Automatic")]
        Automatic = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ManualRec")]
        ManualRec = 2,
    }


    /// <summary>
    /// Forecast (0) and Actual (1) come first, then four delta members numbered 2 to 5 that pair FA
    /// with AF, each with a pct variant. There is no Flags attribute, so each value names one
    /// member.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashGridAFBalanceType")]
    public enum CashGridAFBalanceType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Forecast")]
        Forecast = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Actual")]
        Actual = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("DeltaFA")]
        DeltaFA = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("DeltaAF")]
        DeltaAF = 3,

        [global::Microsoft.OData.Client.OriginalNameAttribute("DeltaFApct")]
        DeltaFApct = 4,

        [global::Microsoft.OData.Client.OriginalNameAttribute("DeltaAFpct")]
        DeltaAFpct = 5,
    }


    /// <summary>
    /// Company is 0, and Currency is 2, a member absent from CashBalanceChartAccountsGroupingType.
    /// Account and the group members 3 to 6 share numbers with that enum.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashGridAccountsGroupingType")]
    public enum CashGridAccountsGroupingType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Company")]
        Company = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        Bank = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Currency")]
        Currency = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        Account = 3,

        [global::Microsoft.OData.Client.OriginalNameAttribute("CompanyGroup")]
        CompanyGroup = 4,

        [global::Microsoft.OData.Client.OriginalNameAttribute("BankGroup")]
        BankGroup = 5,

        [global::Microsoft.OData.Client.OriginalNameAttribute("AccountGroup")]
        AccountGroup = 6,
    }


    /// <summary>
    /// Cash is 0 and Bank 1, followed by two delta members, DeltaCfBnk (2) and DeltaBnkCf (3),
    /// named in opposite orders.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashGridBalanceType")]
    public enum CashGridBalanceType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Cash")]
        Cash = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        Bank = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("DeltaCfBnk")]
        DeltaCfBnk = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("DeltaBnkCf")]
        DeltaBnkCf = 3,
    }


    /// <summary>
    /// SubCategory is 0, Status 1 and Code 2; Code is also 2 in CashGridRowType, where 0 is System.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashGridGroupingType")]
    public enum CashGridGroupingType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("SubCategory")]
        SubCategory = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Status")]
        Status = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        Code = 2,
    }


    /// <summary>
    /// System is 0, Category 1 and Code 2, so the default value of an unset field is System.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashGridRowType")]
    public enum CashGridRowType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("System")]
        System = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Category")]
        Category = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        Code = 2,
    }


    /// <summary>
    /// Flow is 0 and Budget 1, so the default is Flow.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashGridType")]
    public enum CashGridType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Flow")]
        Flow = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Budget")]
        Budget = 1,
    }


    /// <summary>
    /// No Flags attribute, so one option is held at a time; Round | Compare would be 3, which no
    /// member names.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CheckOptions")]
    public enum CheckOptions : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Align")]
        Align = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Round")]
        Round = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Compare")]
        Compare = 2,
    }

    /// <summary>
    /// Int-based, because no underlying type is declared; Number is 0 and Amount 1.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CommissionFeeType")]
    public enum CommissionFeeType {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Number")]
        Number = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Amount")]
        Amount = 1,
    }

    /// <summary>
    /// Custom is 0, so a field left unset is Custom, not AuthorizationLimit.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("DebitAmountProvider")]
    public enum DebitAmountProvider : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Custom")]
        Custom = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("AuthorizationLimit")]
        AuthorizationLimit = 1,
    }


    /// <summary>
    /// Only Monthly, Quarterly and Biannually exist, numbered 0 to 2; unlike Periodicity, there is
    /// no yearly member here.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("Frequency")]
    public enum Frequency : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Monthly")]
        Monthly = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Quarterly")]
        Quarterly = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Biannually")]
        Biannually = 2,
    }


    /// <summary>
    /// Standard is 0 and Average 1, so the default is Standard.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("NotUsedFeeBalancesType")]
    public enum NotUsedFeeBalancesType : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Standard")]
        Standard = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Average")]
        Average = 1,
    }


    /// <summary>
    /// Month is 0 here but 4 in CashDateStep and 1 in SubPeriod, so a numeric cast between them
    /// changes the period; Year is 3.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("Periodicity")]
    public enum Periodicity : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Month")]
        Month = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Quarter")]
        Quarter = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("SixMonths")]
        SixMonths = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Year")]
        Year = 3,
    }


    /// <summary>
    /// Values are positions, not powers of ten: Cent is 0 and Unit 1, up to Millions at 5, with
    /// nothing between Thousands (4) and Millions (5).
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("Roundup")]
    public enum Roundup : byte {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Cent")]
        Cent = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Unit")]
        Unit = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Tens")]
        Tens = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Hundreds")]
        Hundreds = 3,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Thousands")]
        Thousands = 4,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Millions")]
        Millions = 5,
    }
}
