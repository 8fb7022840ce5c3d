/*
 * Returns a report, or an empty report that carries a message, as a stream, defaulting to PDF.
 */
using System.IO;

namespace MiroLin.Tech.BL.Reporting
{
    public interface IReportModelHelper
    {
        Stream GetReportStream(string templateCode, OutputFormat format = OutputFormat.Pdf);

        Stream GetEmptyReportStream(string message, OutputFormat format = OutputFormat.Pdf);
    }
}
