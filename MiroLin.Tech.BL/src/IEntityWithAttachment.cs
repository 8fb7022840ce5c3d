/*
 * An entity with a long key that holds one attached file store.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Attachments;

namespace MiroLin.Tech.BL
{
    public interface IEntityWithAttachment<T>: IEntity<long> where T : AttachedFileStore
    {
        T FileStore { get; set; }
    }
}
