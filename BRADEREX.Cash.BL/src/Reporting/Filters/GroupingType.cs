/*
 * Declares the byte-backed grouping choices for report filters; each member's Display attribute
 * looks up its label in the SR resource class.
 */
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Reporting.Filters;

/// <summary>
/// Specify the grouping table type
/// </summary>
public enum GroupingType : byte
{
    [Display(Name = nameof(SR.GroupingType_Account), ResourceType = typeof(SR))]
    Account,

    [Display(Name = nameof(SR.GroupingType_Entity), ResourceType = typeof(SR))]
    Entity,

    [Display(Name = nameof(SR.GroupingType_Total), ResourceType = typeof(SR))]
    Total,
}
