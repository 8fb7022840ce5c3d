using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using NHibernate.Envers;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.Envers
{
    /// <summary>A revision with the user who made it.</summary>
    public class RevisionDataEx : RevisionDataDef
    {
        public virtual User User { get; set; }
    }

    public class RevisionDataExNhibMap : JoinedSubclassMapping<RevisionDataEx>
    {
        public RevisionDataExNhibMap()
        {
            Table("REVDATEX");
            Key(k => k.Column("ID"));
            ManyToOne(x => x.User, m => m.Column("USER_ID"));
        }
    }

    /// <summary>Stamps each new revision with the signed-in user (none outside a session).</summary>
    public class RevisionListenerEx : IRevisionListener
    {
        public void NewRevision(object revisionEntity)
            => ((RevisionDataEx)revisionEntity).User = IocContainer.Get<IUserSession>().CurrentUser?.Entity;
    }
}
