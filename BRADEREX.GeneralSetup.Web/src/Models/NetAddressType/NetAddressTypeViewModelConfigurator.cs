/*
 * Configures the net address type card and its caption: Code, Description and Mask share one
 * property group with order indices 0, 1 and 2.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.NetAddressType
{
	public class NetAddressTypeViewModelConfigurator : ViewModelConfigurator<BL.NetAddressType, short>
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


			// Prefix increments are used below: Code gets 0, then ++ yields 1 for Description and
			// 2 for Mask, so an inserted field needs the matching pre- or post-increment form to
			// keep the sequence.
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
			GroupPropertyDescriptor
					.SetGroup(
						PropertyOrderPropertyDescriptor.SetPropertyOrder(
								Define(e => e.Entity.Mask),
								++orderCard), groupCard);
		}
	}
}
