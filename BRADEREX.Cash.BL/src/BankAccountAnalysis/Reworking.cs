/*
 * Holds the three reworking-related amounts of an analysis. A null amount means the figure was not
 * calculated, for example when reworking or anticipation is switched off or the balance type is
 * not Bank.
 */
namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class Reworking
    {
        public decimal? ReworkingAmount { get; }

        public decimal? ReworkingAnticipationAmount { get; }

        public decimal? AnticipationAmount { get; }

        public Reworking()
        {
        }

        public Reworking(decimal? reworking, decimal? reworkingAnticipation, decimal? anticipation)
        {
            ReworkingAmount = reworking;
            ReworkingAnticipationAmount = reworkingAnticipation;
            AnticipationAmount = anticipation;
        }

    }
}
