/*
 * Short-backed enums of sparse purpose codes, with each member's OriginalNameAttribute giving the
 * service-side name.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment {

    /// <summary>
    /// Backed by short because the codes reach 311, beyond byte's 255 limit. The codes are sparse
    /// (for example 50, then 80, then 300), so a cast from 4 or 304 names no member here.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("PaymenttTransferPurposeType")]
    public enum PaymenttTransferPurposeType : short {

        /// <summary>
        /// None is 0 and is what a default field of this type holds.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("None")]
        None = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Salary")]
        Salary = 10,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Supplier")]
        Supplier = 20,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Pension")]
        Pension = 30,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Standard")]
        Standard = 50,

        [global::Microsoft.OData.Client.OriginalNameAttribute("GovernmentPayment")]
        GovernmentPayment = 80,

        /// <summary>
        /// From 300 the codes run consecutively to 311 except for 304, which TreasuryPurposeType
        /// uses.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("CashManagementTransfer")]
        CashManagementTransfer = 300,

        [global::Microsoft.OData.Client.OriginalNameAttribute("TradeSettlementPayment")]
        TradeSettlementPayment = 301,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Dividend")]
        Dividend = 302,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Hedging")]
        Hedging = 303,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Interest")]
        Interest = 305,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Loan")]
        Loan = 306,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Securities")]
        Securities = 307,

        [global::Microsoft.OData.Client.OriginalNameAttribute("SocialSecurityBenefit")]
        SocialSecurityBenefit = 308,

        [global::Microsoft.OData.Client.OriginalNameAttribute("TaxPayment")]
        TaxPayment = 309,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Trade")]
        Trade = 310,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueAddedTaxPayment")]
        ValueAddedTaxPayment = 311,
    }


    /// <summary>
    /// Apart from None = 0, its two codes, 304 and 313, appear nowhere in
    /// PaymenttTransferPurposeType, so the two enums share only the zero value. Short is needed
    /// because both codes exceed 255.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("TreasuryPurposeType")]
    public enum TreasuryPurposeType : short {

        [global::Microsoft.OData.Client.OriginalNameAttribute("None")]
        None = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Intercompany")]
        Intercompany = 304,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Treasury")]
        Treasury = 313,
    }
}
