using BRADEREX.Cash.Web.Models.CashGrid;

namespace BRADEREX.Cash.Web.Models.Balances
{
    /// <summary>
    /// Spreadsheet of the balance analysis grid: the cash grid laid out by the balance quick filter.
    /// </summary>
    public class CashBalanceGridModel : CashGridModel
    {
    }
}
