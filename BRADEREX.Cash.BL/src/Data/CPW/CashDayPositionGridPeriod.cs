/*
 * Describes a day-position grid column: a date period with the cash accounts it covers, and a
 * display name that is stored rather than computed from the dates.
 */
using BRADEREX.Cash.BL.Setup;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Data.CPW
{
    public class CashDayPositionGridPeriod: CashGridPeriod
    {
        public IReadOnlyList<Account2Cash> Accounts { get; set; }
        public string NameStore { get; set; }
    
        public override string GetName()
        {
            return NameStore;
        }
    }
}
