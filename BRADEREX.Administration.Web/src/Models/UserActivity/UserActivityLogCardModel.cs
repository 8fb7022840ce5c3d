/*
 * Binds a card model to UserActivityLogViewModelConfigurator through the generic base.
 */
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.Administration.Web.Models.UserActivity
{
	public class UserActivityLogCardModel : ConfiguredCardModel<UserActivityLogViewModelConfigurator>
	{
	}
}
