/*
 * Display-named enums for filtering log views by status and by log type; All is 0 in both.
 */
using System.ComponentModel.DataAnnotations;
using SR = MiroLin.Tech.BL.Resources.R;

namespace MiroLin.Tech.BL.Dashboards.BaseLogsPortlet
{
    /// <summary>
    /// The numbers do not follow severity: Warn is 6, placed after None at 5, and Debug at 4 sits
    /// between them and Error.
    /// </summary>
    public enum LogStatus
    {
        [Display(Name = nameof(SR.LogStatus_All), ResourceType = typeof(SR))]
        All = 0,
        [Display(Name = nameof(SR.LogStatus_Success), ResourceType = typeof(SR))]
        Success = 1,
        [Display(Name = nameof(SR.LogStatus_Error), ResourceType = typeof(SR))]
        Error = 2,
        [Display(Name = nameof(SR.LogStatus_Info), ResourceType = typeof(SR))]
        Info = 3,
        [Display(Name = nameof(SR.LogStatus_Debug), ResourceType = typeof(SR))]
        Debug = 4,
        [Display(Name = nameof(SR.LogStatus_None), ResourceType = typeof(SR))]
        None = 5,
        [Display(Name = nameof(SR.LogStatus_Warn), ResourceType = typeof(SR))]
        Warn = 6,
    }

    public enum LogType
    {
        [Display(Name = nameof(SR.All), ResourceType = typeof(SR))]
        All = 0,
        [Display(Name = nameof(SR.LogType_Application), ResourceType = typeof(SR))]
        Application = 1,
        /// <summary>
        /// The UserActivity member takes its display name from the LogType_Security resource.
        /// </summary>
        [Display(Name = nameof(SR.LogType_Security), ResourceType = typeof(SR))]
        UserActivity = 2,
        [Display(Name = nameof(SR.LogType_BatchTask), ResourceType = typeof(SR))]
        BatchTask = 3,
    }
}
