/*
 * Byte-backed, display-named enums for chart settings, covering the cash balance chart style,
 * chart type, line type and how a chart is shown. Each starts at 0, and only ChartDisplayType sets
 * its first value explicitly.
 */
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public enum CashBalanceChartType : byte
    {
        [Display(Name = nameof(SR.Line), ResourceType = typeof(SR))]
        Line,
        /// <summary>
        /// SmoothLine uses the same Smooth resource as ChartLineType.Smooth, so both show the same
        /// label.
        /// </summary>
        [Display(Name = nameof(SR.Smooth), ResourceType = typeof(SR))]
        SmoothLine,
        [Display(Name = nameof(SR.Column), ResourceType = typeof(SR))]
        Column
    }

    public enum ChartType : byte
    {
        [Display(Name = nameof(SR.Default), ResourceType = typeof(SR))]
        Default,
        [Display(Name = nameof(SR.Scatter), ResourceType = typeof(SR))]
        Scatter,
        [Display(Name = nameof(SR.Pie), ResourceType = typeof(SR))]
        Pie,
        [Display(Name = nameof(SR.Donut), ResourceType = typeof(SR))]
        Donut,
        [Display(Name = nameof(SR.Polar), ResourceType = typeof(SR))]
        Polar,
        [Display(Name = nameof(SR.Radar), ResourceType = typeof(SR))]
        Radar
    }

    public enum ChartLineType : byte
    {
        [Display(Name = nameof(SR.Normal), ResourceType = typeof(SR))]
        Normal,
        [Display(Name = nameof(SR.Step), ResourceType = typeof(SR))]
        Step,
        [Display(Name = nameof(SR.Smooth), ResourceType = typeof(SR))]
        Smooth
    }

    /// <summary>
    /// Hide is 0, so a default or unset value means the chart is hidden.
    /// </summary>
    public enum ChartDisplayType : byte
    {
        [Display(Name = nameof(SR.ChartDisplayHide), ResourceType = typeof(SR))]
        Hide = 0,
        [Display(Name = nameof(SR.ChartDisplayShow), ResourceType = typeof(SR))]
        Show,
        [Display(Name = nameof(SR.ChartDisplayAll), ResourceType = typeof(SR))]
        All
    }
}
