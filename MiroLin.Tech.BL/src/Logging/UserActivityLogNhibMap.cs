using MiroLin.BL;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.Logging.UserActivity
{
    /// <summary>The logged action's texts (its data, request parameters, exception message and stack trace) are long texts.</summary>
    public class UserActivityLogNhibMap : ClassMapping<UserActivityLog>
    {
        public UserActivityLogNhibMap()
        {
            Property(x => x.Event, m => m.SetNVarcharMax());
            Property(x => x.AdditionalData, m => m.SetNVarcharMax());
            Property(x => x.RequestParams, m => m.SetNVarcharMax());
            Property(x => x.ExceptionMessage, m => m.SetNVarcharMax());
            Property(x => x.ExceptionStackTrace, m => m.SetNVarcharMax());
        }
    }
}
