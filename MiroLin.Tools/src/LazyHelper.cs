/*
 * Disposes a lazy value only if it was created and is non-null, then sets the caller's reference
 * to null.
 */
using System;

namespace MiroLin.Tools
{
    public static class LazyHelper
    {
        public static void DisposeIfInited<T>(ref Lazy<T> lazy) where T : IDisposable
        {
            if (lazy == null)
                return;

            if (lazy.IsValueCreated && !(lazy.Value is null))
                lazy.Value.Dispose();

            lazy = null;
        }
    }
}
