/*
 * One raw aggregated row read from SQL: period index, code, direction, amount, account, status and
 * category code. The row is generic over the status enum that the loader uses.
 */
using BRADEREX.GeneralSetup.BL;
using System;

namespace BRADEREX.Cash.BL.Data.CPW
{
    public class CashGridRawData<TStatusEnum> where TStatusEnum : struct, Enum
    {
        public int Period { get; set; }
        public string Code { get; set; }
        public TrxDirection Direction { get; set; }
        public decimal Amount { get; set; }
        public string Account { get; set; }
        public TStatusEnum Status { get; set; }
        public string CatCode { get; set; }
    }
}
