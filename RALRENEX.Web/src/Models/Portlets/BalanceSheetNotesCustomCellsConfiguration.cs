/*
 * Defines the column set of a grid whose rows are BalanceSheetNotesModel items built from
 * BalanceSheetNotesDto data through BalanceSheetNotesTreeListBuilder. The constructor gives the
 * base class a new builder. The FillColumns override then registers columns in a fixed order: the
 * descriptive columns keyed by the string constants, twelve period value columns, an after-periods
 * column, twelve chart series columns and an after-periods series column. Finally it passes all
 * twenty-six period and series keys to the builder for hiding. The generated period key lists are
 * exposed through static properties.
 */
using MiroLin.Tools;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using System.Collections.Generic;
using System.Linq;

namespace RALRENEX.Web.Models.Portlets
{
   public class BalanceSheetNotesCustomCellsConfiguration : BasePredefinedCustomCellGridConfig<BalanceSheetNotesModel, BalanceSheetNotesDto>
   {
      /// <summary>
      /// Each constant is a column key given to AddColumn. Most come from BalanceSheetNotesModel
      /// property names through nameof. CODE, COMPANYCODE, CONTERPARTYCODE, FINALDATE, TRNAMOUNT,
      /// OPAMOUNT and AFTERPERIODSSERIE are literals, so renaming a model property leaves those
      /// keys unchanged.
      /// </summary>
      public const string NAME               = nameof(BalanceSheetNotesModel.Name);
      public const string TRXNUMBER          = nameof(BalanceSheetNotesModel.TrxNumber);
      public const string CODE               = "Code";
      public const string COMPANYCODE        = "CompanyCode";
      public const string CONTERPARTYCODE    = "ConterPartyCode";
      public const string INTERMEDIARYCODE   = nameof(BalanceSheetNotesModel.IntermediaryCode);
      public const string PORTFOLIOCODE      = nameof(BalanceSheetNotesModel.PortfolioCode);
      public const string FOLDERCODE         = nameof(BalanceSheetNotesModel.FolderCode);
      public const string DESCRIPTION        = nameof(BalanceSheetNotesModel.Description);
      public const string RATETYPE           = nameof(BalanceSheetNotesModel.RateType);
      public const string MARGIN             = nameof(BalanceSheetNotesModel.Margin);
      public const string RATEVALUE          = nameof(BalanceSheetNotesModel.RateValue);
      public const string PERIODICITY        = nameof(BalanceSheetNotesModel.Periodicity);
      public const string STARTDATE          = nameof(BalanceSheetNotesModel.StartDate);
      public const string FINALDATE          = "FinalDate";
      public const string TRXCURRENCY        = nameof(BalanceSheetNotesModel.TrxCurrency);
      public const string TRNAMOUNT          = "TrnAmount";
      public const string OPAMOUNT           = "OpAmount";
      public const string AFTERPERIODS       = nameof(BalanceSheetNotesModel.AfterPeriods);
      public const string AFTERPERIODSSERIE  = "AfterPeriodsSerie";

      public BalanceSheetNotesCustomCellsConfiguration() : base("BalanceSheetNotesPortler", new BalanceSheetNotesTreeListBuilder(), "BalanceSheetNotesPortlet")
      {
      }

      /// <summary>
      /// Null until FillColumns first runs. Each run replaces the list, and because it is static,
      /// the last run decides what every caller sees.
      /// </summary>
      public static List<string> Periods { get; private set; }
      /// <summary>
      /// Set in the same way as Periods, by the same FillColumns run.
      /// </summary>
      public static List<string> ChartPeriods { get; private set; }


