/*
 * Describes the grid of the credit lines portlet on top of a base configuration typed by
 * CreditLinesPortletModel and DiCreditLineDto. Columns are registered under the string keys held
 * in the constants, each with a caption delegate that is evaluated only when invoked. FillColumns
 * reads the tree-list builder handed to the base constructor, adds thirteen plain field columns
 * through Field and then four series columns through SerieColumn, each from a value selector and
 * two further selectors.
 */
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using System;
using System.Linq.Expressions;

namespace RALRENEX.Web.Models.Portlets
{
    using SR = RALRENEX.BL.SR;

    public class CreditLinesCustomCellsConfiguration :
       BasePredefinedCustomCellGridConfig<CreditLinesPortletModel, DiCreditLineDto>
    {
        #region Constants

        /// <summary>
        /// Column keys are literal English text, while the captions actually shown come from SR,
        /// except for the decimal numbers column.
        /// </summary>
        public const string CREDITLINECODE = "Credit Line Code";

        public const string CREDITLINEDESCRIPTION = "Credit Line Description";

        public const string SUBCATEGORY = "Sub Category";

        public const string TRANSACTIONCODE = "Transaction Code";

        public const string COMPANY = "Company";

        public const string COUNTERPARTY = "Counterparty";

        public const string VALIDITYPERIODFROM = "Validity Period from";

        public const string VALIDITYPERIODTO = "Validity Period to";

        public const string CURRENCY = "Currency";

        public const string AUTHORIZATION = "Authorization";

        public const string USE = "Use";

        public const string AVAILABLE = "Available";

        public const string DECIMALNUMBERS = "Decimal Numbers";

        /// <summary>
        /// Keys of the series columns; unlike the field column keys they contain no spaces.
        /// </summary>
        public const string SERIEGROUP = "SerieGroup";

        public const string SERIEAUTHORIZATION = "SerieAuthorization";

        public const string SERIEUSE = "SerieUse";
        public const string SERIEAVAILABLE = "SerieAvailable";

        #endregion Constants

        /// <summary>
        /// Fixes the grid name, a new tree-list builder and the portlet name for the base class, so
        /// each configuration instance owns its own builder.
        /// </summary>
        public CreditLinesCustomCellsConfiguration()
            : base("DiCreditLinePortlet", new CreditLinesTreeListBuilder(), "CreditLinesPortlet")
        {
        }

        protected override void FillColumns()
        {
            // The cast relies on GridBuilder still being the CreditLinesTreeListBuilder given in
            // the constructor; any other builder would throw InvalidCastException.
            var model = (CreditLinesTreeListBuilder)this.GridBuilder;
            // Each field column pairs a key, a caption delegate and a builder selector for one
            // model property.
            this.AddColumn(CREDITLINECODE, () => SR.Code, model.Field(t => t.Code));
            this.AddColumn(CREDITLINEDESCRIPTION, () => SR.Description, model.Field(t => t.Description));
            this.AddColumn(SUBCATEGORY, () => SR.SubCategory, model.Field(t => t.SubCategory));
            this.AddColumn(TRANSACTIONCODE, () => SR.TransactionCode, model.Field(t => t.TransactionCode));
            this.AddColumn(COMPANY, () => SR.Company, model.Field(t => t.Company));
            this.AddColumn(COUNTERPARTY, () => SR.Counterparty, model.Field(t => t.Counterparty));
            this.AddColumn(VALIDITYPERIODFROM, () => SR.ValidityPeriodFrom, model.Field(t => t.ValidityPeriodFrom));
            this.AddColumn(VALIDITYPERIODTO, () => SR.ValidityPeriodTo, model.Field(t => t.ValidityPeriodTo));
            this.AddColumn(CURRENCY, () => SR.Currency, model.Field(t => t.Currency));
            this.AddColumn(AUTHORIZATION, () => SR.Authorization, model.Field(t => t.Authorization));
            this.AddColumn(USE, () => SR.Use, model.Field(t => t.Use));
            this.AddColumn(AVAILABLE, () => SR.Available, model.Field(t => t.Available));
            // This column has no SR entry, so its caption is the key text itself, Decimal Numbers.
            this.AddColumn(DECIMALNUMBERS, () => DECIMALNUMBERS, model.Field(t => t.DecimalNumbers));

            // For the three measure series the second selector is Code and the third is the same
            // measure as the value, e.g. Authorization here.
            this.AddColumn(SERIEAUTHORIZATION, () => SR.SerieAuthorization, model.SerieColumn(x => x.Authorization, a => a.Code, a => a.Authorization));
            this.AddColumn(SERIEUSE, () => SR.SerieUse, model.SerieColumn(x => x.Use, a => a.Code, a => a.Use));
            this.AddColumn(SERIEAVAILABLE, () => SR.SerieAvailable, model.SerieColumn(x => x.Available, a => a.Code, a => a.Available));
            // The group series differs from the other three: its value is Code, and its other two
            // selectors are Group and Code.
            this.AddColumn(SERIEGROUP, () => SR.SerieGroup, model.SerieColumn(x => x.Code, a => a.Group, a => a.Code));
        }
    }
}
