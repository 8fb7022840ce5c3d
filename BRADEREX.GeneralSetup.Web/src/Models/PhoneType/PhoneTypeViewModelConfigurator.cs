/*
 * Configures the phone type card and caption: Code and Description share one property group with
 * order indices 0 and 1.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.PhoneType
{
	public class PhoneTypeViewModelConfigurator : ViewModelConfigurator<BL.PhoneType, short>
	{
		/// <summary>
		/// The caption identifier is taken from the entity's Code through the base helper.
		/// </summary>
		public override string GetCaptionId(object entity)
		{
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();


			// Code takes 0 directly and Description takes 1 from the prefix increment.
			int orderCard = 0;

			var groupCard =
				new PropertyGroup();

			GroupPropertyDescriptor
					.SetGroup(
						PropertyOrderPropertyDescriptor.SetPropertyOrder(
								Define(e => e.Entity.Code),
								orderCard), groupCard);

			GroupPropertyDescriptor
					.SetGroup(
						PropertyOrderPropertyDescriptor.SetPropertyOrder(
								Define(e => e.Entity.Description),
								++orderCard), groupCard);
		}
	}
}
