/*
 * Configures how a Notification entity becomes a NotificationVM. Owner and NotificationContent are
 * left out of member mapping. After the other members are copied, NotificationContent is filled
 * with a JSON form of the same entity, built as a NotificationItem.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.SignalR;
using MiroLin.Web.ViewModels;
using Newtonsoft.Json;
using MiroLin.BL.Serialization;

namespace BRADEREX.Administration.Web.Models.Notifications
{
	/// <summary>
	/// Описывает связь <see cref="Notification"/> и <see cref="NotificationVM"/>
	/// </summary>
	public class NotificationProfile : BaseViewModelProfile<Notification, NotificationVM>
	{
		#region Constructor

		/// <summary>
		/// Создает новый экземляр <see cref="NotificationProfile"/>
		/// </summary>
		public NotificationProfile()
		{
			MapEntitytoVM.ForMember(
				vm => vm.Owner,
				opt =>
				{
					opt.Ignore();
				});
			MapEntitytoVM.ForMember(
				vm => vm.NotificationContent,
				opt =>
				{
					opt.Ignore();
				});
			MapEntitytoVM
				.AfterMap((entity, vm) =>
				{
					// The mapper helper is resolved from the container inside the callback, so the
					// lookup happens on every mapping, not once when the profile is built.
					var notifItem = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<NotificationItem>(entity);
					// The item is forced to read before serialization, so the JSON in
					// NotificationContent always carries IsRead = true, whatever the entity holds.
					notifItem.IsRead = true;
					vm.NotificationContent = JSON.SerializeObject(notifItem);
				});
		}

		#endregion
	}
}
