/*
 * Adds a check on the profile type to the grid-management rights of two abstract
 * projection-settings repository definitions, one for saved filters and one for saved views. Each
 * overrides Configure. It first applies the base configuration, then chains
 * RequireAllConditionalRightRight for GridManagementRights with three entries. Each entry pairs a
 * right type with a predicate that matches the entity's profile type: personal, group or public.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public abstract class EntityProjectionSettingsRepositoryFltDef<TEntityProjectionSettingParameters, TR, TFRContainer> : EntityProjectionSettingsRepositoryBaseDef<TEntityProjectionSettingParameters, TR, TFRContainer>
        where TEntityProjectionSettingParameters : EntityProjectionSettingParameters, new()
        where TR : IEntityProjectionSettingsRepository<TEntityProjectionSettingParameters>
        where TFRContainer : FunctionalRightsContainer, ICRUDRights
    {
        /// <summary>
        /// The base Configure runs first so its rules stay in place, and the conditional rights are
        /// appended to the configurer it returns.
        /// </summary>
        protected override IFunctionalRightConfigurer Configure(IFunctionalRightConfigurer policyContainer)
        {
            // Personal maps to ManagePrivateFilterRight, Group to ManageGroupFilterRight and
            // Public to ManagePublicFilterRight. CheckByProfileType decides which entry matches a
            // given entity.
            return base.Configure(policyContainer).RequireAllConditionalRightRight<GridManagementRights>(
                            (typeof(ManagePrivateFilterRight), ent => CheckByProfileType(ent, UserProfileType.Personal), false),
                            (typeof(ManageGroupFilterRight), ent => CheckByProfileType(ent, UserProfileType.Group), false),
                            (typeof(ManagePublicFilterRight), ent => CheckByProfileType(ent, UserProfileType.Public), false)
                        );
        }
    }

    public abstract class EntityProjectionSettingsRepositoryViewDef<TEntityProjectionSettingParameters, TR, TFRContainer> : EntityProjectionSettingsRepositoryBaseDef<TEntityProjectionSettingParameters, TR, TFRContainer>
        where TEntityProjectionSettingParameters : EntityProjectionSettingParameters, new()
        where TR : IEntityProjectionSettingsRepository<TEntityProjectionSettingParameters>
        where TFRContainer : FunctionalRightsContainer, ICRUDRights
    {
        /// <summary>
        /// Same chain as the filter definition, but the three entries use the view management
        /// rights instead of the filter rights.
        /// </summary>
        protected override IFunctionalRightConfigurer Configure(IFunctionalRightConfigurer policyContainer)
        {
            return base.Configure(policyContainer).RequireAllConditionalRightRight<GridManagementRights>(
                            (typeof(ManagePrivateViewRight), ent => CheckByProfileType(ent, UserProfileType.Personal), false),
                            (typeof(ManageGroupViewRight), ent => CheckByProfileType(ent, UserProfileType.Group), false),
                            (typeof(ManagePublicViewRight), ent => CheckByProfileType(ent, UserProfileType.Public), false)
                        );
        }
    }
}
