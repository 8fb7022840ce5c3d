/*
 * Lays out the edit form for a Converter entity. Six properties go, in a fixed order, into one
 * property group on a single page inside one page group. Ref also gets a drop-down tree filled by
 * DropDownTreeHelper.GetConverterSourcesTree.
 */
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
	public class ConverterViewModelConfigurator : ViewModelConfigurator<Converter, long>
	{
		protected override void InitializeCustomDisplay()
		{
			// The base setup runs first, and the converter-specific layout is then added on top of
			// it.
			base.InitializeCustomDisplay();

			// The same page group and page objects are passed to every Define call, so all six
			// properties share one page.
			PageGroup pageGeneral = new PageGroup(0, true);
			Page pageBasic = new Page(() => ALRIMEX.Web.Main.SR.GeneralInformation, 0, true);

			// Ref uses order 0, and each later Define pre-increments this counter. UsedIn gets 1,
			// Delimiter 2 and so on up to RightValue at 5, so inserting a Define shifts the order
			// of every property after it.
			int propertyIndex = 0;
			PropertyGroup groupBasic = new PropertyGroup(() => ALRIMEX.Web.Main.SR.GeneralInformation, true, null);

			Define(e => e.Entity.Ref)
				.SetPropertyOrder(propertyIndex)
				.SetGroup(groupBasic)
				.SetPageToGroup(pageGeneral, pageBasic)
				.SetDropDownTree(DropDownTreeHelper.GetConverterSourcesTree);

			Define(e => e.Entity.UsedIn)
				.SetPropertyOrder(++propertyIndex)
				.SetGroup(groupBasic)
				.SetPageToGroup(pageGeneral, pageBasic);

			Define(e => e.Entity.Delimiter)
				.SetPropertyOrder(++propertyIndex)
				.SetGroup(groupBasic)
				.SetPageToGroup(pageGeneral, pageBasic);

			Define(e => e.Entity.LeftValue1)
				.SetPropertyOrder(++propertyIndex)
				.SetGroup(groupBasic)
				.SetPageToGroup(pageGeneral, pageBasic);

			Define(e => e.Entity.LeftValue2)
				.SetPropertyOrder(++propertyIndex)
				.SetGroup(groupBasic)
				.SetPageToGroup(pageGeneral, pageBasic);

			Define(e => e.Entity.RightValue)
				.SetPropertyOrder(++propertyIndex)
				.SetGroup(groupBasic)
				.SetPageToGroup(pageGeneral, pageBasic);
		}
	}
}
