/*
 * Declares byte-backed font style flags labelled from MiroLin Tech SR. Each value is a distinct
 * bit, so styles combine: Bold | Italic is 3.
 */
using System.ComponentModel.DataAnnotations;
using TechSR = MiroLin.Tech.BL.SR;

namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Шрифт
/// </summary>
[System.Flags]
public enum FontStyle : byte
{
    [Display(Name = nameof(TechSR.Bold), ResourceType = typeof(TechSR))]
    Bold = 1,

    [Display(Name = nameof(TechSR.Italic), ResourceType = typeof(TechSR))]
    Italic = 2,

    [Display(Name = nameof(TechSR.Underline), ResourceType = typeof(TechSR))]
    Underline = 4
}
