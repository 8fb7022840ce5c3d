using System.Collections.Generic;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>One granted record (Ent) of a security-by definition; its settings are posted in serialized form.</summary>
    public interface ISByDef : IEntity
    {
        IEntity Ent { get; }
        SecurityPermission Permission { get; set; }
        void Deserialize(string serialized);
    }

    /// <summary>The security-by definitions (Defs) of the kind Name that a policy (Owner) holds.</summary>
    public class SByDefForPolicy
    {
        public virtual SecurityPolicy Owner { get; set; }
        public virtual string Name { get; set; }
        public virtual ISet<ISByDef> Defs { get; set; } = new HashSet<ISByDef>();
    }
}
