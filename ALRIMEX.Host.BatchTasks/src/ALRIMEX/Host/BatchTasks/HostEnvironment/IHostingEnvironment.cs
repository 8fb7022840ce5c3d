/*
 * Contract a host uses to start, log leveled messages, and stop.
 */
using System.Diagnostics;
namespace ALRIMEX.Host.BatchTasks.HostEnvironment
{
    public interface IHostingEnvironment
    {
        void Start();

        void Message(string message, TraceLevel level);

        void Stop();
    }
}
