using MiroLin.BL;
using MiroLin.OData.SignalR;

namespace ALRIMEX.OData.Main
{
    public partial class Startup
    {
        /// <summary>The notification helper subscribes to published notifications when it is created.</summary>
        private static void SubscribeOnNotifications() => IocContainer.Get<IOdataSignalRNotificationHelper>();
    }
}
