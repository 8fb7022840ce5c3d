/*
 * Lays out the edit form for ImportStatusPortletFilter entities. InitializeCustomDisplay first
 * creates one property group, titled by SR.Code, with four responsive column settings; each gives
 * four Bootstrap widths, and the fourth also carries an empty filler column. The Define calls then
 * place Period, DefaultView, LayoutId, ImportedEntityPath and Folders in that group. Each gets a
 * property order, the position of the column setting it uses, and per-property display
 * adjustments.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards.ImportStatusPortlet;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Administration.Web.Models.ImportStatusPortlet
{
    public class RcnResultStatsFilterVmConfigurator : EntityProjectionSettingVmConfigurator<ImportStatusPortletFilter>
    {
        protected override void InitializeCustomDisplay()
        {

            // The first two settings use widths 3, 6, 12, 12 and the third uses 6, 6, 12, 12. The
            // fourth is full width at every step and is paired with an empty column of 6, 6, 0, 0.
            var group = ConfigureProperties(SR.Code, new[] {
                new ResponsiveColumnSettings(
                    new ColumnBootstrap(BootstrapColumnWidth.Col3,
                        BootstrapColumnWidth.Col6,
                        BootstrapColumnWidth.Col12,
                        BootstrapColumnWidth.Col12)
                ),
                new ResponsiveColumnSettings(
                    new ColumnBootstrap(BootstrapColumnWidth.Col3,
                        BootstrapColumnWidth.Col6,
                        BootstrapColumnWidth.Col12,
                        BootstrapColumnWidth.Col12)
                ),
                new ResponsiveColumnSettings(
                    new ColumnBootstrap(BootstrapColumnWidth.Col6,
                        BootstrapColumnWidth.Col6,
                        BootstrapColumnWidth.Col12,
                        BootstrapColumnWidth.Col12)
                ),
                new ResponsiveColumnSettings(
                    new ColumnBootstrap(BootstrapColumnWidth.Col12,
                        BootstrapColumnWidth.Col12,
                        BootstrapColumnWidth.Col12,
                        BootstrapColumnWidth.Col12),
                new EmptyColumnBootstrap(
                        BootstrapColumnWidth.Col6,
                        BootstrapColumnWidth.Col6,
                        BootstrapColumnWidth.Col0,
                        BootstrapColumnWidth.Col0)
                    )});

            // Property orders start at 3 and run to 7 in the order the properties are defined. The
            // setting-order values 0, 1 and 3 used below fall within the four-entry settings
            // array.
            Define(e => e.Period)
                .SetPropertyOrder(3)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(group);


            Define(e => e.DefaultView)
                .SetPropertyOrder(4)
                .SetResponsiveColumnSettingOrder(0)
                .SetGroup(group);


            // LayoutId is configured with a text data type and string as its presented type
            // instead of its declared property type.
            Define(e => e.LayoutId)
                .SetPropertyOrder(5)
                .SetResponsiveColumnSettingOrder(1)
                .SetGroup(group)
                .SetDataType(DataType.Text)
                .SetFakeType(typeof(string));


            // The type tree is passed as a lambda, so GetTypesTree runs only when the delegate is
            // invoked, not while this configuration is built.
            Define(e => e.ImportedEntityPath)
                .SetPropertyOrder(6)
                .SetResponsiveColumnSettingOrder(1)
                .SetDisplayName(SR.EntityName)
                .SetGroup(group)
                .SetDropDownTree(() => DropDownTreeHelper.GetTypesTree(false, false), false, false);

            // Folders alone uses the fourth setting, the full-width column with its empty
            // companion.
            Define(e => e.Folders)
                .SetPropertyOrder(7)
                .SetResponsiveColumnSettingOrder(3)
                .SetGroup(group);

        }
    }
}
