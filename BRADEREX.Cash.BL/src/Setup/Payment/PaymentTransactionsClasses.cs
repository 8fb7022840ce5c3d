/*
 * Enumerations for payment transactions: a combinable status set, purpose codes for payments,
 * transfers and treasury flows, and who bears fees. Each member carries a Display attribute whose
 * name is looked up in the SR resource type, so UI text comes from resources rather than from
 * member names. The purpose enums share numeric codes, so values convert between them by casting,
 * though their member sets differ.
 */
using System;
using System.ComponentModel.DataAnnotations;

using NHibernate.Envers;
using NHibernate.Linq;
using NHibernate.Mapping;
using BRADEREX.Cash.BL.Setup.Payment;
using static BRADEREX.Cash.BL.Setup.Payment.PaymentTransactionStatus;

namespace BRADEREX.Cash.BL.Setup.Payment
{
    #region Enums

    /// <summary>
    /// Each member is a distinct power of two, so statuses can be OR-combined into masks and tested
    /// with HasFlag or bitwise AND; for example Sending | SendingError is 256 + 512 = 768. Bits 2
    /// through 64 belong to no member, and no member has the value 0, so a default status prints as
    /// 0.
    /// </summary>
    [Flags]
    public enum PaymentTransactionStatus
    {
        [Display(Name = "ToComplete", ResourceType = typeof(SR))]
        ToComplete = 1,

        [Display(Name = "Ready", ResourceType = typeof(SR))]
        Ready = 128,

        [Display(Name = "Sending", ResourceType = typeof(SR))]
        Sending = 256,

        [Display(Name = "SendingError", ResourceType = typeof(SR))]
        SendingError = 512,

        [Display(Name = "Sent", ResourceType = typeof(SR))]
        Sent = 1024,

        [Display(Name = "SendError", ResourceType = typeof(SR))]
        SendError = 2048,

        [Display(Name = "BankingStatusError", ResourceType = typeof(SR))]
        BankingStatusError = 4096,

        [Display(Name = "GetBankingStatusError", ResourceType = typeof(SR))]
        GetBankingStatusError = 8192,

        [Display(Name = "Completed", ResourceType = typeof(SR))]
        Completed = 16384,

        [Display(Name = "SendingCanceled", ResourceType = typeof(SR))]
        SendingCanceled = 32768
    }

    /// <summary>
    /// Backed by short, so every code must stay within -32768 to 32767. Codes are grouped with gaps
    /// (10 to 80, then 270 and 300 to 311), and a new member needs an unused number, since a
    /// duplicate would make two names alias one value.
    /// </summary>
    public enum PaymentPurposeType : short
    {
        [Display(Name = "None", ResourceType = typeof(SR))]
        None = 0,
        [Display(Name = "Salary", ResourceType = typeof(SR))]
        Salary = 10,
        [Display(Name = "Supplier", ResourceType = typeof(SR))]
        Supplier = 20,
        [Display(Name = "Pension", ResourceType = typeof(SR))]
        Pension = 30,
        [Display(Name = "Standard", ResourceType = typeof(SR))]
        Standard = 50,
        [Display(Name = "Other", ResourceType = typeof(SR))]
        Other = 60,
        [Display(Name = "GovernmentPayment", ResourceType = typeof(SR))]
        GovernmentPayment = 80,
        [Display(Name = "Currency", ResourceType = typeof(SR))]
        Currency = 270,
        [Display(Name = "CashManagementTransfer", ResourceType = typeof(SR))]
        CashManagementTransfer = 300,
        [Display(Name = "TradeSettlementPayment", ResourceType = typeof(SR))]
        TradeSettlementPayment = 301,
        [Display(Name = "Dividend", ResourceType = typeof(SR))]
        Dividend = 302,
        [Display(Name = "Hedging", ResourceType = typeof(SR))]
        Hedging = 303,
        [Display(Name = "Intercompany", ResourceType = typeof(SR))]
        Intercompany = 304,
        [Display(Name = "Interest", ResourceType = typeof(SR))]
        Interest = 305,
        [Display(Name = "Loan", ResourceType = typeof(SR))]
        Loan = 306,
        [Display(Name = "Securities", ResourceType = typeof(SR))]
        Securities = 307,
        [Display(Name = "SocialSecurityBenefit", ResourceType = typeof(SR))]
        SocialSecurityBenefit = 308,
        [Display(Name = "TaxPayment", ResourceType = typeof(SR))]
        TaxPayment = 309,
        [Display(Name = "Trade", ResourceType = typeof(SR))]
        Trade = 310,
        [Display(Name = "ValueAddedTaxPayment", ResourceType = typeof(SR))]
        ValueAddedTaxPayment = 311,
    }

