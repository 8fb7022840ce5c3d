/*
 * Sets up how bank account cards are captioned, which actions they show, and how their properties
 * are laid out for display and editing. The card's action panel is placed at the top, and every
 * property is given the extra HTML attribute "border-color-red". InitializeCustomDisplay spreads
 * the properties over a general page, an identifiers page and an additional info page, grouped
 * into general, branch and lock state groups. A single running counter supplies each property's
 * display order, so the sequence of Define calls matters. Some properties are defined more than
 * once, and the later Define calls set further options such as lookup display formats.
 */
namespace BRADEREX.GeneralSetup.Web.Models.Account
{
	using BRADEREX.GeneralSetup.BL;
	using MiroLin.BL;
	using MiroLin.Tech.BL.Settings;
	using MiroLin.Web.Controllers;
	using MiroLin.Web.Controllers.AttachmentController;
	using MiroLin.Web.ViewModelConfiguration;
	using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
	using System;
	using System.ComponentModel;
	using Kendo.Mvc.UI;
	using Kendo.Mvc.UI.Fluent;
	using System.Linq.Expressions;
	using MiroLin.Web.Models;

	public class BankAccountViewModelConfigurator : ViewModelConfigurator<BankAccount, long>
	{
		public override string GetCaptionId(object entity)
		{
			// The caption is taken from the account's Code.
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
		{
			// The null check runs before the base call, so a null model never reaches it.
			if (model is null)
			{
				throw new ArgumentNullException(nameof(model));
			}

			base.InitializeActions(model, customAvailability);
			// Placement is set after the base has initialised the actions.
			model.SetPanelPlacement(ActionPanelPlacement.Top);
		}

		public override PropertyMetadataDescriptor UseRuleForAllProperties(PropertyDescriptor propDescriptor, string ownerPropertyName, Type ownerPropertyType)
		{
			return base.UseRuleForAllProperties(propDescriptor, ownerPropertyName, ownerPropertyType).SetAdditionalHtmlAttributes("border-color-red");
		}

		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			// The order counter is shared by every ordered property below: AccOwner gets 1, Code
			// 2, Description 3, Notes 4, Currency 5, Branch 6 and Contact 7.
			var mainPG = new PageGroup(default, true);
			var order = 0;
			var generalInfoPage = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo);

			var generalPropertyGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.General, new TableLayoutBuilder(propertiesLayoutBuilder: new PropertiesLayoutBuilder()), string.Empty);

			Define(e => e.Entity.AccOwner)
				.SetPropertyOrder(++order)
				.SetPageToGroup(mainPG, generalInfoPage)
				.SetGroup(generalPropertyGroup);

			// This second definition of AccOwner shows the Company lookup by Description and Code.
			Define(e => e.Entity.AccOwner)
				.SetGroup(generalPropertyGroup)
				.SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Company>(e => e.Description, e => e.Code);

			// The owner type and owner base are left out of the card.
			Define(e => e.Entity.AccOwnerType)
				.SetToSkip();

			Define(e => e.Entity.AccOwnerBase)
				.SetToSkip();

			Define(e => e.Entity.Contact.Contact.Person.First)
				.SetPageToGroup(mainPG, generalInfoPage)
				.SetGroup(generalPropertyGroup);

			Define(e => e.Entity.Code)
				.SetPropertyOrder(++order)
				.SetPageToGroup(mainPG, generalInfoPage)
				.SetGroup(generalPropertyGroup);

			Define(e => e.Entity.Description)
				.SetPropertyOrder(++order)
				.SetPageToGroup(mainPG, generalInfoPage)
				.SetGroup(generalPropertyGroup);

			// Notes is edited with a Kendo editor instead of a plain input.
			Define(e => e.Entity.Notes)
				.SetPropertyOrder(++order)
				.SetKendoEditor()
				.SetPageToGroup(mainPG, generalInfoPage)
				.SetGroup(generalPropertyGroup);

			Define(e => e.Entity.Currency)
				.SetPropertyOrder(++order)
				.SetPageToGroup(mainPG, generalInfoPage)
				.SetGroup(generalPropertyGroup);

