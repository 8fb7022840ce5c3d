/*
 * Extension helpers for task permissions: one matches a path against allowed controllers, the
 * other reads a session's allowed tasks from a cache.
 */
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Models.TaskModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALRIMEX.Web.Main.Extensions
{
    public static class UserExtension
    {
        public static bool IsTaskReferenceAllowed(this IEnumerable<ControllerActionMd> allowedUserTasks, String referenceTaskId)
        {
            // Case-insensitive substring test, so "/Orders/Edit" matches a task whose controller
            // is "Orders".
            return allowedUserTasks.Any((gt => referenceTaskId.ToLowerInvariant().Contains("/" + gt.ControllerName.ToLowerInvariant())));
        }

        /// <summary> Получить доступные текущему пользователю задачи </summary>
        public static IEnumerable<TActionMd> GetTasksAllowed<TActionMd>(this IUserSession userSession) where TActionMd : ControllerActionMd
        {
            return CacheOfTaskItems.GetUserTasksAllowed<TActionMd>(userSession);
        } 
    }
}
