/*
 * NHibernate mapping for XEyeTicketStepUserAction. It names the foreign keys for User and
 * OnBehalfOf, limits Comment to 1024 characters, and registers the entity as not audited.
 */
using NH = NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace MiroLin.Tech.BL.XEye
{
    public class XEyeTicketStepUserActionNHibMap : NH.ClassMapping<XEyeTicketStepUserAction>
    {
        public const string KEY_NAME = "XEYETKT_STP_UA";

        public XEyeTicketStepUserActionNHibMap()
        {
            this.FkName(x => x.OnBehalfOf, KEY_NAME);
            this.FkName(x => x.User, KEY_NAME);
            this.Property(x => x.Comment, map => map.Length(1024));
            MappingConvention.ModuleRegisterToNOTAuditEntity<XEyeTicketStepUserAction>();
        }
    }
}
