/*
 * Configures the detail card for an economic type on a predefined-container base: the caption
 * comes from Code, and Code, Description and Notes are ordered 0, 1 and 2 in one untitled group.
 */
using BRADEREX.GeneralSetup.BL.EconomicType;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.EconomicType
{
	public class EconomicTypeViewModelConfigurator: PredefinedContainerViewModelConfigurator<BL.EconomicType.EconomicType, long>
	{
		public override string GetCaptionId(object entity)
		{
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();
			int groupOrder = 0;

			var cardGroup = new PropertyGroup(null, false);

			Define(e => e.Entity.Code).SetPropertyOrder(groupOrder)
				.SetGroup((cardGroup));
			Define(e => e.Entity.Description).SetPropertyOrder(++groupOrder)
				.SetGroup((cardGroup));
			// Notes is edited with the Kendo rich-text editor instead of a plain text box.
			Define(e => e.Entity.Notes).SetKendoEditor().SetPropertyOrder(++groupOrder)
				.SetGroup((cardGroup));
			// IsPredefined gets no order or group; it is only defined as a hidden input on the
			// card.
			Define(e => e.Entity.IsPredefined).SetHiddenInput(false, true);
		}
	}
}
