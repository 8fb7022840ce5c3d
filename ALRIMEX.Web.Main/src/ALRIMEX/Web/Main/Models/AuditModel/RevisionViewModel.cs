/*
 * Holds one revision for display: the audited entity with its extenders, the revision's metadata
 * and whether it is the source revision.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Envers;

namespace ALRIMEX.Web.Main.Models.AuditModel
{
    public class RevisionViewModel<TEntity, TId>
        where TEntity : class, IEntity<TId>
        where TId : System.IEquatable<TId>
    {
        public EntityWithExtenders<TEntity, TId> AuditedEntity { get; set; }

        public RevisionModel RevisionInfo { get; set; }

        public bool IsSourceRevision { get; set; }
    }
}
