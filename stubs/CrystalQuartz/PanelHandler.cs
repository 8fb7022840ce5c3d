// Stand-in for the CrystalQuartz panel (/CrystalQuartzPanel.axd): a plain page listing the jobs and triggers of the scheduler
// that the provider named by the appSetting "CrystalQuartz.SchedulerProvider" (a type name) gives.
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Web;
using CrystalQuartz.Core.SchedulerProviders;
using Quartz;
using Quartz.Impl.Matchers;

namespace CrystalQuartz.Web
{
    public class PanelHandler : IHttpHandler
    {
        public const string PROVIDER_SETTING = "CrystalQuartz.SchedulerProvider";

        public bool IsReusable => true;

        /// <summary>
        /// Every request, whatever its path or query, gets the same HTML table; the CrystalQuartz
        /// panel instead serves its own script-driven page and answers its commands.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            var provider = (ISchedulerProvider)Activator.CreateInstance(Type.GetType(ConfigurationManager.AppSettings[PROVIDER_SETTING], true));
            var scheduler = (IScheduler)provider.CreateScheduler(null);
            var html = new StringBuilder("<!DOCTYPE html><html><head><title>Scheduler</title></head><body><h1>Scheduler ")
                .Append(HttpUtility.HtmlEncode(scheduler.SchedulerName)).Append("</h1><table border=\"1\"><tr><th>Job</th><th>Type</th>")
                .Append("<th>Trigger</th><th>State</th><th>Next fire time (UTC)</th><th>Previous fire time (UTC)</th></tr>");
            foreach (var jobKey in scheduler.GetJobKeys(GroupMatcher<JobKey>.AnyGroup()).Result.OrderBy(k => k.ToString()))
            {
                var job = scheduler.GetJobDetail(jobKey).Result;
                var triggers = scheduler.GetTriggersOfJob(jobKey).Result;
                foreach (var trigger in triggers.DefaultIfEmpty())
                    html.Append("<tr><td>").Append(HttpUtility.HtmlEncode(jobKey.ToString())).Append("</td><td>")
                        .Append(HttpUtility.HtmlEncode(job?.JobType.FullName)).Append("</td><td>")
                        .Append(HttpUtility.HtmlEncode(trigger?.Key.ToString())).Append("</td><td>")
                        .Append(trigger == null ? "" : scheduler.GetTriggerState(trigger.Key).Result.ToString()).Append("</td><td>")
                        .Append(trigger?.GetNextFireTimeUtc()?.UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss")).Append("</td><td>")
                        .Append(trigger?.GetPreviousFireTimeUtc()?.UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss")).Append("</td></tr>");
            }
            context.Response.ContentType = "text/html";
            context.Response.Write(html.Append("</table></body></html>").ToString());
        }
    }
}
