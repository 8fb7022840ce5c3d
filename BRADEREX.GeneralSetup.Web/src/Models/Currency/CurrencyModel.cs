/*
 * Sets up the currency detail card and the currency deactivation view model. The configurator
 * places Id, Description, DecimalsNumber, Symbol and NumCode in one property group on a single
 * General Information page, gives each an ordering index and extra HTML class attributes, and
 * hides Name. The deactivation view model and its configurator take their behavior from the
 * generic bases for Currency with a string key.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System.ComponentModel.DataAnnotations;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.GeneralSetup.BL;
using Array = System.Array;

namespace BRADEREX.GeneralSetup.Web.Models.Currency
{
	public class CurrencyDeactivationViewModel : DeactivationMainViewModel<BL.Currency, string, BL.CurrencyDeactivationModel>
	{
		public override void MapToModel()
		{
		}
	}

	public class CurrencyDeactivationViewModelConfigurator : DeactivationMainViewModelConfigurator<CurrencyDeactivationViewModel, BL.Currency, string>
	{
	}


	public class CurrencyViewModelConfigurator : ViewModelConfigurator<BL.Currency, string>
	{
		/// <summary>
		/// Calls the base setup first. For most fields the definition is wrapped from the inside
		/// out: order index, then group, then HTML attributes, then page placement.
		/// </summary>
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();


			// Shared running index: the post-increments give Id 0, Description 1, DecimalsNumber 2
			// and Symbol 3, which leaves 4 for NumCode, which reads it without incrementing.
			int orderCard = 0;
			// One page group and one page are shared by every field so they all land on the same
			// tab; the page title comes from a resource lambda.
			var commonTab = new PageGroup(0, true);
			var commonTabPage = new Page(()=> ALRIMEX.Web.Main.SR.GeneralInformation);
			PropertyGroup groupCard =
				new PropertyGroup();

			PageGroupPropertyDescriptor
					.SetPageToGroup(
						HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(
								GroupPropertyDescriptor
									.SetGroup(
										PropertyOrderPropertyDescriptor.SetPropertyOrder(
												Define(e => e.Entity.Id),
												orderCard++), groupCard), new {@class = "border-color-red form-control input-block text-box", })
						, commonTab, commonTabPage);

			PageGroupPropertyDescriptor
					.SetPageToGroup(
						HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(
								GroupPropertyDescriptor
									.SetGroup(
										PropertyOrderPropertyDescriptor.SetPropertyOrder(
												Define(e => e.Entity.Description),
												orderCard++), groupCard), new {@class = "border-color-red form-control input-block text-box", }), commonTab, commonTabPage);			

			// DecimalsNumber gets only the border class, without the form-control input classes
			// the text fields get.
			PageGroupPropertyDescriptor.SetPageToGroup(HtmlAttributesPropertyDescriptor.SetAdditionalHtmlAttributes(GroupPropertyDescriptor.SetGroup(
				PropertyOrderPropertyDescriptor.SetPropertyOrder(
						Define(e => e.Entity.DecimalsNumber),
						orderCard++), groupCard), new {@class = "border-color-red",}), commonTab, commonTabPage);
			

			PageGroupPropertyDescriptor
					.SetPageToGroup(
						HtmlAttributesPropertyDescriptor
																.SetAdditionalHtmlAttributes(
																	GroupPropertyDescriptor
																											.SetGroup(
																												PropertyOrderPropertyDescriptor.SetPropertyOrder(
																													Define(
																														e =>
																														e.Entity.Symbol),
																													orderCard++), groupCard), new {@class = "border-color-red form-control input-block text-box",}),commonTab, commonTabPage);

			// Here the group is applied before the order index, the reverse of the other fields,
			// and the order value is 4.
			PageGroupPropertyDescriptor
													.SetPageToGroup(
														HtmlAttributesPropertyDescriptor
																								.SetAdditionalHtmlAttributes(
																											PropertyOrderPropertyDescriptor
																												.SetPropertyOrder(
																													GroupPropertyDescriptor
																														.SetGroup(
																															Define(e => e.Entity.NumCode),
																															groupCard), orderCard), new { @class = "border-color-red form-control input-block text-box",}),commonTab, commonTabPage);

			// Name is excluded from the card.
			SkipPropertyDescriptor.SetToSkip(Define(e => e.Entity.Name), true);
		}
	}
}
