/*
 * Rights node for stored entity warnings, with CRUD rights and a localized name.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Warnings
{
    public class EntityWarningRights : CrudRights<EntityWarning>
    {
        public override string NodeName => SR.EntityName_EntityWarnings;
    }
}
