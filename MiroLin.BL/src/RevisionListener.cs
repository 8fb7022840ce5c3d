using NHibernate.Envers;
namespace MiroLin.BL
{
    /// <summary>
    /// Слушатель события записи ревизии в БД.
    /// </summary>
    public class RevisionListener : IRevisionListener
    {
        /// <summary>
        /// Событие, вызываемое во время записи ревизии.
        /// </summary>
        /// <param name="revisionEntity">Представитель ревизии. В данном случае не опеределен.</param>
        public void NewRevision(object revisionEntity)
        {           
        }
    }
}
