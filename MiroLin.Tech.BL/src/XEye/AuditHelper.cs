using System;
using System.Linq;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Envers
{
    public static partial class AuditHelper
    {
        /// <summary>The last audit revision of the entity; 0 when it has none.</summary>
        public static long GetEntityRevisionNumber(Type entityType, object id) =>
            IocContainer.Get<ISessionHelper>().AuditReader().GetRevisions(entityType, id).DefaultIfEmpty().Max();
    }
}
