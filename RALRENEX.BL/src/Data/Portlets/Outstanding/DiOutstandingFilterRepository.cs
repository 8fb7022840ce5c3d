/*
 * Binds the generic projection-settings repository and its filter definition to
 * DiOutstandingFilter and DiOutstandingRights; both constructors are empty, so all behaviour comes
 * from the bases.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    public class DiOutstandingFilterRepository : EntityProjectionSettingsRepository<DiOutstandingFilter>
    {
        public DiOutstandingFilterRepository() { }
    }

    public class DiOutstandingFilterRightDef :
        EntityProjectionSettingsRepositoryFltDef<DiOutstandingFilter, DiOutstandingFilterRepository, DiOutstandingRights>
    {
        public DiOutstandingFilterRightDef()
        {

        }
    }
}
