using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MiroLin.Tools
{
    /// <summary>
    /// Creates a TextReader that exposes strings from a list as lines.
    /// </summary>
    public class StringListReader : TextReader
    {
        private readonly IReadOnlyList<string> _strings = null;
        /// <summary>
        /// int.MinValue marks the reader as exhausted or empty; ReadLine then returns null.
        /// </summary>
        private int _position = int.MinValue;

        /// <summary>
        /// Creates a TextReader from a list of strings that will be exposed as lines.
        /// </summary>
        /// <param name="str">List of strings, which will be exposed as lines.</param>
        public StringListReader(IReadOnlyList<string> str)
        {
            this._strings = str;
            // A null or empty list leaves the reader exhausted from the start.
            if (this._strings?.Count > 0)
            {
                this._position = 0;
            }
        }

        private StringListReader()
        { }

        public override string ReadLine()
        {
            if (this._strings?.Count > 0 && this._position >= 0 && this._position < this._strings.Count)
            {
                return this._strings[this._position++];
            }

            // Once the end is reached the position is reset to int.MinValue, so later calls keep
            // returning null.
            this._position = int.MinValue;
            return null;
        }
    }
}
