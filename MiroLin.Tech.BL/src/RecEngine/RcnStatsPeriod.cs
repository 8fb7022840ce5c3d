/*
 * Statistics periods with localized display names; the backing type is int, unlike the byte enums
 * beside it.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.RecEngine
{
    public enum RcnStatsPeriod
    {
        [Display(Name = SR.Keys_SR.PortletPeriod_Today, ResourceType = typeof(SR))]
        Today,
        [Display(Name = SR.Keys_SR.PortletPeriod_ThisWeek, ResourceType = typeof(SR))]
        ThisWeek,
        [Display(Name = SR.Keys_SR.PortletPeriod_ThisMonth, ResourceType = typeof(SR))]
        ThisMonth,
        /// <summary>
        /// Today, ThisWeek and ThisMonth take 0, 1 and 2 implicitly, while AllTime is fixed at 8.
        /// </summary>
        [Display(Name = SR.Keys_SR.PortletPeriod_AllTime, ResourceType = typeof(SR))]
        AllTime = 8
    }
}
