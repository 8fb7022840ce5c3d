using BRADEREX.Cash.Web.Models.Balances;
using BRADEREX.Cash.Web.Models.CashGrid;

namespace BRADEREX.Cash.Web.Models.ActualForecastBalances
{
    /// <summary>
    /// Quick filter of the actual-versus-forecast balance grid: the balance grid's fields.
    /// </summary>
    public class AFBalanceQFModel : CashBalanceQFModel
    {
    }

    /// <summary>
    /// Spreadsheet of the actual-versus-forecast balance grid.
    /// </summary>
    public class AFBalanceGridModel : CashGridModel
    {
    }
}
