/*
 * Declares the byte-backed ways to group cash grid accounts by entity, with explicit values 0 to 6
 * and labels from GeneralSetupSR.
 */
using System.ComponentModel.DataAnnotations;
using GeneralSetupSR = BRADEREX.GeneralSetup.BL.SR;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Тип группировки счетов по сущностям
/// </summary>
public enum CashGridAccountsGroupingType : byte
{
    /// <summary>
    /// Компания
    /// </summary>
    [Display(Name = nameof(GeneralSetupSR.Company), ResourceType = typeof(GeneralSetupSR))]
    Company = 0,
    /// <summary>
    /// Банк
    /// </summary>
    [Display(Name = nameof(GeneralSetupSR.Bank), ResourceType = typeof(GeneralSetupSR))]
    Bank = 1,
    /// <summary>
    /// Валюта
    /// </summary>
    [Display(Name = nameof(GeneralSetupSR.Currency), ResourceType = typeof(GeneralSetupSR))]
    Currency = 2,
    /// <summary>
    /// Счет
    /// </summary>
    [Display(Name = nameof(GeneralSetupSR.Account), ResourceType = typeof(GeneralSetupSR))]
    Account = 3,
    /// <summary>
    /// The group members continue the explicit numbering at 4. Because every value is written out,
    /// adding a member elsewhere does not change these numbers.
    /// </summary>
    [Display(Name = nameof(GeneralSetupSR.CompanyGroup), ResourceType = typeof(GeneralSetupSR))]
    CompanyGroup = 4,
    [Display(Name = nameof(GeneralSetupSR.BankGroup), ResourceType = typeof(GeneralSetupSR))]
    BankGroup = 5,
    [Display(Name = nameof(GeneralSetupSR.AccountGroup), ResourceType = typeof(GeneralSetupSR))]
    AccountGroup = 6,
}
