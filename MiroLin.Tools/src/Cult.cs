/*
 * Shortcuts that return the invariant culture or the current thread's culture, so culture-aware
 * formatting and parsing calls can name their culture without spelling out CultureInfo.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using SysDateTime = System.DateTime;

namespace MiroLin.Tools {
    public static class Cult {
        /// <summary>CultureInfo.InvariantCulture</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static CultureInfo Inv() => CultureInfo.InvariantCulture;

        /// <summary>CultureInfo.CurrentCulture</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static CultureInfo Cur() => CultureInfo.CurrentCulture;
    }
}
