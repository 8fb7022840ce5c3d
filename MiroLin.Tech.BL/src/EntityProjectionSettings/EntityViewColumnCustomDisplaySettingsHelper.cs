namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>The display settings grid columns of amounts and rates share ({0} in a format is the column's field; braces of the templates are doubled for string.Format).</summary>
    public static class EntityViewColumnCustomDisplaySettingsHelper
    {
        /// <summary>A number, right-aligned.</summary>
        public static EntityViewColumnCustomDisplaySettings DecimalCssSettings { get; } = new EntityViewColumnCustomDisplaySettings { CellClass = "text-right", HeaderClass = "text-right", FooterClass = "text-right" };

        /// <summary>An amount already formatted as text: right-aligned, cut with an ellipsis, the whole text as the cell's title.</summary>
        public static EntityViewColumnCustomDisplaySettings FormattedDecimalCssSettings { get; } = new EntityViewColumnCustomDisplaySettings { CellClass = "ellipsed-amount", HeaderClass = "text-right", FooterClass = "text-right", FormatKendoCellTitle = "#={0}#" };

        public static EntityViewColumnCustomDisplaySettings FormattedDecimalAmountCssSettings { get; } = new EntityViewColumnCustomDisplaySettings { CellClass = "ellipsed-amount", HeaderClass = "text-right", FooterClass = "text-right", FormatKendoCellTitle = "#={0}#" };

        /// <summary>An average rate, right-aligned.</summary>
        public static EntityViewColumnCustomDisplaySettings AverageRateCssSettings { get; } = new EntityViewColumnCustomDisplaySettings { CellClass = "text-right", HeaderClass = "text-right", FooterClass = "text-right" };

        /// <summary>A discrepancy: right-aligned, shown red when it is not zero.</summary>
        public static EntityViewColumnCustomDisplaySettings DiscrepancyByValueDate { get; } = new EntityViewColumnCustomDisplaySettings
        {
            CellClass = "text-right",
            HeaderClass = "text-right",
            FormatKendoCellValueAfterDisplay = "#if({0} != 0){{#<span class='text-danger'>#={0}#</span>#}}else{{##={0}##}}#"
        };

        /// <summary>A signed amount shown unsigned with the symbol of its direction: expense below zero, income otherwise.</summary>
        public static EntityViewColumnCustomDisplaySettings AmountWithDirectionCustomSettings(string incomeSymbol, string expenseSymbol) => new EntityViewColumnCustomDisplaySettings
        {
            CellClass = "text-right",
            HeaderClass = "text-right",
            FormatKendoCellValueAfterDisplay = "#=kendo.toString(Math.abs({0}), 'n2')# #={0} < 0 ? '" + expenseSymbol + "' : '" + incomeSymbol + "'#"
        };
    }
}
