using System;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>Whether the current user may export the entities of a type: read and export rights of its rights container.</summary>
    public static class ImportRightsCheckHelper
    {
        /// <summary>False (or, with throwIfDenied, NoFunctionalRightException) when the type has no rights container or a right is denied.</summary>
        public static bool CheckExportRights(Type entityType, bool throwIfDenied)
        {
            var container = FunctionalRightsContainer.GetFunctionalRightsContainerForEntity(entityType);
            var processor = IocContainer.Get<IFunctionalRightProcessor>();
            var granted = container != null
                && processor.IsRightGranted(container.GetType(), typeof(ReadRight)).Granted
                && processor.IsRightGranted(container.GetType(), typeof(RunExportRight)).Granted;
            if (!granted && throwIfDenied)
                throw new NoFunctionalRightException(SR.FR_FailedMessage);
            return granted;
        }
    }
}
