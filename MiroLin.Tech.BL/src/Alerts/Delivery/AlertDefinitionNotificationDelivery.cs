/*
 * Layers in-app notification delivery over a wrapped alert delivery. Each Deliver method runs the
 * inner delivery first and, only if it returns true, builds a notification whose Data holds the
 * alert's text, class, entity ids, codes and ticket settings as JSON, then saves and publishes it
 * to the given users. The single-id path wraps its id and code in one-element arrays so both paths
 * share SendNotification. Null alertData or entitiesIds throw, while other failures become a false
 * result.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Alerts.Delivery
{
	internal class AlertDefinitionNotificationDelivery : BaseAlertDefinitionDeliveryDecorator
	{
		public AlertDefinitionNotificationDelivery(IAlertDefinitionDeliveryBase delivery) : base(delivery)
		{
		}

		/// <summary>
		/// The inner delivery runs first, and the notification is sent only if it succeeded.
		/// </summary>
		public override bool DeliverWithMultipleIds(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver, IReadOnlyCollection<string> entitiesIds, IReadOnlyCollection<string> entitiesCodes, out string resultMessage)
		{
			// When the inner delivery fails, the && skips SendNotification, so resultMessage keeps
			// the inner delivery's text. Otherwise it is overwritten by this delivery's outcome.
			return base.DeliverWithMultipleIds(alertData, usersToDeliver, entitiesIds, entitiesCodes, out resultMessage) && SendNotification(alertData, usersToDeliver, entitiesIds, entitiesCodes, out resultMessage);
		}
		public override bool DeliverWithSingleId(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver, string entityId, string entityCode, out string resultMessage)
		{
			return base.DeliverWithSingleId(alertData, usersToDeliver, entityId, entityCode, out resultMessage) && SendNotification(alertData, usersToDeliver, new []{ entityId}, new []{ entityCode}, out resultMessage);
		}

		private static bool SendNotification(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver, IReadOnlyCollection<string> entitiesIds, IReadOnlyCollection<string> entitiesCodes, out string resultMessage)
		{
			if (alertData == null) throw new ArgumentNullException(nameof(alertData));
			if (entitiesIds == null) throw new ArgumentNullException(nameof(entitiesIds));
			// Any exception from here on, including one from a null Content, is caught below and
			// reported as false instead of propagating.
			try
			{
				AlertContent content = alertData.Content;
				// The payload is stored as JSON in Data. RenderTicketDirect stays null when no
				// ticket is set.
				Notification n = new Notification() { Origin = NotificationOrigin.Alert, Type = NotificationType.Success, Title = content.Title };
				n.Data = JSON.ToJson(new AlertNotificationData
					{
						AlertId = alertData.Id,
						AlertCode = alertData.Code,
						Text = content.Text,
						ClassId = alertData.ClassId,
						EntitiesIds = entitiesIds,
						TicketId = content.Tckt?.Id,
						RenderTicketDirect = content.Tckt != null ? content.RenderTicketInNotification : null,
						LinkPerEntity = content.LinkPerEntity,
						EntitiesCodes = entitiesCodes
					}
					, true, true, 10, false, false, true, false, true);

				// The notification is saved and published to every user in one call.
				IocContainer.Get<INotificationRepository>().SaveAndPublishNotificationForUsers(n, usersToDeliver, "complete_job_notification");

				resultMessage = "Successfully alerted by notification";
				return true;
			}
			catch (Exception ex)
			{
				// The caller gets the exception text as the message, and the notification is not
				// reported as sent.
				resultMessage = ex.Message;
				return false;
			}
		}
	}
}
