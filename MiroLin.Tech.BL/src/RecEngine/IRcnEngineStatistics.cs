/*
 * Per-run reconciliation statistics linked to an OperationRegistry run, with 64-bit counters kept
 * separately for the first and second entity sides, plus the elapsed time.
 */
using System;

namespace MiroLin.Tech.BL.RecEngine
{
    public interface IRcnEngineStatistics
    {
        OperationRegistry Run { get; set; }
        Int64 RecResults { get; set; }
        Int64 RecEnt1 { get; set; }
        Int64 RecEnt2 { get; set; }
        Int64 PreResults { get; set; }
        Int64 PreEnt1New { get; set; }
        Int64 PreEnt2New { get; set; }
        Int64 ImpEnt1 { get; set; }
        Int64 RejectEnt1 { get; set; }
        Int64 ImpEnt2 { get; set; }
        Int64 UpdEnt2 { get; set; }
        Int64 RejectEnt2 { get; set; }
        Int64 IgnoredEnt1 { get; set; }
        TimeSpan TimeSpent { get; set; }
    }
}
