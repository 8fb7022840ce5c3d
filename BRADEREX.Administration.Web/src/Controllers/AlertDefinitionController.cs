/*
 * Serves the admin screens for alert definitions on top of the generic edit controller. Create
 * switches to a save-as mode when the query string asks for it, pre-filling the code, condition,
 * schedule, target user and a client config script. Creating and editing keep a scheduled job in
 * step with the alert: creation saves a new job under a lock and links it, while editing updates
 * the stored job's app URL as mail delivery is turned on or off. Two link actions redirect from a
 * notification to a filtered grid or a detail page, and edit and detail cards share localized
 * scripts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.AlertDefinitions;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Alerts;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Administration.Web.Controllers
{
    /// <summary>
    /// Alert definitions use the same type as both entity and view model, keyed by int.
    /// </summary>
    public class AlertDefinitionController : BaseEditController<AlertDefinition, AlertDefinition, int, AlertDefinitionIndexModel,
        ConfiguredCardModel<AlertDefinitionVMConfigurator>, AlertDefinitionRights>
    {
        public AlertDefinitionController(Lazy<IBaseEditControllerHelper<AlertDefinition, AlertDefinition, int>> controllerHelper) : base(controllerHelper) { }

        [DisplayEntityName("Create", typeof(SR))]
        public override ActionResult Create()
        {
            Logger.LogOpenMessage(GetAHrefForCurrentUrl("Create"));

            MethodBase method = CurrentMethod ?? MethodInfo.GetCurrentMethod();

            Action initializeCreateAction = InitializeCreate;
            Func<object> entityForCreateDelegate = GetEntityForCreate;

            // A missing or unparsable isSaveAsAlertMode value falls back to the normal create
            // path, as does an explicit false.
            if (bool.TryParse(Request.QueryString["isSaveAsAlertMode"], out bool isSaveAsAlertMode) && isSaveAsAlertMode)
            {
                initializeCreateAction = InitializeCreateForSaveAsMode;
                entityForCreateDelegate = GetEntityForCreateForSaveAsMode;
            }

            // The builder receives both delegates, so save-as mode replaces both the card
            // initialization and the entity factory together.
            return CardCreateActionBuilder(method, initializeCreateAction, entityForCreateDelegate);
        }

        private object GetEntityForCreateForSaveAsMode()
        {
            // int.Parse throws if conditionId is absent or not an integer, so save-as mode
            // requires both conditionId and classId in the query string.
            int conditionId = int.Parse(Request.QueryString["conditionId"], CultureInfo.InvariantCulture);
            string classId = Request.QueryString["classId"]
                ?? throw new ArgumentNullException("The entity class ID not found!");

            // Starts from the standard new entity so its extenders are kept, then overwrites the
            // alert fields for save-as mode.
            IEntityWithExtenders entityForCreate = (IEntityWithExtenders)GetEntityForCreate();
            AlertDefinition alertDefinition = (AlertDefinition)entityForCreate.Entity;

            alertDefinition.ClassId = classId;
            alertDefinition.Condition = IocContainer.Get<IRepository<EntityCondition, int>>().Get(conditionId, EagerLoadingMode.None);
            alertDefinition.DeliveryType = AlertDeliveryType.Notification;
            alertDefinition.Job.CronSchedule = "0 0 6 * * ?"; //every day at 6:00
            alertDefinition.TargetUsers.Add(IocContainer.Get<IUserSession>().CurrentUser.Entity);

            Type entityType = ClassesByIdRegistry.GetTypeById(classId);
            string codeTmpl = entityType.Name + "_A_";
            // Ordering by length before text puts higher numbers last, so "Order_A_(10)" sorts
            // after "Order_A_(9)"; plain text order would put "(10)" first.
            string lastUsedCode = IocContainer.Get<IRepository<AlertDefinition, int>>().Queryable
                .Where(c => c.Code.StartsWith(codeTmpl))
                .OrderBy(c => c.Code.Length)
                .ThenBy(c => c.Code)
                .Select(c => c.Code)
                .ToList()
                .LastOrDefault() ?? string.Empty;

            // With last code "Order_A_(10)" this yields "Order_A_(11)"; with no match it yields
            // "Order_A_(0)". The code doubles as the content title.
            string code = GenerateCodeByTemplate(codeTmpl + "(0)", lastUsedCode);
            alertDefinition.Code = code;
            alertDefinition.Content = new AlertContent() { Title = code };

            return entityForCreate;
        }

        /// <summary>The code after lastUsedCode by the template, whose "(0)" is the number: "A_(3)" gives "A_(4)", none "A_(0)".</summary>
        private static string GenerateCodeByTemplate(string template, string lastUsedCode)
        {
            // The prefix is everything before "(0)"; it is regex-escaped so its characters match
            // literally.
            var prefix = template.Substring(0, template.IndexOf("(0)", StringComparison.Ordinal));
            // The pattern is anchored at both ends, so only the prefix followed by exactly one
            // parenthesized number counts as a previous code.
            var last = System.Text.RegularExpressions.Regex.Match(lastUsedCode ?? string.Empty, "^" + System.Text.RegularExpressions.Regex.Escape(prefix) + @"\((\d+)\)$");
            return prefix + "(" + (last.Success ? long.Parse(last.Groups[1].Value, CultureInfo.InvariantCulture) + 1 : 0).ToString(CultureInfo.InvariantCulture) + ")";
        }

        private void InitializeCreateForSaveAsMode()
        {
            // Standard create initialization must run first; save-as mode only adds its config
            // script on top.
            InitializeCreate();

            StringBuilder scriptBuilder = PooledStringBuilder.Get(512);
            scriptBuilder.AppendLine("window.saveAsModeConfig = {");

            string routeDeleteUrl = ControllerTools.GetActionLink(typeof(EntityCondition).FullName, "Delete");
            // The action link is wrapped into a path like "/<link>/Delete/" for the client script
            // to call when deleting the condition.
            routeDeleteUrl = "/" + routeDeleteUrl + "/Delete/";
            scriptBuilder.AddJsProperty("deleteCondUrl", routeDeleteUrl);

            scriptBuilder.AppendLine("};");
            JavascriptHelper.AddCustomCardScript(ViewData, "saveAsModeConfig",
                PooledStringBuilder.GetStringAndRelease(scriptBuilder));
        }

        [SuppressMessage("Usage", "SecurityIntelliSenseCS:MS Security rules violation", Justification = MiroLin.Web.SuppressMessageConstants.JustUsOwnEntityWithoutAccessControl)]
        protected override void CreateEntity(EntityWithExtenders<AlertDefinition, int> entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            // Job creation and the alert save share one transaction, so a failure in either one
            // rolls both back.
            ControllerHelper.DoInTransaction(() =>
            {
                AlertDefinitionJobHandler jobHandler = new AlertDefinitionJobHandler();

                AlertDefinitionJobParameters jobParams = new AlertDefinitionJobParameters
                {
                    User = IocContainer.Get<IUserSession>().CurrentUser.Entity,
                    CronSchedule = entity.Entity.Job.CronSchedule,
                    AppUrl = entity.Entity.DeliveryType.HasFlag(AlertDeliveryType.Mail)
                        ? new Uri(Request.Url.Scheme + "://" + Request.Url.Authority)
                        : null
                };

                // Only the first job the handler produces is used and linked to the alert.
                var heavyJob = jobHandler.CreateJobsImpl(jobParams).First();

                // The lock key is the handler name joined to the job data, so two saves of
                // identical jobs are serialized.
                var resLock = RedisLockManager.AcquireLock(heavyJob.HandlerName + heavyJob.Data);
                using (resLock)
#pragma warning disable CA1508 // IDisposable defined but unused
                    jobHandler.SaveNewJob(heavyJob);
#pragma warning restore CA1508

                // The saved job is attached before the base save so the stored alert refers to it.
                entity.Entity.Job = heavyJob;
                base.CreateEntity(entity);
            });
        }

        [SuppressMessage("Usage", "SecurityIntelliSenseCS:MS Security rules violation", Justification = MiroLin.Web.SuppressMessageConstants.JustUsOwnEntityWithoutAccessControl)]
        protected override void EditEntityInTransaction(int id, EntityWithExtenders<AlertDefinition, int> entityWithExtenders)
        {
            if (entityWithExtenders == null)
            {
                throw new ArgumentNullException("entityWithExtenders");
            }

            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                AlertDefinition entity = entityWithExtenders.Entity;

                // Alerts without a job skip the sync and go straight to the base edit.
                if (entity.Job != null)
                {
                    var jobRepo = IocContainer.Get<IRepository<HeavyJob, long>>();
                    // First throws if the referenced job row no longer exists, which aborts the
                    // whole edit.
                    HeavyJob realJob = jobRepo.Queryable.First(j => j.Id == entity.Job.Id);
                    var jobHandler = new AlertDefinitionJobHandler();
                    var jobParams = jobHandler.DeserializeParamsTyped(realJob.DataBag);

                    // The job parameters are rewritten only when the mail flag and the stored URL
                    // disagree: mail turned on without a URL gets the current request's base URL,
                    // and mail turned off clears it; otherwise the job is left untouched.
                    if (entity.DeliveryType.HasFlag(AlertDeliveryType.Mail) && jobParams.AppUrl == null)
                    {
                        jobParams.AppUrl = new Uri(Request.Url.Scheme + "://" + Request.Url.Authority);

                        realJob.DataBag = jobHandler.SerializeParamsTyped(jobParams);
                        jobRepo.Update(realJob);
                    }
                    else if (!entity.DeliveryType.HasFlag(AlertDeliveryType.Mail) && jobParams.AppUrl != null)
                    {
                        jobParams.AppUrl = null;

                        realJob.DataBag = jobHandler.SerializeParamsTyped(jobParams);
                        jobRepo.Update(realJob);
                    }
                }

#pragma warning disable CA1062
                // The base edit runs inside the same transaction as the job update, so both are
                // saved together.
                base.EditEntityInTransaction(id, entityWithExtenders);
#pragma warning restore CA1062
            });
        }

        [SuppressMessage("Usage", "SecurityIntelliSenseCS:MS Security rules violation", Justification = MiroLin.Web.SuppressMessageConstants.NotUserEntityWithoutAccessControl)]
        public ActionResult ProcessAlertLinkGrid(string notificationId, string classId, IReadOnlyCollection<string> entsIds, string alertCode)
        {
            Type entityType = ClassesByIdRegistry.GetTypeById(classId);
            string url = ControllerTools.GetLink(entityType.FullName, "/", "Index")
                .TrimEndChar('/');

            // The grid is filtered on the entity's Id property using the In operator.
            var pp = new PropertyPathInfo(entityType, "Id");

            // Ids are joined with commas, so {"5","7"} becomes "5,7" before URL encoding.
            string idsFilter = string.Join(",", entsIds);

            string entChangedOnSection = null;
            long notifId = long.Parse(notificationId, Cult.Inv());
            DateTime notifDatetime = IocContainer.Get<IRepository<Notification, long>>().Queryable
                .Where(n => n.Id == notifId)
                .Select(n => n.CreateDateTime)
                .FirstOrDefault();
            // A notification that is not found leaves the default DateTime, and the "from <date>"
            // part is omitted from the filter text.
            if (notifDatetime != default)
            {
                // The creation time is rendered in a fixed d/M/yyyy H:m:s invariant form, then
                // converted to text in the user's short date-with-time format.
                string converted = SlidingDateCalculator.ConvertToText(notifDatetime.ToString("d'/'M'/'yyyy H:m:s", CultureInfo.InvariantCulture),
                    UserCultureLocalizationHelper.ShortDateWithTimeFormat);

                entChangedOnSection = " " + MiroLin.Web.SR.From.ToLowerInvariant() + " " + converted;
            }

            // The filter text is the alert description, an optional date part, a newline and a {0}
            // placeholder.
            string filterExpressionFormat = SR.AlertFilterExpression(alertCode) + entChangedOnSection + Environment.NewLine
                + "{0}";

            url += "?"
                + "filterPropertyPath=" + HttpUtility.UrlEncode(pp) + "&"
                + "filterOperator=" + FilterOperator.In.ToStringEnum() + "&"
                + "filterValue=" + HttpUtility.UrlEncode(idsFilter) + "&"
                + "filterExpressionFormat=" + HttpUtility.UrlEncode(filterExpressionFormat);

            return RedirectTo(url);
        }

        [SuppressMessage("Usage", "SecurityIntelliSenseCS:MS Security rules violation", Justification = MiroLin.Web.SuppressMessageConstants.NotUserEntityWithoutAccessControl)]
        public ActionResult ProcessAlertLinkDetail(string classId, string entityId)
        {
            Type entityType = ClassesByIdRegistry.GetTypeById(classId);
            // The entity id is appended directly to the detail link.
            string url = ControllerTools.GetDetailTaskLink(entityType.FullName, "/", null)
                + entityId;

            return RedirectTo(url);
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            AddCardScripts();
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            AddCardScripts();
        }

        /// <summary>
        /// Shared by the edit and detail cards, so both get the same alert script and localized
        /// labels.
        /// </summary>
        private void AddCardScripts()
        {
            JavascriptHelper.AddCardScript(ViewData, "alertDefinition");

            StringBuilder sb = PooledStringBuilder.Get(512);
            var localizedLabels = new Dictionary<string, string>
            {
                {"dsblOneAlrtForAllWarning", SR.DsblOneAlrtForAllWarning(MiroLin.Tech.BL.SR.ShowCodesInsteadLink).Replace(Environment.NewLine, "<br/>")},
                {"proceed", SR.Proceed},
                {"cancel", MiroLin.Web.SR.Cancel}
            };
            // Labels are registered under the "alert" key for the client script.
            sb.AddCustomLocalizationStrings(localizedLabels, "alert");
            JavascriptHelper.AddCustomCardScript(ViewData, "alertDefinitionConfig", PooledStringBuilder.GetStringAndRelease(sb));
        }
    }
}
