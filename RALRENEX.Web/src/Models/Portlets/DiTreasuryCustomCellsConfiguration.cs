/*
 * Defines the DiTreasury portlet's grid and chart columns over DiTreasuryModel rows. FillColumns
 * first adds one info column per model property, in a fixed sequence, through the static
 * BuildInfoColumn helper. It then adds three series columns through the chart-capable builder.
 * Each column is registered under one of the string constants, and each header text comes from SR.
 */
using System;
using MiroLin;
using MiroLin.BL;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace RALRENEX.Web.Models.Portlets
{
    /// <summary>
    /// Every key here is passed as a column name to AddColumn, so changing a value changes the key
    /// that column is registered under.
    /// </summary>
    public class DiTreasuryCustomCellsConfiguration : BasePredefinedCustomCellGridConfig<DiTreasuryModel, DiTreasuryDto>
    {
        #region properties
        public const string NAME = "Name";
        public const string OVERDRAFTAUTHORITY = "OverdraftAuthority";
        public const string BANKACCOUNTOVERDRAFT = "BankAccountOverdraft";
        public const string BANKAVAILABILITY = "BankAvailability";
        public const string CREDITAUTHORIZATION = "CreditAuthorization";
        public const string FINANSINGAUTHORIZATION = "FinancingAuthorization";
        public const string FINANSINGAVAILABILITY = "FinancingAvailability";
        public const string INVESTMENTAUTHORIZATION = "InvestmentAuthorization";
        public const string INVESTMENTAVAILABILITY = "InvestmentAvailability";
        public const string FINANCINGOUTSTRANDING = "FinancingOutstranding";
        public const string INVESTMENTOUTSTRANDING = "InvestmentOutstranding";
        public const string FINANCINGANDINVESTMENTAVALIABILITY = "FinancingAndInvestmentAvaliability";
        public const string INTERCOOVERDRAFTAUTHORIZATION = "IntercoOverdraftAuthorization";
        public const string INTERCOACCOUNTBALANCES = "IntercoAccountBalances";
        public const string INTERCOAVALIABILITY = "IntercoAvaliability";
        public const string IMMEDITATEAVAILABILITY = "ImmeditateAvailability";
        public const string THEORETICALAVAILABILITY = "TheoreticalAvailability";
        public const string REALAVAILABILITY = "RealAvailability";

        /// <summary>
        /// Keys for the three series columns, kept apart from the info-column keys above so each
        /// series and its matching info column stay distinct entries.
        /// </summary>
        public const string BANKAVAILABILITYSERIE = "BankAvailabilitySerie";
        public const string FINANCINGANDINVESTMENTAVALIABILITYSERIE = "FinancingAndInvestmentAvaliabilitySerie";
        public const string INTERCOAVALIABILITYSERIE = "IntercoAvaliabilitySerie";
        #endregion

        #region constructors
        /// <summary>
        /// The builder created here is the one FillColumns later casts to
        /// DiTreasuryChartNGridBuilder to reach SerieColumn.
        /// </summary>
        public DiTreasuryCustomCellsConfiguration( )
            : base( "DiTreasuryPortler", new DiTreasuryChartNGridBuilder( ), "DiTreasuryPortler" )
        { }
        #endregion

        #region methods
        /// <summary>
        /// Reads localizedName once, when the call is made, and the header lambda returns that
        /// captured string. For example, passing SR.Name fixes the text in force while FillColumns
        /// runs. The series columns below instead read SR each time their lambda runs.
        /// </summary>
        public static void BuildInfoColumn(BaseCustomCellIndexModel<DiTreasuryModel, DiTreasuryDto> builder, string name, string localizedName, System.Linq.Expressions.Expression<System.Func<DiTreasuryModel, object>> expression)
        {
            // Only builder is checked; a null name or expression goes straight to AddColumn.
            if (builder == null)
                throw new ArgumentNullException("builder");

            builder.AddColumn(
                name,
                () => localizedName,
                builder.InfoColumn(expression).Done(),
                null);
        }

        /// <summary>
        /// Reads every property of DiTreasuryModel, Name plus all seventeen decimal amounts, once
        /// each as an info column.
        /// </summary>
        protected override void FillColumns()
        {
            var gridBuilder = this.GridBuilder;

            // The key constant, SR entry and property selector on each line are chosen separately,
            // so a new column must have all three matched by hand.
            BuildInfoColumn(gridBuilder, NAME, SR.Name, t => t.Name);
            BuildInfoColumn(gridBuilder, OVERDRAFTAUTHORITY, SR.OverdraftAuthority, t => t.OverdraftAuthority);
            BuildInfoColumn(gridBuilder, BANKACCOUNTOVERDRAFT, SR.BankAccountOverdraft, t => t.BankAccountOverdraft);
            BuildInfoColumn(gridBuilder, BANKAVAILABILITY, SR.BankAvailability, t => t.BankAvailability);
            BuildInfoColumn(gridBuilder, CREDITAUTHORIZATION, SR.CreditAuthorization, t => t.CreditAuthorization);
            BuildInfoColumn(gridBuilder, FINANSINGAUTHORIZATION, SR.FinancingAuthorization, t => t.FinancingAuthorization);
            BuildInfoColumn(gridBuilder, FINANCINGOUTSTRANDING, SR.FinancingOutstanding, t => t.FinancingOutstranding);
            BuildInfoColumn(gridBuilder, FINANSINGAVAILABILITY, SR.FinancingAvailability, t => t.FinancingAvaliability);
            BuildInfoColumn(gridBuilder, INVESTMENTAUTHORIZATION, SR.InvestmentAuthorization, t => t.InvestmentAuthorization);
            BuildInfoColumn(gridBuilder, INVESTMENTOUTSTRANDING, SR.InvestmentOutstranding, t => t.InvestmentOutstranding);
            BuildInfoColumn(gridBuilder, INVESTMENTAVAILABILITY, SR.InvestmentAvailability, t => t.InvestmentAvaliability);
            BuildInfoColumn(gridBuilder, FINANCINGANDINVESTMENTAVALIABILITY, SR.FinancingAndInvestmentAvailability, t => t.FinancingAndInvestmentAvaliability);
            BuildInfoColumn(gridBuilder, INTERCOOVERDRAFTAUTHORIZATION, SR.IntercoOverdraftAuthorization, t => t.IntercoOverdraftAuthorization);
            BuildInfoColumn(gridBuilder, INTERCOACCOUNTBALANCES, SR.IntercoAccountBalances, t => t.IntercoAccountBalances);
            BuildInfoColumn(gridBuilder, INTERCOAVALIABILITY, SR.IntercoAvailability, t => t.IntercoAvaliability);
            BuildInfoColumn(gridBuilder, IMMEDITATEAVAILABILITY, SR.ImmediateAvailability, t => t.ImmeditateAvailability);
            BuildInfoColumn(gridBuilder, THEORETICALAVAILABILITY, SR.TheoreticalAvailability, t => t.TheoreticalAvailability);
            BuildInfoColumn(gridBuilder, REALAVAILABILITY, SR.RealAvailability, t => t.RealAvailability);

            // The cast works only if GridBuilder is a DiTreasuryChartNGridBuilder, like the one
            // the constructor passes in; any other builder type makes it throw
            // InvalidCastException.
            var columnBuilder = (DiTreasuryChartNGridBuilder)this.GridBuilder;
            // SerieColumn gets the amount selector in the first and third positions and Name in
            // the second. This series reuses the same BankAvailability amount that already has its
            // own info column.
            columnBuilder.AddColumn(
                BANKAVAILABILITYSERIE,
                () => SR.BankAvailability,
                columnBuilder.SerieColumn(t => t.BankAvailability, t => t.Name, t => t.BankAvailability));

            columnBuilder.AddColumn(
                FINANCINGANDINVESTMENTAVALIABILITYSERIE,
                () => SR.FinancingAndInvestmentAvailability,
                columnBuilder.SerieColumn(t => t.FinancingAndInvestmentAvaliability, t => t.Name, t => t.FinancingAndInvestmentAvaliability));

            columnBuilder.AddColumn(
                INTERCOAVALIABILITYSERIE,
                () => SR.IntercoAvailability,
                columnBuilder.SerieColumn(t => t.IntercoAvaliability, t => t.Name, t => t.IntercoAvaliability));
        }
        #endregion
    }
}
