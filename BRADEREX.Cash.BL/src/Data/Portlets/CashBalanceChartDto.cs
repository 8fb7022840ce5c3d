/*
 * Carries one chart point: a code, a currency, a date kept as a string, and three decimal balance
 * figures.
 */
namespace BRADEREX.Cash.BL.Data.Portlets
{
    public class CashBalanceChartDto
    {
        public string Code { get; set; }
        public decimal Balance { get; set; }
        public decimal BalanceRecDec { get; set; }
        public decimal BalanceExpDec { get; set; }
        public string Date { get; set; }
        public string Ccy { get; set; }
    }
}
