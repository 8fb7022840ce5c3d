/*
 * No-op delivery that ends a decorator chain: both delivery methods do nothing and report success
 * with an empty message.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Alerts.Delivery
{
	internal class AlertDefinitionEmptyDelivery : IAlertDefinitionDeliveryBase
	{
		public bool DeliverWithMultipleIds(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver, IReadOnlyCollection<string> entitiesIds, IReadOnlyCollection<string> entitiesCodes, out string resultMessage)
		{
			return DefaultResult(out resultMessage);
		}
		public bool DeliverWithSingleId(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver, string entityId, string entityCode, out string resultMessage)
		{
			return DefaultResult(out resultMessage);
		}

		/// <summary>
		/// Returning true lets a decorator's &amp;&amp; go on to run its own delivery step.
		/// </summary>
		private static bool DefaultResult(out string resultMessage)
		{
			resultMessage = string.Empty;
			return true;
		}
	}
}
