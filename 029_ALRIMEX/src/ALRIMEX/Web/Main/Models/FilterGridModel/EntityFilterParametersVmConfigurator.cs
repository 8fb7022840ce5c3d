using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    public class EntityFilterParametersVmConfigurator
    :EntityProjectionSettingVmConfigurator<EntityFilterParameters>
    {
        protected override void InitializeCustomDisplay()
        {
            var responsiveColumnSettings =  new[]
            {
                new ResponsiveColumnSettings( new ColumnBootstrap( width:1, sm:6, md:12, lg:12)),
                new ResponsiveColumnSettings( new ColumnBootstrap( width:3, sm:6, md:12, lg:12)),
                new ResponsiveColumnSettings( new ColumnBootstrap( width:6, sm:6, md:12, lg:12)),
                new ResponsiveColumnSettings( new ColumnBootstrap( width:2, sm:6, md:12, lg:12)),
            };
            var generalPanelGroup = ConfigureProperties(SR.FilterName, responsiveColumnSettings);

            Define(e => e.FilterType)
                .SetPropertyOrder(3, 3)
                .SetGroup(generalPanelGroup)
                .SetDropDownListEntity(additionalDropDownListAttributes: new { disabled = "true" },
                                   additionType: AdditionType.Add, layOut: true);

            Define(e => e.DefaultView)
                .SetToSkip();

            Define(e => e.LayoutId)
                .SetToSkip();

            Define(e => e.DefaultViewTypeA)
                .SetToSkip();

            Define(e => e.LayAId)
                .SetToSkip();

            Define(e => e.DefaultViewTypeB)
                .SetToSkip();

            Define(e => e.LayBId)
                .SetToSkip();

            Define(e => e.Filters)
                .SetToSkip();
        }
    }

}
