/*
 * Defines one calculated list column for notifications, built once in the constructor from the
 * notification's title and exposed both through its own property and as the sole entry of
 * AllConfigs.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Notifications;

namespace BRADEREX.Administration.Web.Models.Notifications
{
    /// <summary>The notifications' list header column: the notification's title.</summary>
    public class NotificationCalcFieldsConfig : BaseCalcFieldsConfig<Notification, long, object>
    {
        public NotificationCalcFieldsConfig()
        {
            // Only one expression is passed, so the combiner's p[0] is the title value, returned
            // unchanged and typed as string.
            NotificationHeader = EntityViewParametersExtensions.GetNewCalcColumn<Notification, long>(new Expression<System.Func<Notification, object>>[] { n => n.Title },
                (p, _) => p[0], nameof(NotificationHeader), MiroLin.Tech.BL.SR.Title, propertyType: typeof(string));
        }

        public IEntityViewColumnConfig NotificationHeader { get; }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { NotificationHeader };
    }
}
