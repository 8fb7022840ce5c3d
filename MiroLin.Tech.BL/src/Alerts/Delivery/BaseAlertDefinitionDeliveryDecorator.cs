/*
 * Base for delivery decorators: each wraps an inner delivery and by default forwards both calls to
 * it, so subclasses can call base to run the inner step before adding their own.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Alerts.Delivery
{
	internal abstract class BaseAlertDefinitionDeliveryDecorator : IAlertDefinitionDeliveryBase
	{
		private readonly IAlertDefinitionDeliveryBase _innerDelivery;

		protected BaseAlertDefinitionDeliveryDecorator(IAlertDefinitionDeliveryBase delivery)
		{
			// A null inner delivery is replaced by the no-op delivery, so the innermost
			// decorator's base call still succeeds.
			_innerDelivery = delivery ?? new AlertDefinitionEmptyDelivery();
		}

		public virtual bool DeliverWithMultipleIds(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver,
			IReadOnlyCollection<string> entitiesIds, IReadOnlyCollection<string> entitiesCodes, out string resultMessage)
		{
			return _innerDelivery.DeliverWithMultipleIds(alertData, usersToDeliver, entitiesIds, entitiesCodes, out resultMessage);
		}

		public virtual bool DeliverWithSingleId(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver, string entityId, string entityCode, out string resultMessage)
		{
			return _innerDelivery.DeliverWithSingleId(alertData, usersToDeliver, entityId, entityCode, out resultMessage);
		}
	}
}
