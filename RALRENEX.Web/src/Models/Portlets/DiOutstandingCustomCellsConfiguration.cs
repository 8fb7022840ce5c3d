/*
 * Configures the columns of the outstanding portlet grid. The constructor gives the base a
 * tree-list builder and a grid name. FillColumns then registers each column under one of the
 * string keys declared here, with a caption read through a lambda and a field binding made by that
 * builder. Each plain column binds one property. The three series columns bind a value property
 * together with the row's Name.
 */
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets.Outstanding;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace RALRENEX.Web.Models.Portlets
{
    public class DiOutstandingCustomCellsConfiguration : BasePredefinedCustomCellGridConfig<DiOutstandingModel, DiOutstandingDto>
    {
        /// <summary>
        /// The string value, not the constant's name, is the column key handed to AddColumn; for
        /// example, RERPORTCCY registers the column as "ReportCurrency" while binding the ReportCcy
        /// property.
        /// </summary>
        public const string NAME = "Name";
        public const string COMPANYCODE = "CompanyCode";
        public const string CONTERPARTYCODE = "ConterPartyCode";
        public const string INTERMEDIARYCODE = "IntermediaryCode";
        public const string PORTFOLIOCODE = "PortfolioCode";
        public const string FOLDERCODE = "FolderCode";
        public const string CODE = "Code";
        public const string STARTDATE = "StartDate";
        public const string FINALDATE = "FinalDate";
        public const string RATEPERC = "RatePerc";
        public const string INTERESTTOPAY = "InterestToPay";
        public const string OUSTANDINGAT = "OutstandingAt";
        public const string TRXCURRENCY = "TrxCurrency";
        public const string AMOUNTPERC = "AmountPerc";
        public const string RERPORTCCY = "ReportCurrency";
        public const string TRNAMOUNT = "TrnAmount";
        public const string AVERAGERATE = "AverageRate";
        public const string SERIEOUTSTANDING = "SerieOutsranding";
        public const string SERIETRNAMOUNT = "SerieTrnAmount";
        public const string SERIEAVERAGERATE = "SerieAverageRAte";


        /// <summary>
        /// The same name string is passed as both the first and the third base argument. The
        /// builder created here has to stay a DiOutstandingTreeListBuilder, because FillColumns
        /// casts GridBuilder to that type.
        /// </summary>
        public DiOutstandingCustomCellsConfiguration() : base("OutstandingPortler", new DiOutstandingTreeListBuilder(), "OutstandingPortler")
        {
        }

        protected override void FillColumns()
        {
            // This is a direct cast, so if GridBuilder held any other builder type it would throw
            // InvalidCastException rather than yield null.
            var b = (DiOutstandingTreeListBuilder)GridBuilder;
            // Captions are passed as lambdas, so the SR text is read each time a caption is
            // evaluated rather than fixed when the column is added.
            AddColumn(NAME, () => RALRENEX.BL.SR.Dimension, b.Field(t => t.Name));
            AddColumn(COMPANYCODE, () => RALRENEX.BL.SR.Company2DI, b.Field(t => t.CompanyCode));
            AddColumn(CONTERPARTYCODE, () => RALRENEX.BL.SR.CounterParty2DI, b.Field(t => t.ConterPartyCode));
            AddColumn(INTERMEDIARYCODE, () => RALRENEX.BL.SR.Intermediary, b.Field(t => t.IntermediaryCode));
            AddColumn(PORTFOLIOCODE, () => RALRENEX.BL.SR.Portfolio, b.Field(t => t.PortfolioCode));
            AddColumn(FOLDERCODE, () => RALRENEX.BL.SR.Folder, b.Field(t => t.FolderCode));
            AddColumn(CODE, () => RALRENEX.BL.SR.TrxCode, b.Field(t => t.Code));
            AddColumn(STARTDATE, () => RALRENEX.BL.SR.StartDate, b.Field(t => t.StartDate));
            AddColumn(FINALDATE, () => RALRENEX.BL.SR.FinalDate, b.Field(t => t.FinalDate));
            AddColumn(RATEPERC, () => RALRENEX.BL.SR.Rate, b.Field(t => t.RatePerc));
            AddColumn(INTERESTTOPAY, () => RALRENEX.BL.SR.InterestToPay, b.Field(t => t.InterestToPay));
            AddColumn(OUSTANDINGAT, () => RALRENEX.BL.SR.Outstanding, b.Field(t => t.OutstandingAt));
            AddColumn(TRXCURRENCY, () => RALRENEX.BL.SR.Currency, b.Field(t => t.TrxCurrency));
            AddColumn(AVERAGERATE, () => RALRENEX.BL.SR.AvgRate, b.Field(t => t.AverageRate));
            AddColumn(TRNAMOUNT, () => RALRENEX.BL.SR.TrnAmount, b.Field(t => t.TrnAmount));
            AddColumn(RERPORTCCY, () => RALRENEX.BL.SR.ReportCcy, b.Field(t => t.ReportCcy));
            AddColumn(AMOUNTPERC, () => RALRENEX.BL.SR.PercAmount, b.Field(t => t.AmountPerc));
            // SerieColumn takes three selectors, and each series column passes the same property
            // first and third with the row's Name in between, for example OutstandingAt, Name,
            // OutstandingAt.
            AddColumn(SERIEOUTSTANDING, () => SR.SerieOutstanding, b.SerieColumn(x => x.OutstandingAt, x => x.Name, x => x.OutstandingAt));
            AddColumn(SERIETRNAMOUNT, () => SR.SerieTrnAmount, b.SerieColumn(x => x.TrnAmount, x => x.Name, x => x.TrnAmount));
            AddColumn(SERIEAVERAGERATE, () => SR.SerieAverageRate, b.SerieColumn(x => x.AverageRate, x => x.Name, x => x.AverageRate));
        }
    }
}
