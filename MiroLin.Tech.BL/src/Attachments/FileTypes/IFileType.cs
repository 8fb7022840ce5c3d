/*
 * A file format with name, extension and usages, matched by DoesMatchWith against a stream or byte
 * buffer; resetPosition defaults to true.
 */
using System.Collections.Generic;
using System.IO;

namespace MiroLin.Tech.BL.Attachments.FileTypes
{
    public interface IFileType
    {
        string Name { get; }
        string Extension { get; }
        IList<string> FileUsages { get; }
        bool DoesMatchWith(Stream stream, bool resetPosition = true);
        bool DoesMatchWith(byte[] buffer);
    }
}
