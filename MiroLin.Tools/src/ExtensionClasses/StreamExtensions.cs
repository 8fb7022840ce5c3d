using System.IO;

namespace MiroLin.Tools.ExtensionClasses
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Fills the buffer from the stream: a single Read may return fewer bytes than asked for,
        /// so reading repeats until the buffer is full or the stream ends.
        /// </summary>
        public static void ReadFully(this Stream stream, byte[] buffer)
        {
            int offset = 0, read;
            while (offset < buffer.Length && (read = stream.Read(buffer, offset, buffer.Length - offset)) > 0)
                offset += read;
        }
    }
}
