/*
 * Flat copy of one credit-line tree node, filled by ConvertToDto, with currency objects reduced to
 * names and the parent link reduced to an id.
 */
namespace RALRENEX.BL.Data.Portlets.CreditLineReport
{
  public class DiCreditLineDto
  {
    public long? Id { get; set; }
    /// <summary>
    /// Taken from the source node's Parent, so a root node has null here.
    /// </summary>
    public long? ParentId { get; set; }
    public string Code { get; set; }
    public string Group { get; set; }
    public string Description { get; set; }
    public string SubCategory { get; set; }
    public string TransactionCode { get; set; }
    public string Company { get; set; }
    public string Counterparty { get; set; }
    public string ValidityPeriodFrom { get; set; }
    public string ValidityPeriodTo { get; set; }
    public string Currency { get; set; }
    public decimal? Authorization { get; set; }

    /// <summary>
    /// ConvertToDto never leaves this null and falls back to 2 when neither currency gives a
    /// precision.
    /// </summary>
    public byte? DecimalNumbers { get; set; }
    public string ReportCcy { get; set; }

    public decimal? Use { get; set; }
    public decimal? Available { get; set; }
  }
}
