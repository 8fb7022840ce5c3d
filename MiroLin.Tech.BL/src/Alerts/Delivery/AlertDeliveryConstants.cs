/*
 * Shared string constants for the grid and detail alert link actions.
 */
namespace MiroLin.Tech.BL.Alerts.Delivery
{
    public static class AlertDeliveryConstants
    {
        public const string LINK_GRID_ACTION = "ProcessAlertLinkGrid";
        public const string LINK_DETAIL_ACTION = "ProcessAlertLinkDetail";
    }
}
