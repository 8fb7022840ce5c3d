using System.ComponentModel.DataAnnotations;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.Dashboards;
using SR = MiroLin.Tech.BL.Resources.R;

namespace MiroLin.Tech.BL.Condition
{
    /// <summary>
    /// No explicit values, so values follow declaration order; inserting a member in the middle
    /// renumbers the ones after it.
    /// </summary>
    public enum EntityConditionAdvancedType
    {
        [Display(Name = nameof(SR.None), ResourceType = typeof(SR))]
        None,
        [Display(Name = nameof(SR.CurrentTimeInSchedule), ResourceType = typeof(SR))]
        CurrentTimeInSchedule,
        [Display(Name = nameof(SR.InitialVsModified), ResourceType = typeof(SR))]
        InitialVsModified,
        /// <summary>
        /// Condition edited in the filter/condition builder: its operator lists start with an empty entry.
        /// </summary>
        FilterOrConditionConstructor,
    }

}