    /// <summary>
    /// None displays under the resource key Default rather than None; the enum has no Flags
    /// attribute, so IssuerAndBeneficiary is its own code, 30, not a combination of Issuer and
    /// Beneficiary.
    /// </summary>
    public enum AllocationOfFeesType : short
    {
        [Display(Name = "Default", ResourceType = typeof(SR))]
        None = 0,
        [Display(Name = "Issuer", ResourceType = typeof(SR))]
        Issuer = 10,
        [Display(Name = "Beneficiary", ResourceType = typeof(SR))]
        Beneficiary = 20,
        [Display(Name = "IssuerAndBeneficiary", ResourceType = typeof(SR))]
        IssuerAndBeneficiary = 30
    }

    /// <summary>
    /// Matches PaymentPurposeType code for code except that it has no 304 member, so casting
    /// PaymentPurposeType.Intercompany to this type gives a value that Enum.IsDefined rejects and
    /// that prints as 304.
    /// </summary>
    public enum PaymenttTransferPurposeType : short
    {
        [Display(Name = "None", ResourceType = typeof(SR))]
        None = 0,
        [Display(Name = "Salary", ResourceType = typeof(SR))]
        Salary = 10,
        [Display(Name = "Supplier", ResourceType = typeof(SR))]
        Supplier = 20,
        [Display(Name = "Pension", ResourceType = typeof(SR))]
        Pension = 30,
        [Display(Name = "Standard", ResourceType = typeof(SR))]
        Standard = 50,
        [Display(Name = "Other", ResourceType = typeof(SR))]
        Other = 60,
        [Display(Name = "GovernmentPayment", ResourceType = typeof(SR))]
        GovernmentPayment = 80,
        [Display(Name = "Currency", ResourceType = typeof(SR))]
        Currency = 270,
        [Display(Name = "CashManagementTransfer", ResourceType = typeof(SR))]
        CashManagementTransfer = 300,
        [Display(Name = "TradeSettlementPayment", ResourceType = typeof(SR))]
        TradeSettlementPayment = 301,
        [Display(Name = "Dividend", ResourceType = typeof(SR))]
        Dividend = 302,
        [Display(Name = "Hedging", ResourceType = typeof(SR))]
        Hedging = 303,
        [Display(Name = "Interest", ResourceType = typeof(SR))]
        Interest = 305,
        [Display(Name = "Loan", ResourceType = typeof(SR))]
        Loan = 306,
        [Display(Name = "Securities", ResourceType = typeof(SR))]
        Securities = 307,
        [Display(Name = "SocialSecurityBenefit", ResourceType = typeof(SR))]
        SocialSecurityBenefit = 308,
        [Display(Name = "TaxPayment", ResourceType = typeof(SR))]
        TaxPayment = 309,
        [Display(Name = "Trade", ResourceType = typeof(SR))]
        Trade = 310,
        [Display(Name = "ValueAddedTaxPayment", ResourceType = typeof(SR))]
        ValueAddedTaxPayment = 311,
    }

    /// <summary>
    /// Uses 300 and 304, the same numbers as CashManagementTransfer and Intercompany in
    /// PaymentPurposeType; members are declared out of numeric order, but Enum.GetValues returns
    /// them sorted by value: None, Treasury, Intercompany.
    /// </summary>
    public enum TreasuryPurposeType : short
    {
        [Display(Name = "None", ResourceType = typeof(SR))]
        None = 0,
        [Display(Name = "Intercompany", ResourceType = typeof(SR))]
        Intercompany = 304,
        [Display(Name = "Treasury", ResourceType = typeof(SR))]
        Treasury = 300
    }

    #endregion Enums
}
