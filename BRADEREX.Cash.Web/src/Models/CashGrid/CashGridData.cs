/*
 * Carries a grid identifier together with its list of cash grid data items.
 */
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models.CashGrid
{
    public class CashGridData
    {
        public string id { get; set; }
        public List<BL.Data.CPW.CashGridDataItem> items { get; set; }
    }
}
