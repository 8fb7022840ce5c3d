/*
 * Declares the byte-backed ways to group accounts in the cash balance chart report, labelled
 * through the GeneralSetupSR alias.
 */
using System.ComponentModel.DataAnnotations;
using GeneralSetupSR = BRADEREX.GeneralSetup.BL.SR;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Type of groping accounts in cash balance chart report
/// </summary>
public enum CashBalanceChartAccountsGroupingType : byte
{
    /// <summary>
    /// None is 0, the value of an unset field.
    /// </summary>
    [Display(Name = nameof(GeneralSetupSR.None), ResourceType = typeof(GeneralSetupSR))]
    None,
    /// <summary>
    /// Company is 1 and Bank is 2 here, but 0 and 1 in CashGridAccountsGroupingType, so convert
    /// between the two by name.
    /// </summary>
    [Display(Name = nameof(GeneralSetupSR.Company), ResourceType = typeof(GeneralSetupSR))]
    Company,
    [Display(Name = nameof(GeneralSetupSR.Bank), ResourceType = typeof(GeneralSetupSR))]
    Bank,
    [Display(Name = nameof(GeneralSetupSR.Account), ResourceType = typeof(GeneralSetupSR))]
    Account,
    /// <summary>
    /// The group members follow the single-entity members, at values 4 to 6.
    /// </summary>
    [Display(Name = nameof(GeneralSetupSR.CompanyGroup), ResourceType = typeof(GeneralSetupSR))]
    CompanyGroup,
    [Display(Name = nameof(GeneralSetupSR.BankGroup), ResourceType = typeof(GeneralSetupSR))]
    BankGroup,
    [Display(Name = nameof(GeneralSetupSR.AccountGroup), ResourceType = typeof(GeneralSetupSR))]
    AccountGroup,
}
