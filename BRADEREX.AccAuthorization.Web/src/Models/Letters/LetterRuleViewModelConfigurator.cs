/*
 * Lays out the letter rule card. The caption is taken from the rule's Code. The bottom action
 * panel gets a generate-by-rule action. Each rule property is placed on one of three pages in a
 * single page group, and most of them also go into a captioned property group. In both overrides
 * the base implementation runs first, and the custom setup is added after it.
 */
namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
	using MiroLin.BL;
	using MiroLin.Web;
	using MiroLin.Web.Models;
	using System;
	using MiroLin.Web.ViewModelConfiguration;
	using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
	using BRADEREX.AccAuthorization.BL.Letters;
	using BRADEREX.AccAuthorization.BL;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
	using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using BRADEREX.AccAuthorization.BL.Setup;
	using BRADEREX.AccAuthorization.Web.Controllers;
	
	public class LetterRuleViewModelConfigurator : ViewModelConfigurator<LetterRule, Int32>
	{
		#region Methods: Public
		
		/// <summary>
		/// The caption id is read from the Code of the passed entity.
		/// </summary>
		public override string GetCaptionId(object entity)
		{
			return this.GetCaptionIdFromEntity((x) => x.Entity.Code, entity);
		}
		
		#endregion
		
		#region Methods: Protected
		
		protected override void InitializeActions(UserCardActionsModel model, Int32 customAvailability = 0)
		{
			// The null check throws before base initialization touches the model.
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}

			// After the base actions, the chain sets bottom placement and adds
			// LetterRuleController.GenerateByRule as a card action. It uses the url parameter
			// "ids" and is listed under the Letters subgroup.
			base.InitializeActions(model, customAvailability);
			model.
                SetPanelPlacement(ActionPanelPlacement.Bottom).
                AddCardAction<LetterRuleController>(c => c.GenerateByRule(null, null)).
                SetUrlParams("ids").
                SetSubGroupName(() => MiroLin.Web.SR.Letters);
		}
		
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			// One page group with id 0 holds all three pages.
			PageGroup pageGroup = new PageGroup(0);

			// Pre-increment numbers the pages in sequence: general info 0, parties 1, settings 2.
			// Only the first page gets true as its third argument.
			int pageNumber = 0;
		    var pageGeneralInfo = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, pageNumber, true);
			var pageParties = new Page(() => BRADEREX.AccAuthorization.Web.SR.Parties, ++ pageNumber, false);
            var pageSettings = new Page(() => BRADEREX.AccAuthorization.Web.SR.Settings, ++pageNumber, false);
			
			// A shared counter sets the display order. Code is 0, and each later Define takes the
			// next value, ending with GroupSeparate at 18 across 19 properties. Inserting a
			// property mid-list shifts the order of every property after it.
			int order = 0;
			Define(c => c.Entity.Code).SetPropertyOrder(order).SetPageToGroup(pageGroup, pageGeneralInfo);
			Define(c => c.Entity.Description).SetPropertyOrder(++order).SetPageToGroup(pageGroup, pageGeneralInfo);
			Define(c => c.Entity.DescForLetters).SetPropertyOrder(++order).SetPageToGroup(pageGroup, pageGeneralInfo);

			// The template lookup shows each LetterUserTemplate's Description, and its display
			// name comes from the BL resources.
			Define(c => c.Entity.DefaultTemplate).
                SetPropertyOrder(++order).
                SetLookupDisplayProperty<LetterUserTemplate>((e) => e.Description).
                SetPageToGroup(pageGroup, pageGeneralInfo).
                SetDisplayName(BRADEREX.AccAuthorization.BL.SR.DefaultTemplate);

			Define(c => c.Entity.AddCancelledInfo).SetPropertyOrder(++order).SetPageToGroup(pageGroup, pageGeneralInfo);
			Define(c => c.Entity.DeleteDraftLetters).SetPropertyOrder(++order).SetPageToGroup(pageGroup, pageGeneralInfo);

            var groupCompanies = new PropertyGroup(() => BRADEREX.AccAuthorization.Web.SR.Companies);
			// The company lookup shows Master.Description of Company2Auth. The filter builder
			// passed here has no filters added to it.
			Define(c => c.Entity.Company).
                SetPropertyOrder(++order).
                SetLookupDisplayProperty<Company2Auth>((e) => e.Master.Description).
                SetGroup(groupCompanies).
                SetLookupPropertyFilters(new EntityFilterParametersBuilder<Company2Auth, int>()).
                SetPageToGroup(pageGroup, pageParties);
            
            // Companies shares the companies group with Company, so the single lookup and the list
            // appear together on the parties page.
            Define(c => c.Entity.Companies).
	            SetPropertyOrder(++order).
	            SetGroup(groupCompanies).
	            SetDisplayName(BRADEREX.AccAuthorization.BL.SR.Companies).
	            SetPageToGroup(pageGroup, pageParties);

		    // Unlike the other group captions, which come from Web resources, this one resolves
		    // through the enclosing namespace to BRADEREX.AccAuthorization.BL.SR.Branches.
		    var groupBranches = new PropertyGroup(() => AccAuthorization.BL.SR.Branches);

			// The branch lookup shows each BankBranch's Description, with an empty filter builder
			// like the company lookup.
			Define(c => c.Entity.Branch).
                SetPropertyOrder(++order).
                SetLookupDisplayProperty<GeneralSetup.BL.BankBranch>((e) => e.Description).
                SetGroup(groupBranches).
                SetLookupPropertyFilters(new EntityFilterParametersBuilder<GeneralSetup.BL.BankBranch, int>()).
                SetPageToGroup(pageGroup, pageParties);
            
            Define(c => c.Entity.Branches).
	            SetPropertyOrder(++order).
	            SetGroup(groupBranches).
	            SetDisplayName(BRADEREX.AccAuthorization.BL.SR.Branches).
	            SetPageToGroup(pageGroup, pageParties);
            
            var groupAccounts = new PropertyGroup(() => BRADEREX.AccAuthorization.Web.SR.Accounts);
			// AccAll is shown as an enum choice with its label suppressed, followed by the
			// Accounts list in the same group. Operations and delegatee groups repeat this pair on
			// the settings page.
			Define(c => c.Entity.AccAll).
                SetPropertyOrder(++order).
                SetEnumChoice().
                SetLabelSupress().
                SetGroup(groupAccounts).
                SetPageToGroup(pageGroup, pageSettings);
			Define(c => c.Entity.Accounts).
                SetPropertyOrder(++order).
                SetGroup(groupAccounts).
                SetPageToGroup(pageGroup, pageSettings);
			
            var groupOperations = new PropertyGroup(() => BRADEREX.AccAuthorization.Web.SR.Operations);
			// This is the same enum-choice and list pair as accounts, this time for operations
			// (orders 12 and 13).
			Define(c => c.Entity.OperAll).
                SetPropertyOrder(++order).
                SetEnumChoice().
                SetLabelSupress().
                SetGroup(groupOperations).
                SetPageToGroup(pageGroup, pageSettings);
			Define(c => c.Entity.Operations).
                SetPropertyOrder(++order).
                SetGroup(groupOperations).
                SetPageToGroup(pageGroup, pageSettings);
			
            var groupGroups = new PropertyGroup(() => BRADEREX.AccAuthorization.Web.SR.DelegateeGroups);
			// This is the same enum-choice and list pair for delegatee groups (orders 14 and 15).
			Define(c => c.Entity.GroupAll).
                SetPropertyOrder(++order).
                SetEnumChoice().
                SetLabelSupress().
                SetGroup(groupGroups).
                SetPageToGroup(pageGroup, pageSettings);
			Define(c => c.Entity.DelegateeGroups).
                SetPropertyOrder(++order).
                SetGroup(groupGroups).
                SetPageToGroup(pageGroup, pageSettings);
            
            // The last group on the settings page holds three properties, shown under the singular
            // names Account, Operation and DelegateeGroup.
            var groupSeparate = new PropertyGroup(() => BRADEREX.AccAuthorization.Web.SR.Separate);
            Define(c => c.Entity.AccSeparate).
	            SetPropertyOrder(++order).
	            SetDisplayName(BRADEREX.AccAuthorization.Web.SR.Account).
	            SetGroup(groupSeparate).
	            SetPageToGroup(pageGroup, pageSettings);
            Define(c => c.Entity.OperSeparate).
	            SetPropertyOrder(++order).
	            SetDisplayName(BRADEREX.AccAuthorization.Web.SR.Operation).
	            SetGroup(groupSeparate).
	            SetPageToGroup(pageGroup, pageSettings);
            Define(c => c.Entity.GroupSeparate).
	            SetPropertyOrder(++order).
	            SetDisplayName(BRADEREX.AccAuthorization.Web.SR.DelegateeGroup).
	            SetGroup(groupSeparate).
	            SetPageToGroup(pageGroup, pageSettings);
		}
		
		#endregion
	}
}
