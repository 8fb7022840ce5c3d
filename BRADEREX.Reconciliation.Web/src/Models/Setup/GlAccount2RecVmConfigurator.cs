/*
 * Configures the GlAccount2Rec extender form. The Notes field gets a Kendo editor, and the Account
 * lookup is filtered and pre-filled from the chosen account's owner and currency. The dependency
 * list and the initialize list pair the same GlAccount target paths with the same Account2Rec
 * source paths, so they must be kept in step when a path changes.
 */
namespace BRADEREX.Reconciliation.Web.Models.Setup
{
	using BRADEREX.GeneralSetup.BL;
	using BRADEREX.Reconciliation.BL.Setup;
	using MiroLin.BL;
	using MiroLin.Web.ViewModelConfiguration;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// GlAccount2Rec view-model configurator.
	/// </summary>
	public class GlAccount2RecVmConfigurator : ExtenderVMConfigurator<GlAccount2Rec, long>
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			// Notes takes order 0, and the pre-increment below gives Account order 1.
			var order = 0;
			Define(e => e.Notes)
				.SetPropertyOrder(order).SetKendoEditor();

			// Each tuple holds a GlAccount target path, an Account2Rec id path and an Account2Rec
			// text path. For currency, the id path also serves as the text.
			var dependencies = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
			{
				Tuple.Create<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(
					PropertyPathInfo.Create<GlAccount, int>(e => e.AccOwner.Id),
					PropertyPathInfo.Create<Account2Rec, int>(e => e.Master.AccOwner.Id),
					PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.AccOwner.Description)),
				Tuple.Create<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(
					PropertyPathInfo.Create<GlAccount, string>(e => e.Currency.Id),
					PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Currency.Id),
					PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Currency.Id))
			};

			var accountSelCfgParams = new List<InitializePropertyInfo>()
			{
				new InitializePropertyInfo
				{
					TargetProperty = PropertyPathInfo.Create<GlAccount, int>(e => e.AccOwner.Id),
					SourceIdProperty = PropertyPathInfo.Create<Account2Rec, int>(e => e.Master.AccOwner.Id),
					SourceTextProperty = PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.AccOwner.Description)
				},
				new InitializePropertyInfo
				{
					TargetProperty = PropertyPathInfo.Create<GlAccount, string>(e => e.Currency.Id),
					SourceIdProperty = PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Currency.Id),
					SourceTextProperty = PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Currency.Id)
				}
			};

			// The lookup shows Master.Code and Master.Description through the "{0} - {1}" pattern,
			// so code A1 with description Cash would read as A1 - Cash.
			Define(e => e.Account)
				.SetPropertyOrder(++order)
				.SetPropertyFilteredBy(dependencies, accountSelCfgParams)
				.SetLookupDisplayProperty(
					"{0} - {1}",
					PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Code),
					PropertyPathInfo.Create<Account2Rec, string>(e => e.Master.Description))
				.SetDisplayName(GeneralSetup.BL.SR.Account);
		}
	}
}
