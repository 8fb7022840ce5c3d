/*
 * Declares byte-backed spreadsheet font colours labelled from MiroLin Tech SR. Values follow
 * declaration order, so inserting a member shifts the value of every member after it.
 */
using System.ComponentModel.DataAnnotations;
using TechSR = MiroLin.Tech.BL.SR;
namespace BRADEREX.Cash.BL.Setup;

/// <summary>
/// Цвет шрифта в таблице Excel
/// </summary>
public enum SpreadsheetFormatColor : byte
{
    /// <summary>
    /// Стандартный
    /// </summary>
    [Display(Name = nameof(TechSR.Default), ResourceType = typeof(TechSR))]
    Default,

    /// <summary>
    /// Default is 0, the value of an unset field, and is separate from Black, so an unset colour is
    /// not an explicit black.
    /// </summary>
    [Display(Name = nameof(TechSR.Black), ResourceType = typeof(TechSR))]
    Black,

    [Display(Name = nameof(TechSR.White), ResourceType = typeof(TechSR))]
    White,

    [Display(Name = nameof(TechSR.Red), ResourceType = typeof(TechSR))]
    Red,

    [Display(Name = nameof(TechSR.Green), ResourceType = typeof(TechSR))]
    Green,

    [Display(Name = nameof(TechSR.Blue), ResourceType = typeof(TechSR))]
    Blue,

    [Display(Name = nameof(TechSR.Yellow), ResourceType = typeof(TechSR))]
    Yellow,

    [Display(Name = nameof(TechSR.Magenta), ResourceType = typeof(TechSR))]
    Magenta,

    [Display(Name = nameof(TechSR.Cyan), ResourceType = typeof(TechSR))]
    Cyan
}
