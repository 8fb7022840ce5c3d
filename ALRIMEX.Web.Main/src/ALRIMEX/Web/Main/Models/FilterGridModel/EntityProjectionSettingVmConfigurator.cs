/*
 * Sets up the display of projection settings in a generic base configurator. The default
 * InitializeCustomDisplay builds one general panel captioned with the view name. Derived
 * configurators can call ConfigureProperties themselves with their own caption and column widths,
 * then add further properties to the returned group. The panel lays out Code, Profile and
 * IsDefault in that order, keeps the entity path values as hidden inputs and leaves IsInternal
 * out.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    public class EntityProjectionSettingVmConfigurator<TEntityProjectionSetting>
    : VMConfigurator<TEntityProjectionSetting, int>
        where TEntityProjectionSetting : EntityProjectionSettingParameters, new()
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            ConfigureProperties(SR.ViewName);
        }

        protected PropertyGroup ConfigureProperties(string codeDisplayName,
                    ResponsiveColumnSettings[] responsiveColumnSettings = null)
        {
            // A null value means the caller gave no widths, so three entries are used, as many as
            // the properties this method places in the group.
            responsiveColumnSettings = responsiveColumnSettings ?? new[]
            {
                new ResponsiveColumnSettings( new ColumnBootstrap(BootstrapColumnWidth.Col12, md: BootstrapColumnWidth.Col12, sm: BootstrapColumnWidth.Col6, xs: BootstrapColumnWidth.Col3)),
                new ResponsiveColumnSettings( new ColumnBootstrap(BootstrapColumnWidth.Col12, md: BootstrapColumnWidth.Col12, sm: BootstrapColumnWidth.Col6, xs: BootstrapColumnWidth.Col3)),
                new ResponsiveColumnSettings( new ColumnBootstrap(BootstrapColumnWidth.Col12, md: BootstrapColumnWidth.Col12, sm: BootstrapColumnWidth.Col6, xs: BootstrapColumnWidth.Col6))
            };

            var builder = new FullResponsiveGridLayoutBuilder(
                new PropertiesLayoutBuilder(),
                /*orderByDisplayOrder*/true,
                null,
                responsiveColumnSettings);

            // This is a running counter for property order: Code gets 0, Profile 1 and IsDefault
            // 2, and the true flag passed to the builder makes it lay them out by this order.
            var i = 0;
            var generalPanelGroup = new PropertyGroup(
                                null,
                                builder);

            Define(e => e.Code)
                .SetPropertyOrder(i++)
                .SetGroup(generalPanelGroup)
                .SetDisplayName(codeDisplayName);

            Define(e => e.Profile)
                .SetPropertyOrder(i++)
                .SetGroup(generalPanelGroup)
                .SetLookupDisplayProperty<UserProfile>(e => e.Code)
                .SetLookupPropertyFilters(() => IocContainer.Get<IUserProfileRepository>()
                    .GetCurrentUserProfilesAsFilterParameters());

            Define(e => e.IsDefault)
                .SetPropertyOrder(i++)
                .SetGroup(generalPanelGroup)
                .AddCssClasses("magenta");

            Define(e => e.EntityPath)
                .SetHiddenInput(false, true);
            Define(e => e.EntityPathSuffix)
                .SetHiddenInput(false, true);

            Define(e => e.IsInternal)
                .SetToSkip();

            // The group is returned so a derived configurator can put its own properties into the
            // same panel.
            return generalPanelGroup;
        }
    }
}
