using System.Collections.Generic;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>
    /// The layout of a report template as IReportManager.GetReportDOM gives it: its elements in page
    /// order, its parameters and its page size.
    /// </summary>
    public class ReportLayout
    {
        public IList<ReportElement> Fields { get; set; } = new List<ReportElement>();
        public IList<ReportParameter> Parameters { get; set; } = new List<ReportParameter>();
        public int PageWidth { get; set; }
        public int PageHeight { get; set; }
    }

    /// <summary>
    /// An element of a report layout: a field or a parameter, its place, its block (above 0 for
    /// elements drawn together) and the elements of its subreport.
    /// </summary>
    public class ReportElement
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsParam { get; set; }
        public bool Suppressed { get; set; }
        public int Left { get; set; }
        public int Width { get; set; }
        public int BlockId { get; set; }
        public IList<ReportElement> Sub { get; set; }
    }
}
