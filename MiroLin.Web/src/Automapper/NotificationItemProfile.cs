/*
 * Configures AutoMapper to turn a stored Notification into the NotificationItem shown to the user.
 * Id, type, creation time and a default title map directly, while the other members are ignored
 * and filled in AfterMap, where notif.Origin decides how notif.Data is parsed. Job and domain
 * notifications load the HeavyJob named in Data and link to it, its operations and its log;
 * comment and alert notifications are rebuilt from JSON in Data. The read-state map reuses all of
 * this and adds the read and closed flags.
 */
using AutoMapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.SignalR;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace MiroLin.Web.Automapper
{
	public class NotificationItemProfile: Profile
	{
		public NotificationItemProfile()
		{
			// CreateDate becomes Unix ticks, and Title defaults to the localized
			// user-notifications caption, which a domain notification's TitleFormatKey may replace
			// later.
			this.CreateMap<Notification, NotificationItem>()
				.ForMember(dest => dest.Id, opt => opt.MapFrom(src => src.Id.ToStringInvariant()))
				.ForMember(dest => dest.Type, opt => opt.MapFrom(src => (int)src.Type))
				.ForMember(dest => dest.CreateDate, opt => opt.MapFrom((src, _) => src.CreateDateTime.FromDateTimeToUnixTicks()))
				.ForMember(dest => dest.Title, opt => opt.MapFrom(src => Tech.BL.SR.UserNotifications))
				.ForMember(dest => dest.TitleHref, opt => opt.Ignore())
				.ForMember(dest => dest.TitleDesc, opt => opt.Ignore())
				.ForMember(dest => dest.Details, opt => opt.Ignore())
				.ForMember(dest => dest.DetailsHref, opt => opt.Ignore())
				.ForMember(dest => dest.DetailsTitle, opt => opt.Ignore())
				.ForMember(dest => dest.IsRead, opt => opt.Ignore())
				.ForMember(dest => dest.IsClosed, opt => opt.Ignore())
				.ForMember(dest => dest.UseCustomDataTemplate, opt => opt.Ignore())
				.ForMember(dest => dest.MenuIdForUpdate, opt => opt.Ignore())
				.ForMember(dest => dest.Messages, opt => opt.Ignore()).AfterMap((notif, item) =>
				{
					switch(notif.Origin)
					{
						case NotificationOrigin.BatchTask:
						case NotificationOrigin.Domain:
							{
								int semicolonIndex = notif.Data.IndexOf(';'); // for custom notifications data may be "<job-id>;{<json-object>}"
								// A domain notification without a semicolon has no job id, so its
								// whole Data becomes the single message; a batch-task
								// notification's Data is taken in full as the job id.
								if(semicolonIndex < 0 && notif.Origin == NotificationOrigin.Domain)
								{
									item.Messages.Add(notif.Data);
									break;
								}

								string jobIdStr = notif.Origin == NotificationOrigin.BatchTask
									? notif.Data
									: notif.Data.Substring(0, semicolonIndex);

								// If no job has that id, the item keeps only the directly mapped
								// members, so a domain notification then gets no message at all.
								HeavyJob job = IocContainer.Get<IRepository<HeavyJob, long>>().Get(long.Parse(jobIdStr));
								if(job == null) break;

								if(notif.Origin == NotificationOrigin.Domain)
								{
									item.UseCustomDataTemplate = true;

									// Everything after the first semicolon is the JSON payload,
									// e.g. Data "42;{...}" gives job id "42" and details "{...}".
									string details = notif.Data.Substring(semicolonIndex + 1);
									var data = JSON.DeserializeObject<NotificationCustomDTO>(details);

									// Only a payload naming an entity class has its rows rewritten
									// and re-serialized; otherwise the raw JSON text is passed on
									// unchanged.
									if(data.EntityId != Guid.Empty)
									{
										Type entityType = ClassesByIdRegistry.GetTypeById(data.EntityId);
										string link = IocContainer.Get<IEntityLinksHelper>().GetListTaskLink(entityType.FullName, null);
										foreach(NotifictionCustomRowDTO rowData in data.Rows)
										{
											// Row links are relative and get the entity's list
											// link as prefix; when both LocaleKey and a
											// localizable type are set, the type caption is
											// assigned last and wins.
											if(!string.IsNullOrEmpty(rowData.Link)) rowData.Link = link + rowData.Link;
											if(!string.IsNullOrEmpty(rowData.LocaleKey)) rowData.Value = Tech.BL.SR.Keys_SR.GetString(rowData.LocaleKey);
											if(!string.IsNullOrEmpty(rowData.TypeAssemblyQualifiedNameToLocalize))
											{
												var type = Type.GetType(rowData.TypeAssemblyQualifiedNameToLocalize);
												if(type != null)
												{
													rowData.Value = LocalizationHelper.GetEntityCaption(type);
												}
											}
										}

										item.Messages.Add(data.ToJson());
										if(!string.IsNullOrEmpty(data.TitleFormatKey))
										{
											item.Title = String.Format(Cult.Inv(), Tech.BL.SR.Keys_SR.GetString(data.TitleFormatKey), data.TitleFormatArguments as object[]);
										}
									}
									else
									{
										item.Messages.Add(details);
									}
								}
								else
								{
									// Job notifications get a fixed description, a done or error
									// message naming the localized handler, then a line with the
									// job's result.
									item.TitleDesc = SR.NotifJobShowLog;
									item.Messages.Add(string.Format(Cult.Inv(), notif.Type == NotificationType.Error
										? SR.NotifJobErrorMsgTemplate
										: SR.NotifJobDoneMsgTemplate, JobHandlerHelper.GetLocalizedName(job.HandlerName)));
									item.Messages.Add(Tech.BL.SR.Result + ": " + job.Result);
								}

								Type jobEntityType = job.GetJobEntityType();
								if(jobEntityType != null)
								{
									// The menu id is the entity's list link turned into an
									// identifier, e.g. "/Area/Ctrl/" gives "_area_ctrl"; a null
									// link leaves it null.
									item.MenuIdForUpdate = ControllerTools.GetListTaskLink(jobEntityType.FullName, string.Empty)
										?.TrimEnd('/').Replace('/', '_').ToLowerInvariant();
								}

								// One pooled builder serves both the details link and the title
								// link, so it is cleared between them and returned to the pool at
								// the end.
								var sb = PooledStringBuilder.Get();
								// A self-linking job points to its HeavyJob details page;
								// otherwise a job with an entity type points to the operation list
								// filtered to this job, and its caption is set even when no list
								// link exists.
								if(job.BuildLinkToSelf())
								{
									item.DetailsHref = "/" + ControllerTools.GetEntityAreaName(typeof(HeavyJob)) + "/" + ControllerTools.GetEntityControllerName(typeof(HeavyJob)) + "/Details/" + job.Id.ToStringInvariant();
									item.Details = SR.NotifJobShowEntity;
								}
								else if(jobEntityType != null)
								{
									sb.Append(ControllerTools.GetListTaskLink(typeof(OperationRegistry).FullName, null)?.TrimEnd('/'));
									if(sb.Length > 0)
									{
										// The filter path is the URL-encoded string form of the
										// Job.Id property path, paired with this job's id as the
										// filter value.
										sb.Append("?filterPropertyPath=").Append(HttpUtility.UrlEncode((string)new PropertyPathInfo((OperationRegistry e) => e.Job.Id)));
										sb.Append("&filterValue=").Append(job.Id.ToStringInvariant());
										item.DetailsHref = sb.ToString();
									}
									item.Details = SR.NotifOperationEntity;
								}

								sb.Clear();
								// The title links to the job log list filtered the same way, and
								// only when that list has a link.
								sb.Append(ControllerTools.GetListTaskLink(typeof(HeavyJobLog).FullName, null)?.TrimEnd('/'));
								if(sb.Length > 0)
								{
									sb.Append("?filterPropertyPath=").Append(HttpUtility.UrlEncode((string)new PropertyPathInfo((HeavyJobLog e) => e.Job.Id)));
									sb.Append("&filterValue=").Append(job.Id.ToStringInvariant());
									item.TitleHref = sb.ToString();
								}
								PooledStringBuilder.Free(sb);
							}
							break;
						case NotificationOrigin.Comment:
							// Comment notifications store a JSON DTO whose message is shown and
							// whose link leads to the commented entity.
							var cNotif = JSON.DeserializeObject<Tech.BL.Comments.CommentNotificationDTO>(notif.Data);
							item.Messages.Add(cNotif.Message);
							item.Details = SR.NotifShowCommentedEntity;
							item.DetailsHref = cNotif.Link;
							break;
						case NotificationOrigin.Alert: // an alert's notification (AlertDefinitionNotificationDelivery)
							item.UseCustomDataTemplate = true;

							// The alert is sent as one compact JSON message telling the client to
							// render it with the named HTML template.
							var jTemplate = JObject.FromObject(new { isTemplate = true });
							jTemplate.Add("htmlTemplateId", "#alertDefinitionNotificationTemplate");

							var alertNotificationDataToken = (JObject)JSON.DeserializeObject(notif.Data);

							// A missing or non-boolean isOldSyntax reads as null; e.g. false, or
							// an unmarked token without links, takes the current branch, while
							// true or an unmarked token with links takes the old-format branch.
							bool? isOldSyntax = (alertNotificationDataToken["isOldSyntax"] as JValue)?.Value as bool?;
							// This version's AlertNotificationData saves no OldSyntax: without the old format's links it is the current format.
							if(isOldSyntax is false || isOldSyntax == null && alertNotificationDataToken["links"] == null) // explicitly saved 'false' in OldSyntax
							{
								var alertNotificationData = alertNotificationDataToken.ToObject<Tech.BL.Alerts.AlertNotificationData>();

								// Text is HTML-decoded unless null or empty, in which case it is
								// passed on as it is.
								jTemplate["text"] = !alertNotificationData.Text.IsNullOrEmpty() ? HttpUtility.HtmlDecode(alertNotificationData.Text) : alertNotificationData.Text;

								// Per-entity mode builds one camel-cased key/value link per entity
								// id, e.g. ...?classId=C&entityId=7, captioned by the code at the
								// same index, or by the id when the codes list or that code is
								// null.
								if(alertNotificationData.LinkPerEntity)
								{
									jTemplate.Add("linkPerEntity", true);

									var entsLinks = new List<KeyValuePair<string, string>>();
									string entityLink = ControllerTools.GetLink(typeof(Tech.BL.Alerts.AlertDefinition).FullName, null, actionName: "ProcessAlertLinkDetail").TrimEndChar('/');
									entityLink += $"?classId={alertNotificationData.ClassId}&entityId=";
									foreach((string i, int ii) in alertNotificationData.EntitiesIds.Select((value, i) => (value, i)))
									{
										string caption = alertNotificationData.EntitiesCodes?.ElementAt(ii) ?? i;
										entsLinks.Add(new KeyValuePair<string, string>(caption, entityLink + i));
									}

									jTemplate.Add("entsLinks", JArray.FromObject(entsLinks, JsonSerializer.CreateDefault(new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() })));
								}
								else
								{
									// Otherwise one grid link carries all ids as repeated
									// parameters, e.g. ids 1 and 2 give entsIds=1&entsIds=2, with
									// a plural caption when more than one entity matched.
									string entitiesLink = ControllerTools.GetLink(typeof(Tech.BL.Alerts.AlertDefinition).FullName, null, actionName: "ProcessAlertLinkGrid").TrimEndChar('/');
									string entitiesIdsString = string.Join("&entsIds=", alertNotificationData.EntitiesIds);
									entitiesLink += $"?notificationId={notif.Id.ToStringInvariant()}&classId={alertNotificationData.ClassId}&entsIds={entitiesIdsString}&alertCode={alertNotificationData.AlertCode}";

									string caption = alertNotificationData.EntitiesIds.Count > 1 ? Tech.BL.SR.EntsSelectedByCondition(alertNotificationData.EntitiesIds.Count) : Tech.BL.SR.EntSelectedByCondition;
									jTemplate.Add("entsLink", JToken.FromObject(new { text = caption, href = entitiesLink })); // as the template reads it
								}

								if(alertNotificationData.TicketId is long ticketId)
								{
									// We show 'ticketUrl' even if the ticket must be rendered straight away, because it is disabled on page
									// and the only way to fix it is opening ticket manually
									string ticketLink = ControllerTools.GetLink(ClassesByIdRegistry.GetTypeById(alertNotificationData.ClassId).FullName, null, "GenerateTicket").TrimEnd('/');
									// The ticket URL repeats ids the same way, as ids=1&ids=2;
									// only RenderTicketDirect set to true also embeds the
									// generated HTML.
									string ticketUrl = ticketLink + "?templateId=" + ticketId.ToStringInvariant() + "&ids=" + string.Join("&ids=", alertNotificationData.EntitiesIds);
									jTemplate.Add("ticketUrl", JToken.FromObject(ticketUrl));

									if(alertNotificationData.RenderTicketDirect is true)
									{
										string ticketHtml = new Tech.BL.Tickets.TicketGenerator(ticketId).GenerateTicketHtml(alertNotificationData.EntitiesIds);
										jTemplate.Add("ticketHtml", JToken.FromObject(ticketHtml));
									}
								}
							}
							else // notofications created before support of multiple entities
							{
								// Old-format data already holds final text, ticket URL and links,
								// which are copied; ticket HTML only when useTicketHtml is true,
								// and links always render per entity.
								jTemplate.Add("text", alertNotificationDataToken["text"]);
								jTemplate.Add("ticketUrl", alertNotificationDataToken["ticketUrl"]);
								if((bool)((JValue)alertNotificationDataToken["useTicketHtml"]).Value)
								{
									jTemplate.Add("ticketHtml", alertNotificationDataToken["ticketHtml"]);
								}

								jTemplate.Add("linkPerEntity", true);
								var entsLinks = new List<dynamic>();
								foreach(var linkItem in (JArray)alertNotificationDataToken["links"])
								{
									string text = (string)((JValue)linkItem["text"]).Value;
									string value = (string)((JValue)linkItem["value"]).Value;
									entsLinks.Add(new { text, value });
								}
								jTemplate.Add("entsLinks", JArray.FromObject(entsLinks));
							}

							item.Messages.Add(jTemplate.ToString(Formatting.None));
							break;
					}
				});

			// IncludeBase brings in the base member maps and its AfterMap, and this map adds the
			// read and closed flags the base ignores.
			this.CreateMap<NotificationWithReadState, NotificationItem>()
				.IncludeBase<Notification, NotificationItem>()
				.ForMember(dest => dest.IsRead, opt => opt.MapFrom(src => src.Read))
				.ForMember(dest => dest.IsClosed, opt => opt.MapFrom(src => src.Closed))
				;
		}
	}
}
