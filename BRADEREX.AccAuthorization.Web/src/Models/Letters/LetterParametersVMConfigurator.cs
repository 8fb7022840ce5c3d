/*
 * Configures how the letter parameters view model is displayed.
 */
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
	public class LetterParametersVMConfigurator : BaseViewModelConfigurator<LetterParametersViewModel>
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();
			// Trace: FilterName gets order 0, and LetterCategories gets propertyOrder++, which
			// passes the old value 0 and then sets the counter to 1. Both fields therefore share
			// order 0.
			int propertyOrder = 0;
			// FilterName is rendered as a hidden input, so it travels with the form without being
			// shown.
			base.Define<int>((LetterParametersViewModel m) => m.FilterName).SetPropertyOrder(propertyOrder).SetHiddenInput();
			base.Define<LetterCategory>((LetterParametersViewModel m) => m.LetterCategories).SetPropertyOrder(propertyOrder++).SetDisplayName(SR.LetterCategory);
		}
	}
}
