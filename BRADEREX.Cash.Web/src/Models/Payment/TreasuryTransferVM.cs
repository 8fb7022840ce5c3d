/*
 * Flat row of display strings for one transfer inside a banking batch.
 */
namespace BRADEREX.Cash.Web.Models.Payment
{
    public class TreasuryTransferVM
    {
        public string TrnNumber { get; set; }

        public string FileId { get; set; }

        public string LifecycleStatus { get; set; }

        public string BankingStatus { get; set; }

        public string Warnings { get; set; }
    }
}
