// Stand-in for CrystalQuartz's scheduler provider contracts: a provider gives the panel the scheduler it shows.
namespace CrystalQuartz.Core.Contracts
{
    /// <summary>The panel's scheduler engine, handed to the provider; the stand-in has none of its own (it passes null).</summary>
    public interface ISchedulerEngine
    {
    }
}

namespace CrystalQuartz.Core.SchedulerProviders
{
    /// <summary>Gives the panel its scheduler (a Quartz IScheduler).</summary>
    public interface ISchedulerProvider
    {
        object CreateScheduler(CrystalQuartz.Core.Contracts.ISchedulerEngine engine);
    }
}
