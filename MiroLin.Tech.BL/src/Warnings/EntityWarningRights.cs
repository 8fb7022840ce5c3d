/*
 * Declares the CRUD rights over entity warnings, whose rights-tree node shows the localized
 * warnings name.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Warnings
{
    [MiroLin.Tools.ClassId("8FC810B7-2161-4654-8489-3003CFC8B734")]
    public class EntityWarningRights : CrudRights<EntityWarning>
    {
        public override string NodeName => SR.EntityName_EntityWarnings;
    }
}
