using MiroLin.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.Notifications
{
    /// <summary>Data holds a long text (an alert's JSON); the users' entries are saved with their notification.</summary>
    public class NotificationNhibMap : ClassMapping<Notification>
    {
        public NotificationNhibMap()
        {
            Property(x => x.Data, m => m.SetNVarcharMax());
            Set(x => x.UserNotifications, m => { m.Inverse(true); m.Cascade(Cascade.All); });
        }
    }
}
