/*
 * Minimal alert data passed along the delivery chain to each decorator.
 */
namespace MiroLin.Tech.BL.Alerts.Delivery
{
	internal class AlertDeliveryData
	{
		public int Id { get; set; }
		public string Code { get; set; }
		public string ClassId { get; set; }
		public AlertContent Content { get; set; }
	}
}
