/*
 * Configures how filter settings are shown for editing. It builds the shared general panel under
 * the filter name caption, adds the filter type as a read-only drop-down after the shared fields,
 * and hides the view, layout and filter-list properties. This override does not call the base
 * InitializeCustomDisplay, so the shared fields are set up once, through the ConfigureProperties
 * call here.
 */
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
            // There are four column settings, one more than the base default, because this group
            // holds the three shared fields plus the filter type; the entries differ only in their
            // extra-small widths.
            var responsiveColumnSettings =  new[]
            {
                new ResponsiveColumnSettings( new ColumnBootstrap(BootstrapColumnWidth.Col12, md: BootstrapColumnWidth.Col12, sm: BootstrapColumnWidth.Col6, xs: BootstrapColumnWidth.Col1)),
                new ResponsiveColumnSettings( new ColumnBootstrap(BootstrapColumnWidth.Col12, md: BootstrapColumnWidth.Col12, sm: BootstrapColumnWidth.Col6, xs: BootstrapColumnWidth.Col3)),
                new ResponsiveColumnSettings( new ColumnBootstrap(BootstrapColumnWidth.Col12, md: BootstrapColumnWidth.Col12, sm: BootstrapColumnWidth.Col6, xs: BootstrapColumnWidth.Col6)),
                new ResponsiveColumnSettings( new ColumnBootstrap(BootstrapColumnWidth.Col12, md: BootstrapColumnWidth.Col12, sm: BootstrapColumnWidth.Col6, xs: BootstrapColumnWidth.Col2)),
            };
            var generalPanelGroup = ConfigureProperties(SR.FilterName, responsiveColumnSettings);

            // Order 3 follows the base counter, which gives 0 to 2 to Code, Profile and IsDefault.
            // The disabled attribute is added to any existing attributes, so the type is shown but
            // cannot be changed.
            Define(e => e.FilterType)
                .SetPropertyOrder(3)
                .SetGroup(generalPanelGroup)
                .SetDropDownListEntity()
                .SetAdditionalHtmlAttributes(new { disabled = "true" }, AdditionType.AddToExisting);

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
