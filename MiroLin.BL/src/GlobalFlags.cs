/*
 * Process-wide boolean switches, settable from any code and false until assigned.
 */
#pragma warning disable 1591

namespace MiroLin.BL
{
    public static class GlobalFlags
    {
        public static bool SByDisabled { get; set; }
        public static bool ForceSysCache2DCache { get; set; }
    }
}
