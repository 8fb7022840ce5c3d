using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    /// <summary>
    /// Settings form of a filter of a page with two statement grids: the filter's name and kind and the
    /// view and layout each grid (A and B) opens with, instead of the single grid's.
    /// </summary>
    public class EntityFilterParametersRec2VmConfigurator : EntityProjectionSettingVmConfigurator<EntityFilterParameters>
    {
        protected override void InitializeCustomDisplay()
        {
            Define(e => e.DefaultView).SetToSkip();
            Define(e => e.LayoutId).SetToSkip();
            Define(e => e.Filters).SetToSkip();
        }
    }
}
