/*
 * Tracks active operation contexts by code. Adding one returns a disposable helper, and adding
 * several at once returns an IDisposableCollection of them. Queries test whether a code or a
 * context type is active, read the data attached to it, or return the top context.
 */
using MiroLin.BL.ActionContext;
using MiroLin.BL.Extensions;
using System;
using System.Collections.Generic;

namespace MiroLin.BL
{
    public interface IOprnContext
    {
        IDisposableCollection<IOprnContextHelper> AddContexts(IEnumerable<object> ctxCodes, IDictionary<object, object> data = null);
        IOprnContextHelper AddContext(object ctxCode, bool suppressLast = false, object data = null);
        IOprnContextHelper<T> AddContext<T>(T ctxCode, bool suppressLast = false, object data = null);//sugar
        void RemoveContext(IOprnContextHelper ctx);
        object TopContext { get; }
        bool IsContextActive(object ctxCode);
        bool IsContextActive<T>(T ctxCode);
        (bool IsContextActive, object ContextData) IsContextActiveData<T>(T ctxCode);
        bool IsContextActiveByType(Type typeOfContext);
        IReadOnlyCollection<object> ActiveContexts { get; }
    }
}
