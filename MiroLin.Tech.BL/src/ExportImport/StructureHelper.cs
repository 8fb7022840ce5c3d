using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>Whether an entity can be exported or imported by a file structure.</summary>
    public static class StructureHelper
    {
        /// <summary>
        /// True when an active export structure exists for the entity. Otherwise the message is empty for an entity
        /// no structure can be made for (no class id: the action is not shown) and names the missing structures else.
        /// </summary>
        public static bool IsExportStructuresAvailable(Type entityType, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (!ClassesByIdRegistry.IdByType.ContainsKey(entityType))
                return false;
            if (HasStructures(entityType, StructureUsageType.Export))
                return true;
            errorMessage = SR.ExportStructuresMissed;
            return false;
        }

        /// <summary>True when an active import structure exists for the entity.</summary>
        public static bool IsImportStructuresAvailable(Type entityType) =>
            ClassesByIdRegistry.IdByType.ContainsKey(entityType) && HasStructures(entityType, StructureUsageType.Import);

        private static bool HasStructures(Type entityType, StructureUsageType usage)
        {
            var entityPath = ClassesByIdRegistry.GetIdByTypeAsStr(entityType);
            return IocContainer.Get<IRepository<Structure, long>>().Queryable
                .Any(s => s.Active && s.EntityPath == entityPath && (s.UsedIn == usage || s.UsedIn == StructureUsageType.Both));
        }
    }
}
