/*
 * Builds the account card: the base display setup runs first, then ComplexViewModel places
 * general, branch and audit-date properties on pages and groups, adds attachments and the
 * identifiers page, and hides or skips the rest. A single local counter i numbers properties in
 * definition order and is shared by DefineInPage, the attachment setup and
 * ConfigureAccountIdentifiers. Every property descriptor also gets the border-color-red CSS class.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Controllers.AttachmentController;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
	public class SimpleAccountViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<BRADEREX.GeneralSetup.BL.Account, Int64>
	{
		public override String GetCaptionId(Object entity)
		{
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		protected override void InitializeActions(UserCardActionsModel model, Int32 customAvailability = 0)
		{
			// Null is rejected before the base call, so the base never receives a null model.
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}

			base.InitializeActions(model, customAvailability);

			// Set after the base call, so Both is the last placement applied to the model.
			model.SetPanelPlacement(ActionPanelPlacement.Both);
		}

		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();
			ComplexViewModel();
		}

		public override PropertyMetadataDescriptor UseRuleForAllProperties(System.ComponentModel.PropertyDescriptor propDescriptor, String ownerPropertyName, Type ownerPropertyType)
		{
			// Adds the CSS class to whatever descriptor the base rule returns, for every property.
			return base.UseRuleForAllProperties(propDescriptor, ownerPropertyName, ownerPropertyType).SetAdditionalHtmlAttributes(new { @class = "border-color-red" });
		}

		private void ComplexViewModel()
		{
			PageGroup defaultPageGroup = new PageGroup();
			// Captured by the DefineInPage local function, so each ++i there advances this same
			// variable.
			Int32 i = 0;

			Page generalInfoPage = new Page(() => SR.GeneralInfo);
			PropertyGroup generalInfoThree = new PropertyGroup(() => SR.General);
			DefineInPage(e => e.Entity.AccOwner, generalInfoPage, generalInfoThree)
				.SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Company>(e => e.Description, e => e.Code);
			DefineInPage(e => e.Entity.Contact.Contact.Person.First, generalInfoPage, generalInfoThree);
			DefineInPage(e => e.Entity.Code, generalInfoPage, generalInfoThree);
			DefineInPage(e => e.Entity.Description, generalInfoPage, generalInfoThree);
			DefineInPage(e => e.Entity.Notes, generalInfoPage, generalInfoThree).SetKendoEditor();
			DefineInPage(e => e.Entity.Currency, generalInfoPage, generalInfoThree).SetLookupDisplayProperty(PropertyPathInfo.New<BRADEREX.GeneralSetup.BL.Currency>(e => e.Id));

			PropertyGroup branchGroup = new PropertyGroup(() => SR.BranchInfo);
			DefineInPage(e => e.Entity.Branch, generalInfoPage, branchGroup)
				.SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.BankBranch>(e => e.Description, e => e.Code);
			// The contact lookup offers only branch contacts whose Branch.Id equals the account's
			// Branch.Id, shown as job title, first, middle and last name joined by spaces.
			DefineInPage(e => e.Entity.Contact, generalInfoPage, branchGroup)
				.SetPropertyFilteredBy(
				PropertyPathInfo.New<BRADEREX.GeneralSetup.BL.Account>(e => e.Branch.Id),
				PropertyPathInfo.New<BL.BankBranchContact>(e => e.Branch.Id),
				PropertyPathInfo.New<BL.BankBranchContact>(e => e.Branch.Description),
				"Equal", false, false)
				.SetLookupDisplayProperty("{0} {1} {2} {3}",
				PropertyPathInfo.New<BL.BankBranchContact>(e => e.Contact.JobTitle),
				PropertyPathInfo.New<BL.BankBranchContact>(e => e.Contact.Person.First),
				PropertyPathInfo.New<BL.BankBranchContact>(e => e.Contact.Person.Middle),
				PropertyPathInfo.New<BL.BankBranchContact>(e => e.Contact.Person.Last));

			// !IsForInsert is true on edit cards and false on insert cards; the date stays
			// disabled in both.
			DefineInPage(e => e.Entity.CreationDateTime, AdditionalInfoPage)
				.SetHiddenInput(!this.IsForInsert)
				.SetDisabled(true);
			DefineInPage(e => e.Entity.ModificationDateTime, AdditionalInfoPage)
				.SetHiddenInput(!this.IsForInsert)
				.SetDisabled(true);

			// Post-increment: after ten DefineInPage calls i is 10, so attachments get order 10
			// and i becomes 11, which Format takes before i moves to 12.
			this.ConfigureAttachment<BRADEREX.GeneralSetup.BL.Account, Int64, AccFileStore>(e => e.Entity.Files, i++).SetPageToGroup(defaultPageGroup, generalInfoPage);

			Page identifiersPage = new Page(() => SR.Identifiers, 1, false);
			Define(e => e.Entity.Format).SetPropertyOrder(i++).SetPageToGroup(defaultPageGroup, identifiersPage);
			// Receives 12, and the returned value replaces i for any later numbering.
			i = this.ConfigureAccountIdentifiers(e => e.Entity.IdentifiersGroups, i);
			Define(e => e.Entity.IdentifiersGroups).SetPageToGroup(defaultPageGroup, identifiersPage);
			Define(e => e.Entity.LockState).SetHiddenInput(false);
			// These three are skipped, while IdentifiersGroups is placed on the identifiers page.
			Define(e => e.Entity.AccOwnerType).SetToSkip();
			Define(e => e.Entity.AccOwnerBase).SetToSkip();
			Define(e => e.Entity.Identifiers).SetToSkip();

			// Uses pre-increment, so the first call gets order 1; the group is applied only when
			// not null, and the two date fields pass none.
			PropertyMetadataDescriptor DefineInPage<TProperty>(Expression<Func<EntityWithExtenders<BRADEREX.GeneralSetup.BL.Account, Int64>, TProperty>> expression, Page page, PropertyGroup group = null)
			{
				PropertyMetadataDescriptor descriptor = Define(expression).SetPropertyOrder(++i).SetPageToGroup(defaultPageGroup, page);
				if (group != null)
				{
					descriptor = descriptor.SetGroup(group);
				}
				return descriptor;
			}
		}
	}
}
