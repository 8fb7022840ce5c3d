/*
 * Repository of stored entity warnings that joins the warnings of one entity, in id order, into
 * one newline-separated string.
 */
using System;
using System.Linq;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Warnings
{
    public interface IEntityWarningsRepository : IRepositoryExtended<EntityWarning, long>
    {
        /// <summary>The warnings stored for the entity, one a line; null when it has none.</summary>
        string GetWarningsForEntityAsString(Type entityType, string entityId);
    }

    public class EntityWarningsRepository : RepositoryExtended<EntityWarning, long>, IEntityWarningsRepository
    {
        public string GetWarningsForEntityAsString(Type entityType, string entityId)
        {
            var classId = ClassesByIdRegistry.GetIdByTypeAsGuid(entityType);
            // Ordering by Id fixes the line order: warnings with ids 7 and 3 give the text of 3, a
            // newline, then the text of 7.
            var warnings = Queryable.Where(w => w.ClassId == classId && w.EntityId == entityId).OrderBy(w => w.Id).Select(w => w.Warning).ToList();
            return warnings.Count == 0 ? null : string.Join(Environment.NewLine, warnings);
        }
    }
}
