using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.OData.SignalR;

namespace ALRIMEX.OData.Main
{
    public partial class Startup
    {
        /// <summary>
        /// The notification helper subscribes to published notifications when it is created, through the Redis connection
        /// the session factory opens: the factory is built first.
        /// </summary>
        private static void SubscribeOnNotifications()
        {
            IocContainer.Get<INhibConfigurationFactory>().GetSessionFactory(IocContainer.Get<IConectionContext>());
            IocContainer.Get<IOdataSignalRNotificationHelper>();
        }
    }
}
