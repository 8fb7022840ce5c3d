/*
 * Maps an alert definition to delivery data and hands it to the delivery chain. It calls the chain
 * either once for all entities or once per entity, stopping at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Alerts.Delivery
{
	internal class AlertDeliveryHelper
	{
		private IAlertDefinitionDeliveryBase Delivery { get; }

		public AlertDeliveryHelper(IAlertDefinitionDeliveryBase delivery)
		{
			Delivery = delivery;
		}

		public bool TryDeliver(AlertDefinition alertDefinition, IReadOnlyCollection<User> usersToDeliver, IReadOnlyList<string> entitiesIds, IReadOnlyList<string> entitiesCodes, out string message)
		{
			if (alertDefinition == null) throw new ArgumentNullException(nameof(alertDefinition));
			if (entitiesIds == null) throw new ArgumentNullException(nameof(entitiesIds));

			AlertDeliveryData alertData = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<AlertDefinition, AlertDeliveryData>(alertDefinition);
			message = string.Empty;

			// One call carries every id; otherwise each id goes into its own call below.
			if (alertDefinition.IsOneAlertForAllEntries)
			{
				return Delivery.DeliverWithMultipleIds(alertData, usersToDeliver, entitiesIds, entitiesCodes, out message);
			}

			foreach ((string id, int i) in entitiesIds.Select((id, i) => (id, i)))
			{
				// If entitiesCodes is given, it needs at least as many items as entitiesIds, or
				// ElementAt throws. message holds the result of the last call made.
				if (!Delivery.DeliverWithSingleId(alertData, usersToDeliver, id, entitiesCodes?.ElementAt(i), out message))
				{
					return false;
				}
			}
			return true;
		}
	}
}
