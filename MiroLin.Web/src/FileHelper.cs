using System.IO;
using System.Web;
using System.Web.Mvc;
using MiroLin.Tech.BL.Reporting;

namespace MiroLin.Web
{
    public static class FileHelper
    {
        /// <summary>
        /// The stream from its start as the file "title + extension" of the format; inline asks the browser to show it
        /// rather than save it.
        /// </summary>
        public static FileStreamResult GetFileWithHeadersResponse(Stream stream, OutputFormatDescriptor format, string title, bool inline = false)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            var fileName = title + format.Extension;
            var result = new FileStreamResult(stream, format.ContentType);
            if (inline && HttpContext.Current != null)
                HttpContext.Current.Response.AddHeader("Content-Disposition", "inline; filename=\"" + fileName + "\"");
            else
                result.FileDownloadName = fileName;
            return result;
        }
    }
}
