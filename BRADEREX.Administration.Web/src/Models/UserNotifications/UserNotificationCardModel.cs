using MiroLin.Web.Models.CardModel;

namespace BRADEREX.Administration.Web.Models.UserNotifications
{
	/// <summary>
	/// Описывает модель карточки уведомления пользователя
	/// </summary>
	public class UserNotificationCardModel : ConfiguredCardModel<UserNotificationVMConfigurator>
	{
	}
}
