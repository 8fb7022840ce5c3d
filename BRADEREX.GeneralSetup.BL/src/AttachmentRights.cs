/*
 * Declares CRUD rights for attachment types and attachment roles, each named in the rights tree by
 * a resource string from the platform library.
 */
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    [ClassId("6F1C2B0E-3D4A-4C1B-9E2F-7A8B5C6D1E01")]
    public class AttachmentTypeRights : CrudRights<AttachmentType>
    {
        public override string NodeName => MiroLin.Tech.BL.SR.AttachmentType;
    }

    [ClassId("6F1C2B0E-3D4A-4C1B-9E2F-7A8B5C6D1E02")]
    public class AttachmentRoleRights : CrudRights<AttachmentRole>
    {
        public override string NodeName => MiroLin.Tech.BL.SR.AttachmentRole;
    }
}
