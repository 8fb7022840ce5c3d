/*
 * Maps each output format of a report to the MIME content type and file extension it is sent or
 * saved with.
 */
using System;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>The content type and file extension a report in an output format is sent with.</summary>
    public class OutputFormatDescriptor
    {
        public OutputFormatDescriptor(string contentType, string extension)
        {
            ContentType = contentType;
            Extension = extension;
        }

        public string ContentType { get; }
        public string Extension { get; }
    }

    public static class OutputFormatTypesHelper
    {
        public static OutputFormatDescriptor GetDescriptor(OutputFormat format)
        {
            switch (format)
            {
                case OutputFormat.Pdf: return new OutputFormatDescriptor("application/pdf", ".pdf");
                case OutputFormat.Word: return new OutputFormatDescriptor("application/msword", ".doc");
                case OutputFormat.RichText: return new OutputFormatDescriptor("application/rtf", ".rtf");
                case OutputFormat.Excel: return new OutputFormatDescriptor("application/vnd.ms-excel", ".xls");
                // Any other OutputFormat value throws ArgumentOutOfRangeException, so a format
                // added to the enum needs its own case here.
                default: throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }
        }
    }
}
