/*
 * Holds three string keys for stored auto-sync flags: one each for regular grids, MR_ES and
 * balances.
 */
using System;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    public static class AutoApplyStorageKeys
    {
        public const String REGULAR_GRIDS = "AUTO_SYNC_ENABLED";
        public const string MR_ES = "AUTO_SYNC_MR_ES_ENABLED";
        public const string BALANCES = "AUTO_SYNC_BALANCES_ENABLED";
    }
}
