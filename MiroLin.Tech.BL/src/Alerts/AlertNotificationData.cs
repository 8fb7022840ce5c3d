/*
 * Plain data holder describing one alert notification: which alert fired, its text, the affected
 * entities of one class, and optional ticket and link options.
 */
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Alerts
{
	public class AlertNotificationData
	{
		public int AlertId { get; set; }
		public string AlertCode { get; set; }
		public string Text { get; set; }
		public string ClassId { get; set; }
		public IReadOnlyCollection<string> EntitiesIds { get; set; }
		public long? TicketId { get; set; }
		public bool? RenderTicketDirect { get; set; }
		public bool LinkPerEntity { get; set; }
		public IReadOnlyCollection<string> EntitiesCodes { get; set; }
	}
}
