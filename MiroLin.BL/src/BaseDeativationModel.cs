/*
 * Plain model carrying an entity id, an active flag and an optional close date.
 */
using System;

namespace MiroLin.BL
{
    public class BaseDeativationModel<TEntity, TId> : IEntityActivableModel where TEntity : Entity<TId>, IEntityActivableModel where TId : IEquatable<TId>
    {
        public TId Id { get; set; }
        public bool Active { get; set; }

        public DateTime? CloseDate { get; set; }
    }
}
