using MiroLin.Tech.BL.SignalR;

namespace MiroLin.OData.SignalR
{
    /// <summary>
    /// Subscriber that passes published notifications to the users connected to the OData notification hub.
    /// </summary>
    public interface IOdataSignalRNotificationHelper : ISignalRMessageSubscriberBase
    {
    }
}
