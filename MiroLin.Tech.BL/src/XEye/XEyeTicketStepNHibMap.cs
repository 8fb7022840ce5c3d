/*
 * NHibernate mapping for XEyeTicketStep. It names the foreign keys and the user-actions table,
 * maps UsersActions as an inverse set with full cascade, and registers the entity as not audited.
 */
using NH = NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;

namespace MiroLin.Tech.BL.XEye
{
    public class XEyeTicketStepNHibMap : NH.ClassMapping<XEyeTicketStep>
    {
        public const string TABLE_NAME = "XEYETICKET_STEP";

        public XEyeTicketStepNHibMap()
        {
            this.FkName(x => x.UsersActions, "R_XEYETICKET_STEP_UA");
            this.FkName(x => x.StepDefinition, "R_XEYETICKET_STEP_SD");
            this.TableName(x => x.UsersActions, "XEYETICKET_STEP_UA");
            this.Set(x => x.UsersActions, colmap => 
            {
                // Inverse leaves the foreign key to the action side. Delete-orphan removes actions
                // that were dropped from the set when the step is saved.
                colmap.Inverse(true);
                colmap.Cascade(NHibernate.Mapping.ByCode.Cascade.All.Include(NHibernate.Mapping.ByCode.Cascade.DeleteOrphans)); 
            });
            MappingConvention.ModuleRegisterToNOTAuditEntity<XEyeTicketStep>();
        }
    }
}
