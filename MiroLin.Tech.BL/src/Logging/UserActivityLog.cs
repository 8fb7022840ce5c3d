using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Logging.UserActivity
{
    /// <summary>One logged user action of the web application.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("FA4198FF-6988-4BA8-B963-7E30596996FB")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class UserActivityLog : Entity<int>
    {
        public virtual DateTime EventDateTime { get; set; }
        public virtual User User { get; set; }
        public virtual string UserIP { get; set; }
        public virtual ActionType ActionType { get; set; }
        public virtual Dashboards.BaseLogsPortlet.LogStatus Status { get; set; }
        public virtual TimeSpan EventDuration { get; set; }
        public virtual string Event { get; set; }
        public virtual string AdditionalData { get; set; }
        public virtual string RequestUrl { get; set; }
        public virtual string RequestParams { get; set; }
        public virtual string ExceptionMessage { get; set; }
        public virtual string ExceptionStackTrace { get; set; }
    }

    public class UserActivityLoggerModel
    {
        public string Event { get; set; }
        public string AdditionalData { get; set; }
        public TimeSpan EventDuration { get; set; }
        public int? UserId { get; set; }
        public string UserIP { get; set; }
        public string RequestUrl { get; set; }
        public string RequestParams { get; set; }
        public Exception Exception { get; set; }
        public IgnoreLogLevel IgnoreLogLevel { get; set; }
        public ActionType ActionType { get; set; }
    }

    public static class UserActivityLogger
    {
        /// <summary>Stores the action: a failed one always, another one unless its level ignores it.</summary>
        public static void Log(UserActivityLoggerModel model)
        {
            if (model.Exception == null && model.IgnoreLogLevel != IgnoreLogLevel.NoIgnore)
                return;
            // In a scope (NHibernate session and connection) of its own: a failed action may have left the request's session
            // with its connection closed, and the entry of the failure must not fail on it and hide it.
            using (IocContainer.BeginScope())
            IocContainer.Get<IRepository<UserActivityLog, int>>().Update(new UserActivityLog
            {
                EventDateTime = DateTimeHelper.UtcNow, User = model.UserId == null ? null : IocContainer.Get<IUserRepository>().GetProxy(model.UserId.Value),
                UserIP = model.UserIP, ActionType = model.ActionType, Status = model.Exception == null ? Dashboards.BaseLogsPortlet.LogStatus.Success : Dashboards.BaseLogsPortlet.LogStatus.Error, EventDuration = model.EventDuration,
                Event = model.Event, AdditionalData = model.AdditionalData, RequestUrl = model.RequestUrl, RequestParams = model.RequestParams,
                ExceptionMessage = model.Exception?.Message, ExceptionStackTrace = model.Exception?.StackTrace
            });
        }
    }
}
