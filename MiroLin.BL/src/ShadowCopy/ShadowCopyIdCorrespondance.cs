using System;
using MiroLin.Tools;

namespace MiroLin.BL.ShadowCopy
{
    /// <summary>
    /// Which detail of the real entity a detail of its shadow copy stands for; ids are kept as strings.
    /// </summary>
    [ClassId("349D26CA-59D0-4B0F-B003-AD816617AEB8")]
    public class ShadowCopyIdCorrespondance : Entity<long>
    {
        public virtual string EntityDetailId { get; set; }
        public virtual string ShadowCopyDetailId { get; set; }
        public virtual Guid ClassId { get; set; }

        [SkipPropertyInMapping]
        public virtual Type EntityType
        {
            get => ClassesByIdRegistry.GetTypeById(ClassId);
            set => ClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(value);
        }
    }
}
