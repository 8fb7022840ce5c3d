/*
 * Pairs the column widths of a field with optional widths for an empty column beside it.
 * ColumnBootstrap defaults the smaller breakpoints to full width and EmptyColumnBootstrap defaults
 * them to zero, so only the large width is required.
 */
namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes {
    public class ResponsiveColumnSettings {
        public ColumnBootstrap ColumnBootstrap { get; set; }
        public EmptyColumnBootstrap EmptyColumnBootstrap { get; set; }

        public ResponsiveColumnSettings(ColumnBootstrap columnBootstrapIndexClasses) {
            this.ColumnBootstrap = columnBootstrapIndexClasses;
            // With one argument there are no empty-column widths.
            this.EmptyColumnBootstrap = null;
        }

        public ResponsiveColumnSettings(ColumnBootstrap columnBootstrapIndexClasses, EmptyColumnBootstrap emptyBootstrapIndexClasses) {
            this.ColumnBootstrap = columnBootstrapIndexClasses;
            this.EmptyColumnBootstrap = emptyBootstrapIndexClasses;
        }

        /// <summary>
        /// The parameterless constructor is private, so outside code must give column widths.
        /// </summary>
        private ResponsiveColumnSettings() { }
    }

    public class ColumnBootstrap : BaseBootstrap {
        /// <summary>
        /// Passing only lg = Col6 gives Col6 on large screens and Col12 at md, sm and xs.
        /// </summary>
        public ColumnBootstrap(BootstrapColumnWidth lg, BootstrapColumnWidth md = BootstrapColumnWidth.Col12, BootstrapColumnWidth sm = BootstrapColumnWidth.Col12, BootstrapColumnWidth xs = BootstrapColumnWidth.Col12) {
            this.Lg = lg;
            this.Md = md;
            this.Sm = sm;
            this.Xs = xs;
        }
    }

    public class EmptyColumnBootstrap : BaseBootstrap {
        /// <summary>
        /// Passing only lg = Col3 gives a Col3 gap on large screens and no gap, Col0, below that.
        /// </summary>
        public EmptyColumnBootstrap(BootstrapColumnWidth lg, BootstrapColumnWidth md = BootstrapColumnWidth.Col0, BootstrapColumnWidth sm = BootstrapColumnWidth.Col0, BootstrapColumnWidth xs = BootstrapColumnWidth.Col0) {
            this.Lg = lg;
            this.Md = md;
            this.Sm = sm;
            this.Xs = xs;
        }
    }
}
