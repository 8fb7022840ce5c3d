using System;

namespace MiroLin.Web
{
    internal static class FluentExtensions
    {
        /// <summary>Runs <paramref name="action"/> on the object and returns it, for chained initialisation.</summary>
        internal static T IfAndOnly<T>(this T obj, Action<T> action)
        {
            action(obj);
            return obj;
        }
    }
}
