using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Models.TaskModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ALRIMEX.Web.Main.Extensions
{
    public static class UserExtension
    {
        public static bool IsTaskReferenceAllowed(this IEnumerable<ControllerActionMd> allowedUserTasks, String referenceTaskId)
        {
            // Matches, ignoring case, when the reference contains "/" plus any allowed controller
            // name followed by "/", "?", "#" or the end of the reference. A null
            // reference or null controller name throws.
            return allowedUserTasks.Any((gt => Regex.IsMatch(referenceTaskId, "/" + Regex.Escape(gt.ControllerName) + "(?=[/?#]|$)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)));
        }

        /// <summary> Получить доступные текущему пользователю задачи </summary>
        public static IEnumerable<TActionMd> GetTasksAllowed<TActionMd>(this IUserSession userSession) where TActionMd : ControllerActionMd
        {
            // Delegates to the cache, so the result reflects what the cache holds for this
            // session.
            return CacheOfTaskItems.GetUserTasksAllowed<TActionMd>(userSession);
        } 
    }
}
