using System;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL.Dashboards
{
    /// <summary>Saved filter of a dashboard portlet: EntityPathSuffix names the portlet, EntityPath its master type; private-profile rights come from TFRContainer.</summary>
    public abstract class BasePortletFilter<TFRContainer> : BaseEntityFilterParameters
        where TFRContainer : FunctionalRightsContainer
    {
        protected BasePortletFilter(string entityPathSuffix, Type masterEntity)
        {
            EntityPathSuffix = entityPathSuffix;
            EntityPath = masterEntity.FullName;
        }

        public override FunctionalRightsContainer GetRightContainerForPrivateProfile() => FunctionalRightsContainer.GeInstByType<TFRContainer>();
    }
}
