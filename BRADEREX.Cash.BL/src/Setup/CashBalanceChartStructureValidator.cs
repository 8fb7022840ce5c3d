namespace BRADEREX.Cash.BL.Setup
{
    using MiroLin.Tech.BL.EntityProjectionSettings;

    /// <summary>
    /// Validator class for the <see cref="CashBalanceChartStructure"/> setup.
    /// </summary>
    public class CashBalanceChartStructureValidator : BaseSettingParametersValidator<CashBalanceChartStructure>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CashBalanceChartStructureValidator"/> class.
        /// </summary>
        public CashBalanceChartStructureValidator()
        {
            // A chart setting must hold at least one column.
            this.Define(t => t.Columns)
                .NotEmpty();
        }
    }
}
