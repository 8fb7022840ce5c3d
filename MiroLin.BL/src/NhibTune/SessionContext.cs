using NHibernate;
using NHibernate.Context;
using NHibernate.Engine;

namespace MiroLin.BL.NhibTune
{
    /// <summary>NHibernate's current session: the session of the session helper of the current scope.</summary>
    public class SessionContext : ICurrentSessionContext
    {
        public SessionContext(ISessionFactoryImplementor factory) { }

        public ISession CurrentSession() => ((INHibSessionHelper)IocContainer.Get<ISessionHelper>()).NhibSession;
    }
}
