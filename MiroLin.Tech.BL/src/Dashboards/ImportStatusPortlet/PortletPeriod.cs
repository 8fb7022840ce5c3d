/*
 * Display-named period choices for the import status portlet.
 */
using System.ComponentModel.DataAnnotations;
using SR = MiroLin.Tech.BL.Resources.R;

namespace MiroLin.Tech.BL.Dashboards.ImportStatusPortlet
{
    public enum PortletPeriod
    {
        [Display(Name = nameof(SR.PortletPeriod_Today), ResourceType = typeof(SR))]
        Today = 0,
        [Display(Name = nameof(SR.PortletPeriod_ThisWeek), ResourceType = typeof(SR))]
        ThisWeek = 1,
        [Display(Name = nameof(SR.PortletPeriod_ThisMonth), ResourceType = typeof(SR))]
        ThisMonth = 2,
        /// <summary>
        /// AllTime is 8, which leaves 3 to 7 unused, so stored values are not contiguous.
        /// </summary>
        [Display(Name = nameof(SR.PortletPeriod_AllTime), ResourceType = typeof(SR))]
        AllTime = 8,
    }
}
