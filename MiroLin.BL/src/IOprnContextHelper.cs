/*
 * Handle for one added operation context, carrying its code, a suppressed flag and data; the
 * generic form retypes the code.
 */
using System;

namespace MiroLin.BL
{
    public interface IOprnContextHelper : IDisposable
    {
        object ContextCode { get; set; }
        bool Suppressed { get; set; }
        object Data { get; set; }
    }

    public interface IOprnContextHelper<T> : IOprnContextHelper
    {
        new T ContextCode { get; set; }
    }
}
