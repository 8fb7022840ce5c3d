using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.Alerts
{
    /// <summary>
    /// An alert: on each run of its Job, the entities of class ClassId meeting Condition (or not, with IsNotCondition)
    /// are delivered (DeliveryType) to the target users, once per entity or in one alert for all.
    /// </summary>
    [ClassId("C94E1B62-7D38-4A05-BF21-5E8A3D6C9F17")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("AlertDefinition", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class AlertDefinition : EntityVersioned<int>, IEntityWithCode
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
        public virtual string ClassId { get; set; }
        public virtual EntityCondition Condition { get; set; }
        public virtual bool IsNotCondition { get; set; }
        public virtual AlertEntityHandle EntityHandle { get; set; }
        public virtual AlertDeliveryType DeliveryType { get; set; } = AlertDeliveryType.Notification;
        public virtual bool IsOneAlertForAllEntries { get; set; }
        public virtual AlertContent Content { get; set; } = new AlertContent();
        public virtual HeavyJob Job { get; set; } = new HeavyJob();
        public virtual string TargetUserProperty { get; set; }
        public virtual ISet<User> TargetUsers { get; set; } = new HashSet<User>();
        public virtual ISet<UserRole> TargetUserRoles { get; set; } = new HashSet<UserRole>();
    }

    /// <summary>A user or role is the target of many alerts: the target users and roles are links.</summary>
    public class AlertDefinitionNhibMap : ClassMapping<AlertDefinition>
    {
        public AlertDefinitionNhibMap()
        {
            Set(x => x.TargetUsers, c => c.Inverse(false), m => m.ManyToMany());
            Set(x => x.TargetUserRoles, c => c.Inverse(false), m => m.ManyToMany());
        }
    }

    /// <summary>What an alert says: title, text, links per entity and an optional ticket (as PDF or in the notification).</summary>
    public class AlertContent : Cmp
    {
        public virtual string Title { get; set; }
        public virtual string Text { get; set; }
        public virtual bool LinkPerEntity { get; set; }
        public virtual TicketTemplate Tckt { get; set; }
        public virtual bool RenderTicketInNotification { get; set; }
    }
}
