/*
 * Connects the card model for any projection-setting type that has a parameterless constructor to
 * the matching EntityProjectionSettingVmConfigurator, so that configurator, not this class,
 * decides the card's fields and groups.
 */
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;

using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL;
using Castle.Windsor;
using MiroLin.Tech.BL.Security;
using MiroLin.BL;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
	/// <summary>
	/// Card model for projection settings. It returns empty card and layout names.
	/// </summary>
	public class EntityProjectionSettingCardModel<TEntityProjectionSetting> 
		: ConfiguredCardModel<EntityProjectionSettingVmConfigurator<TEntityProjectionSetting>>
		where TEntityProjectionSetting : EntityProjectionSettingParameters, new()
	{
		public override string GetCardName()
		{
			return "";
		}

		public override string GetLayoutName()
		{
			// As in GetCardName, this returns an empty string and never null, so a caller can call
			// string methods on the result without first checking for null.
			return "";
		}
	}
}
