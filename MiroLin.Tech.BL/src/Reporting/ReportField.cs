namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>A field of a report's template, hidden from the output when Suppressed.</summary>
    public class ReportField : IReportField
    {
        public string Subsuffix { get; set; }
        public string Id { get; set; }
        public bool Suppressed { get; set; }
    }
}
