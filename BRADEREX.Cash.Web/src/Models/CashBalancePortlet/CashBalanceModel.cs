using AutoMapper;
using BRADEREX.Cash.BL.Data.Portlets;

namespace BRADEREX.Cash.Web.Models.CashBalancePortlet
{
    /// <summary>
    /// One point of the cash balance chart: the balances of a currency at a date.
    /// </summary>
    public class CashBalanceModel
    {
        public string Code { get; set; }
        public decimal Balance { get; set; }
        public decimal BalanceRecDec { get; set; }
        public decimal BalanceExpDec { get; set; }
        public string Date { get; set; }
        public string Ccy { get; set; }
    }

    public class CashBalanceModelProfile : Profile
    {
        public CashBalanceModelProfile()
        {
            CreateMap<CashBalanceChartDto, CashBalanceModel>();
        }
    }
}