      protected override void FillColumns()
      {
         // The cast throws InvalidCastException if GridBuilder holds any other builder type.
         var builder = (BalanceSheetNotesTreeListBuilder)GridBuilder;

         // The second argument is a lambda, so the resource text is read each time it is called
         // rather than captured once here.
         AddColumn(NAME, () => BL.SR.Dimension, builder.Field(t => t.Name));
         AddColumn(COMPANYCODE, () => BL.SR.Company, builder.Field(t => t.Company));
         AddColumn(CONTERPARTYCODE, () => BL.SR.ConterParties, builder.Field(t => t.Counterparty));
         AddColumn(INTERMEDIARYCODE, () => BL.SR.Intermediary, builder.Field(t => t.IntermediaryCode));
         AddColumn(PORTFOLIOCODE, () => BL.SR.Portfolio, builder.Field(t => t.PortfolioCode));
         AddColumn(FOLDERCODE, () => BL.SR.Folder, builder.Field(t => t.FolderCode));
         AddColumn(TRXNUMBER, () => BL.SR.TrxNumber, builder.Field(t => t.TrxNumber));
         AddColumn(CODE, () => BL.SR.TrxCode, builder.Field(t => t.TrxCode));
         AddColumn(DESCRIPTION, () => BL.SR.Description, builder.Field(t => t.Description));
         AddColumn(RATETYPE, () => BL.SR.RateType, builder.Field(t => t.RateType));
         AddColumn(MARGIN, () => BL.SR.Margin, builder.Field(t => t.Margin));
         AddColumn(RATEVALUE, () => BL.SR.RateValue, builder.Field(t => t.RateValue));
         AddColumn(PERIODICITY, () => BL.SR.Periodicity, builder.Field(t => t.Periodicity));
         AddColumn(STARTDATE, () => BL.SR.StartDate, builder.Field(t => t.StartDate));
         AddColumn(FINALDATE, () => BL.SR.EndDate, builder.Field(t => t.EndDate));
         AddColumn(TRXCURRENCY, () => BL.SR.Currency, builder.Field(t => t.TrxCurrency));
         AddColumn(TRNAMOUNT, () => BL.SR.TrnAmount, builder.Field(t => t.TrxAmount));
         AddColumn(OPAMOUNT, () => BL.SR.Outstanding, builder.Field(t => t.OPAmount));

         // Uses the invariant culture so the keys PERIOD1 to PERIOD12 do not depend on the server
         // locale.
         Periods = new List<string>(12);
         for (int i = 1; i <= 12; i++)
         {
            Periods.Add(string.Format(Cult.Inv(), "PERIOD{0}", i.ToStringInvariant()));
         }
         // c starts at 0 and the prefix ++c increments before indexing, so the twelve calls use
         // indexes 0 to 11 and pair PERIOD1 with Period1 up to PERIOD12 with Period12. Adding or
         // reordering a line shifts every later pairing. These columns get a null header.
         var c = 0;
         AddColumn(Periods[c], () => null, builder.Field(t => t.Period1));
         AddColumn(Periods[++c], () => null, builder.Field(t => t.Period2));
         AddColumn(Periods[++c], () => null, builder.Field(t => t.Period3));
         AddColumn(Periods[++c], () => null, builder.Field(t => t.Period4));
         AddColumn(Periods[++c], () => null, builder.Field(t => t.Period5));
         AddColumn(Periods[++c], () => null, builder.Field(t => t.Period6));
         AddColumn(Periods[++c], () => null, builder.Field(t => t.Period7));
         AddColumn(Periods[++c], () => null, builder.Field(t => t.Period8));
         AddColumn(Periods[++c], () => null, builder.Field(t => t.Period9));
         AddColumn(Periods[++c], () => null, builder.Field(t => t.Period10));
         AddColumn(Periods[++c], () => null, builder.Field(t => t.Period11));
         AddColumn(Periods[++c], () => null, builder.Field(t => t.Period12));
         // Registered after the twelve period columns, so it follows them in registration order.
         AddColumn(AFTERPERIODS, () => BL.SR.AfterPeriods, builder.Field(t => t.AfterPeriods));

         // The CHART_PERIOD prefix keeps these keys distinct from the PERIOD keys.
         ChartPeriods = new List<string>(12);
         for (int i = 1; i <= 12; i++)
         {
            ChartPeriods.Add(string.Format(Cult.Inv(), "CHART_PERIOD{0}", i.ToStringInvariant()));
         }
         // c is reset so the chart keys are again indexed 0 to 11.
         c = 0;
         // SerieColumn receives the period expression as its first and third arguments and the row
         // Name selector as its second.
         AddColumn(ChartPeriods[c], () => null, builder.SerieColumn(t => t.Period1, x=>x.Name, t => t.Period1));
         AddColumn(ChartPeriods[++c], () => null, builder.SerieColumn(t => t.Period2, x => x.Name, t => t.Period2));
         AddColumn(ChartPeriods[++c], () => null, builder.SerieColumn(t => t.Period3, x => x.Name, t => t.Period3));
         AddColumn(ChartPeriods[++c], () => null, builder.SerieColumn(t => t.Period4, x => x.Name, t => t.Period4));
         AddColumn(ChartPeriods[++c], () => null, builder.SerieColumn(t => t.Period5, x => x.Name, t => t.Period5));
         AddColumn(ChartPeriods[++c], () => null, builder.SerieColumn(t => t.Period6, x => x.Name, t => t.Period6));
         AddColumn(ChartPeriods[++c], () => null, builder.SerieColumn(t => t.Period7, x => x.Name, t => t.Period7));
         AddColumn(ChartPeriods[++c], () => null, builder.SerieColumn(t => t.Period8, x => x.Name, t => t.Period8));
         AddColumn(ChartPeriods[++c], () => null, builder.SerieColumn(t => t.Period9, x => x.Name, t => t.Period9));
         AddColumn(ChartPeriods[++c], () => null, builder.SerieColumn(t => t.Period10, x => x.Name, t => t.Period10));
         AddColumn(ChartPeriods[++c], () => null, builder.SerieColumn(t => t.Period11, x => x.Name, t => t.Period11));
         AddColumn(ChartPeriods[++c], () => null, builder.SerieColumn(t => t.Period12, x => x.Name, t => t.Period12));
         // This header is read from SR rather than BL.SR.
         AddColumn(AFTERPERIODSSERIE, () => SR.AfterPeriods, builder.SerieColumn(t => t.AfterPeriods, x => x.Name, t => t.AfterPeriods));

         // Copies the union of both lists, which is 24 keys because the prefixes never collide.
         // The collection initializer then appends the two after-period keys, so 26 registered
         // columns are passed for hiding.
         builder.HideCollumns(new List<string>(Periods.Union(ChartPeriods)) { AFTERPERIODS, AFTERPERIODSSERIE });
      }
   }
}
