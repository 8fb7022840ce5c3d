namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    /// <summary>
    /// A transaction's schedule paired with the rate its amounts are converted at.
    /// </summary>
    public class RatedSchedule<TSchedule, TRate>
    {
        public RatedSchedule(TSchedule schedule, TRate rate)
        {
            Schedule = schedule;
            Rate = rate;
        }

        public TSchedule Schedule { get; }

        public TRate Rate { get; }
    }
}
