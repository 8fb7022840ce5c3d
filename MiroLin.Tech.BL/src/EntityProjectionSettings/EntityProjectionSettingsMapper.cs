using AutoMapper;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>
    /// Copies of views and filters (stored or predefined) that grids change for one request without
    /// changing the originals: the settings and their sets of columns, conditions and details are new.
    /// </summary>
    public class EntityProjectionSettingsMapper : Profile
    {
        public EntityProjectionSettingsMapper()
        {
            CreateMap<EntityViewParameters, EntityViewParameters>();
            CreateMap<EntityFilterParameters, EntityFilterParameters>();
        }
    }
}
