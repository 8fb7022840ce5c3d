/*
 * Delivery decorator that mails an alert to the given users once the inner delivery has succeeded.
 * It builds an HTML body with the entity caption, the alert text and links back to the alert
 * definition pages. It stores the body as a mail notification, all in one transaction, and can
 * attach a PDF ticket generated for the entities. The notification is stored before the body is
 * built, so its id can go into the grid link. The transaction is rolled back if mailing fails or
 * throws; otherwise the notification is saved for the users and committed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using MiroLin.BL;
using MiroLin.BL.ImportExport;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EMail;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Alerts.Delivery
{
	internal class AlertDefinitionMailDelivery : BaseAlertDefinitionDeliveryDecorator
	{
		private readonly string _baseUrl;

		public AlertDefinitionMailDelivery(IAlertDefinitionDeliveryBase delivery, Uri appUrl) : base(delivery)
		{
			// appUrl is joined as a plain string, so it must end with a slash for the path to
			// attach correctly.
			_baseUrl = appUrl + "administration/alertDefinition";
		}

		public override bool DeliverWithMultipleIds(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver, IReadOnlyCollection<string> entitiesIds, IReadOnlyCollection<string> entitiesCodes, out string resultMessage)
		{
			// The && short-circuits: if the inner delivery fails, no mail is sent and the inner
			// message is returned.
			return base.DeliverWithMultipleIds(alertData, usersToDeliver, entitiesIds, entitiesCodes, out resultMessage) && SendMail(alertData, usersToDeliver, entitiesIds, entitiesCodes, out resultMessage);
		}

		public override bool DeliverWithSingleId(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver, string entityId, string entityCode, out string resultMessage)
		{
			// A single entity is wrapped in one-item arrays, so both paths share SendMail.
			return base.DeliverWithSingleId(alertData, usersToDeliver, entityId, entityCode, out resultMessage) && SendMail(alertData, usersToDeliver, new []{ entityId}, new []{ entityCode}, out resultMessage);
		}

		private bool SendMail(AlertDeliveryData alertData, IReadOnlyCollection<User> usersToDeliver, IReadOnlyCollection<string> entitiesIds, IReadOnlyCollection<string> entitiesCodes, out string message)
		{
			if (alertData == null) throw new ArgumentNullException(nameof(alertData));
			if (entitiesIds == null) throw new ArgumentNullException(nameof(entitiesIds));
			if (usersToDeliver == null) throw new ArgumentNullException(nameof(usersToDeliver));
			AlertContent content = alertData.Content;
			string alertEntityCaption = LocalizationHelper.GetEntityCaption(ClassesByIdRegistry.GetTypeById(alertData.ClassId));
			bool success = false;

			ISessionHelper sHelper = IocContainer.Get<ISessionHelper>();
			try
			{
				sHelper.BeginTransaction();
				INotificationRepository nr = IocContainer.Get<INotificationRepository>();
				Notification n = new Notification() { Origin = NotificationOrigin.Mail, Type = NotificationType.Success, Title = content.Title };
				// Stored here, inside the transaction, before n.Id is read for the grid link
				// below.
				nr.Update(n);

				var builder = PooledStringBuilder.Get(512);
				builder.Append("<p>").Append(SR.Entity).Append(": ").Append(alertEntityCaption).AppendLine("</p>");
				builder.AppendLine(content.Text);
				if (content.LinkPerEntity)
				{
					builder.Append("<p>").Append(SR.Links).AppendLine(": </p>");
					builder.AppendLine("<ul>");
					string processAlertUrl = _baseUrl + "/ProcessAlertLinkDetail?classId=" + alertData.ClassId + "&entityId=";
					// Each id is URL-escaped and each whole href HTML-encoded. The link text is
					// the matching code, or the id when no codes are given, so codes must be at
					// least as many as ids.
					foreach (var (id, i) in entitiesIds.Select((id, i) => (id, i)))
					{
						string entityCode = entitiesCodes.IsNullOrEmpty() ? id : entitiesCodes.ElementAt(i);
						builder.Append("<li><a href='").Append(WebUtility.HtmlEncode(processAlertUrl + Uri.EscapeDataString(id ?? string.Empty))).Append("'>").Append(WebUtility.HtmlEncode(entityCode))
							.AppendLine("</a></li>");
					}
					builder.AppendLine("</ul>");
				}
				else
				{
					// Example: ids "1" and "2" join to "1&entsIds=2", so the URL ends up carrying
					// entsIds=1&entsIds=2.
					string entIdsStr = string.Join("&entsIds=", entitiesIds.Select(id => Uri.EscapeDataString(id ?? string.Empty)));
					string processAlertUrl = _baseUrl + "/ProcessAlertLinkGrid?notificationId=" + n.Id.ToStringInvariant()
						+ "&classId=" + alertData.ClassId + "&entsIds=" + entIdsStr + "&alertCode=" + Uri.EscapeDataString(alertData.Code ?? string.Empty);
					string lnkCaption = entitiesIds.Count > 1 ? SR.EntsSelectedByCondition(entitiesIds.Count) : SR.EntSelectedByCondition;
					builder.Append("<p><a href=\"").Append(WebUtility.HtmlEncode(processAlertUrl)).Append("\">")
						.Append(lnkCaption).Append("</a></p>");
				}

				n.Data = builder.GetStringAndRelease();

				if (content.Tckt != null)
				{
					using (FileImportContextHelper.AddExportContext())
					{
						var ticketGen = new TicketGenerator(content.Tckt.Id);
						using (var mStream = new MemoryStream(ticketGen.GeneratePdfForEntities(entitiesIds, alertEntityCaption, null, out string fileName)))
						{
							success = Mailer.SendEmailToManyUsersByCodes(usersToDeliver, content.Title, n.Data, out message, fileName, mStream);
						}
					}
				}
				else
				{
					success = Mailer.SendEmailToManyUsersByCodes(usersToDeliver, content.Title, n.Data, out message);
				}

				// Rolling back also drops the notification stored above.
				if (!success)
				{
					sHelper.RollbackTransaction();
				}
				else
				{
					nr.SaveMailNotification(n, usersToDeliver);
					sHelper.CommitTransaction();
					sHelper.Clear2LCache(nameof(Notification));
				}
			}
			catch (Exception)
			{
				sHelper.RollbackTransaction();
				throw;
			}

			// On failure, message keeps the mailer's text; on success it is replaced by a fixed
			// confirmation.
			if (!success)
			{
				return success;
			}

			message = "Successfully alerted by mail";
			return success;
		}
	}
}
