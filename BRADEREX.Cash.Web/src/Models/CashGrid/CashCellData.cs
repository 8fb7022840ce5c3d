/*
 * Holds one grid cell: a row key, a column, a date column, an optional amount and the cash flows
 * behind it, and GetHash builds its text identity.
 */
using System;
using MiroLin.Tools;

namespace BRADEREX.Cash.Web.Models.CashGrid
{
  public class CashCellData
  {
    public CashCellData()
    { }
    public CashCellData(string key, int col, int dateCol, decimal? amount)
    {
      this.key = key;
      this.col = col;
      this.dateCol = dateCol;
      this.amount = amount;
    }
    /// <summary>
    /// Single flow constructor
    /// </summary>
    public CashCellData(string key, int col, int dateCol, decimal? amount, CashFlowModel flow)
    {
      this.key = key;
      this.col = col;
      this.dateCol = dateCol;
      this.amount = amount;
      // The flows array stays null when the flow is null or has no Id, so such a cell carries no
      // flows.
      if(flow != null && !String.IsNullOrEmpty(flow.Id)) this.flows = new CashFlowModel[] { flow };
    }
    public CashCellData(string key, int col, int dateCol, decimal? amount, CashFlowModel[] flows)
    {
      this.key = key;
      this.col = col;
      this.dateCol = dateCol;
      this.amount = amount;
      this.flows = flows;
    }
    public string key { get; set; }
    public int col { get; set; }
    public int dateCol { get; set; }
    public decimal? amount { get; set; }
    public CashFlowModel[] flows { get; set; }
    public string GetHash()
    {
      // Key "A", col 3 and dateCol 5 give "A#3#5"; amount and flows are ignored.
      return (key + "#" + col.ToStringInvariant() + "#" + dateCol.ToStringInvariant());
    }
  }
}
