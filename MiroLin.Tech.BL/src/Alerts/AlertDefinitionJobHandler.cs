using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Alerts.Delivery;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Alerts
{
    /// <summary>An alert's job: who set it up, its schedule, and the site's address the mails link to (mail delivery only).</summary>
    public class AlertDefinitionJobParameters : BatchTasksParams
    {
        [Newtonsoft.Json.JsonIgnore] public User User { get; set; }
        public string CronSchedule { get; set; }
        public Uri AppUrl { get; set; }
    }

    /// <summary>
    /// Runs the alert whose job it is: the entities of its class that meet its condition (or don't, IsNotCondition; all of
    /// them without a condition) are delivered by its delivery types to its target users and its roles' users.
    /// </summary>
    public class AlertDefinitionJobHandler : BaseJobHandler<AlertDefinition, AlertDefinitionJobParameters>
    {
        public override string GetJobEntityText(AlertDefinitionJobParameters prms) => prms?.CronSchedule;

        /// <summary>The alert's job, not saved yet (its card saves it with the alert).</summary>
        public override IEnumerable<HeavyJob> CreateJobsImpl(AlertDefinitionJobParameters prms, IList<(object, string)> errs = null) =>
            new[] { new HeavyJob { HandlerName = GetType().FullName, DataBag = SerializeParamsTyped(prms), CronSchedule = prms.CronSchedule, User = prms.User } };

        public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
        {
            var prms = DeserializeParamsTyped(data ?? heavyJob.DataBag);
            var alert = IocContainer.Get<IRepository<AlertDefinition, int>>().Queryable.FirstOrDefault(a => a.Job.Id == heavyJob.Id);
            if (alert == null) return null;
            var type = ClassesByIdRegistry.GetTypeById(alert.ClassId);
            var all = RepositoryHelper.GetAll(type, type).Cast<IEntity>().ToList();
            var entities = alert.Condition == null ? all : all.Where(e => alert.Condition.IsTrueFor(e) != alert.IsNotCondition).ToList();
            // An entity is alerted once (Once), again after each change of its version (Changed), or at every run (Always): its AlertEntry keeps the version alerted.
            var classId = ClassesByIdRegistry.GetIdByTypeAsGuid(type);
            var entryRepo = IocContainer.Get<IRepository<AlertEntry, long>>();
            var alerted = entryRepo.Queryable.Where(x => x.AlertDefinitionId == alert.Id && x.ClassId == classId).ToDictionary(x => x.EntityId);
            string Id(IEntity e) => Convert.ToString(e.Id, System.Globalization.CultureInfo.InvariantCulture);
            int Ver(IEntity e) => (e as IEntityVersioned)?.Ver ?? 0;
            entities = entities.Where(e => alert.EntityHandle == AlertEntityHandle.Always || !alerted.TryGetValue(Id(e), out var entry)
                || alert.EntityHandle == AlertEntityHandle.Changed && entry.EntityVer != Ver(e)).ToList();
            if (entities.Count == 0) return null;

            var users = alert.TargetUsers.Concat(alert.TargetUserRoles.SelectMany(r => r.Users)).Where(u => u.Active).Distinct().ToList();
            IAlertDefinitionDeliveryBase delivery = new AlertDefinitionEmptyDelivery();
            if (alert.DeliveryType.HasFlag(AlertDeliveryType.Notification)) delivery = new AlertDefinitionNotificationDelivery(delivery);
            if (alert.DeliveryType.HasFlag(AlertDeliveryType.Mail)) delivery = new AlertDefinitionMailDelivery(delivery, prms?.AppUrl);
            if (!new AlertDeliveryHelper(delivery).TryDeliver(alert, users, entities.Select(Id).ToList(),
                    entities.Select(e => (e as IEntityWithCode)?.Code).ToList(), out var message))
                throw new HeavyJobException(message);
            entryRepo.Update(entities.Select(e =>
            {
                var entry = alerted.TryGetValue(Id(e), out var stored) ? stored : new AlertEntry { AlertDefinitionId = alert.Id, ClassId = classId, EntityId = Id(e) };
                entry.EntityVer = Ver(e);
                return entry;
            }).ToList());
            return message;
        }
    }
}
