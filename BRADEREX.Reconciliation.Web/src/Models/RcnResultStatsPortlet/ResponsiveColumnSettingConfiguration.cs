/*
 * Holds factory methods that each build a new ResponsiveColumnSettings from a ColumnBootstrap of
 * four widths; the statistics filter configurator picks among them by array index.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;

namespace BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet
{
    /// <summary>Column layouts of the statistics filters, named after their widths (lg_md_sm_xs, then the empty column's).</summary>
    public static class ResponsiveColumnSettingConfiguration
    {
        /// <summary>
        /// Returns a new instance on every call, so repeated entries in a layout array are separate
        /// objects.
        /// </summary>
        public static ResponsiveColumnSettings Set3_2_12_3ColumnDisplay() =>
            new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col3));

        /// <summary>
        /// Same as Set3_2_12_3ColumnDisplay except the first width is Col6 instead of Col3.
        /// </summary>
        public static ResponsiveColumnSettings Set6_2_12_3ColumnDisplay() =>
            new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col3));

        /// <summary>
        /// Keeps the Set3_2_12_3 widths and adds an empty column of Col6, Col0, Col0, Col6 as a
        /// second argument.
        /// </summary>
        public static ResponsiveColumnSettings Set3_2_12_3ColumnDisplay_6_0_0_6_EmptyColumnDisplay() =>
            new ResponsiveColumnSettings(new ColumnBootstrap(BootstrapColumnWidth.Col3, BootstrapColumnWidth.Col2, BootstrapColumnWidth.Col12, BootstrapColumnWidth.Col3),
                new EmptyColumnBootstrap(BootstrapColumnWidth.Col6, BootstrapColumnWidth.Col0, BootstrapColumnWidth.Col0, BootstrapColumnWidth.Col6));
    }
}