			var branchGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.BranchInfo, new TableLayoutBuilder(propertiesLayoutBuilder: new PropertiesLayoutBuilder()), string.Empty);

			Define(e => e.Entity.Branch)
				.SetPropertyOrder(++order)
				.SetPageToGroup(mainPG, generalInfoPage)
				.SetGroup(branchGroup);

			Define(e => e.Entity.Contact)
				.SetPropertyOrder(++order)
				.SetPageToGroup(mainPG, generalInfoPage)
				.SetGroup(branchGroup);

			// This uses a post-increment: with order at 7, CreationDateTime passes 7,
			// ModificationDateTime passes 8 and the attachments pass 9, leaving the counter at 10.
			Define(e => e.Entity.CreationDateTime)
				.SetPropertyOrder(order++)
				.SetHiddenInput(!IsForInsert)
				.SetDisabled(true, false)
				.SetPageToGroup(mainPG, AdditionalInfoPage);

			Define(e => e.Entity.ModificationDateTime)
				.SetPropertyOrder(order++)
				.SetHiddenInput(!IsForInsert)
				.SetDisabled(true, false)
				.SetPageToGroup(mainPG, AdditionalInfoPage);

			this.ConfigureAttachment(e => e.Entity.Files, order++)
				.SetPageToGroup(mainPG, generalInfoPage);

			var identifiersPage = new Page(() => BRADEREX.GeneralSetup.Web.SR.Identifiers, 1, false);

			// Identifiers itself is skipped, and the identifiers page shows Format and
			// IdentifiersGroups instead.
			Define(e => e.Entity.Identifiers).SetToSkip();

			Define(e => e.Entity.Format)
				.SetPropertyOrder(++order)
				.SetPageToGroup(mainPG, identifiersPage);

			// The helper receives the next order value (12, since Format took 11) and returns the
			// counter that the following properties continue from.
			order = this.ConfigureAccountIdentifiers(e => e.Entity.IdentifiersGroups, ++order);
			Define(e => e.Entity.IdentifiersGroups)
				.SetPageToGroup(mainPG, identifiersPage);

			var additionalInfoPage = new Page(() => BRADEREX.GeneralSetup.Web.SR.AdditionalInfo, 2, false);

			// Add special group for LockState
			var lockStateGroup = new PropertyGroup(null, layoutBuilder: new ResponsiveGridLayoutBuilder(true));

			// The DebugElementsSetting from the container decides whether LockState is shown with
			// an untranslated label or kept only as a hidden input.
			if (IocContainer.Get<DebugElementsSetting>().Value)
			{
				Define(e => e.Entity.LockState)
					.SetPropertyOrder(++order)
					.SetPageToGroup(mainPG, additionalInfoPage)
					.SetGroup(lockStateGroup)
					.SetDisplayName("Global lock state (!Debug only!)"); // Intentionally not translated, because this feature isn't used in general.
			}
			else
			{
				Define(e => e.Entity.LockState)
					.SetHiddenInput();
			}

			// The choice of contacts is filtered so that a contact's Branch.Id must match the
			// account's Branch.Id. Each contact is displayed as job title, first, middle and last
			// name, joined by spaces.
			Define(e => e.Entity.Contact)
				.SetPropertyFilteredBy(PropertyPathInfo.Create((BankAccount e) => e.Branch.Id), PropertyPathInfo.Create((BankBranchContact e) => e.Branch.Id), PropertyPathInfo.Create((BankBranchContact e) => e.Branch.Description))
				.SetLookupDisplayProperty<BankBranchContact>("{0} {1} {2} {3}",
					x => x.Contact.JobTitle,
					x => x.Contact.Person.First,
					x => x.Contact.Person.Middle,
					x => x.Contact.Person.Last);

			// The currency lookup shows the currency's Id.
			Define(e => e.Entity.Currency)
				.SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Currency>(x => x.Id);

			// The branch lookup shows its Description and Code.
			Define(e => e.Entity.Branch)
				.SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.BankBranch>(x => x.Description, x => x.Code);
		}
	}
}
