/*
 * Configures how the batch-creation card is displayed. It sets up a general-info group, detail
 * grids for accounts and delegators, a table-laid-out delegatee group and the operation types, and
 * it adds a save-template card action. Each override calls its base method before applying its own
 * settings. One running index gives each property its display order, so the order of the Define
 * calls is the order on screen, and inserting a property shifts every later one.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration;
using System;
using System.Collections.Generic;
using System.Web;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using Resources = BRADEREX.AccAuthorization.Web.SR;
using BRADEREX.AccAuthorization.Web.Controllers;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
	public class AccAuthBathchViewModelConfigurator : ViewModelConfigurator<AccAuthBatchCreator, long>
	{
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();
			CommonViewModel();
		}

		private void CommonViewModel()
		{
			// Each Define that calls SetPropertyOrder consumes the next value. After
			// DelegateeGroups takes 10, the index is 11, and that is the value handed to
			// ItemsTemplates.
			int index = 0;
			var generalInfoGroup = new PropertyGroup(() => GeneralSetup.Web.SR.GeneralInfo);
			// Description and PackCode are disabled, so they are shown on this card but cannot be
			// edited.
			Define(e => e.Entity.Description).SetPropertyOrder(index++)
				.SetGroup(generalInfoGroup)
				.SetDisabled(true);
			Define(e => e.Entity.PackCode).SetPropertyOrder(index++)
				.SetGroup(generalInfoGroup)
				.SetDisabled(true);
			Define(e => e.Entity.Notes).SetPropertyOrder(index++).SetGroup(generalInfoGroup).SetKendoEditor();
			Define(e => e.Entity.StartDate).SetPropertyOrder(index++).SetGroup(generalInfoGroup);
			Define(e => e.Entity.EndDate).SetPropertyOrder(index++).SetGroup(generalInfoGroup);
			// The document lookup displays the Code property of the selected Document.
			Define(e => e.Entity.Document)	.SetPropertyOrder(index++)
				.SetGroup(generalInfoGroup)
				.SetLookupDisplayProperty<BRADEREX.AccAuthorization.BL.Setup.Document>(e => e.Code);

			// Rows in the detail grid are linked back to this batch through their Master property.
			Define(e => e.Entity.Accounts).SetPropertyOrder(index++)
				.SetDetailGrid<Account2Auth>(d => d.Master, Resources.Account)
				.SetDisplayName(Resources.Accounts);

			// The lookup filter offers only Employee2Auth records whose Delegator equals "true".
			// The value is passed as a string.
			Define(e => e.Entity.Delegators)
				.SetPropertyOrder(index++)
				.SetDetailGrid<Employee2Auth>(d => d.Master, Resources.Employee)
				.SetDisplayName(Resources.Delegators)
				.SetLookupPropertyFilters
					(
						(EntityFilterParameters)new EntityFilterParametersBuilder<Employee2Auth, int>().Add(entity => entity.Delegator, FilterOperator.Equal, "true")
					);

			// Delegatee-related properties share this group, which is rendered with a table
			// layout.
			var delegateesGroup = new PropertyGroup(() => Resources.Delegatees, new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null));

			Define(e => e.Entity.DelegateeMode)
					.SetPropertyOrder(index++)
					.SetGroup(delegateesGroup)
					.SetDisplayName(Resources.DelegateeMode)
					.SetEnumChoice();
			// Delegatees and DelegateeGroups both carry the onchange attribute "mode-depend",
			// added to any existing attributes.
			Define(e => e.Entity.Delegatees)
				.SetPropertyOrder(index++)
				.SetGroup(delegateesGroup)
				.SetAdditionalHtmlAttributes(new { onchange = "mode-depend" }, AdditionType.AddToExisting)
				.SetLookupPropertyFilters
					(
						(EntityFilterParameters)new EntityFilterParametersBuilder<Employee2Auth, int>().Add(entity => entity.Delegatee, FilterOperator.Equal, "true")
					);
			// DelegateeGroups also gets the class "hidden". It is edited through a multi-select
			// list box, and its detail grid lists each group's Employees.
			Define(e => e.Entity.DelegateeGroups)
				.SetPropertyOrder(index++)
				.SetGroup(delegateesGroup)
				.SetAdditionalHtmlAttributes(new { onchange = "mode-depend", @class = "hidden" }, AdditionType.AddToExisting)
				.SetMultiSelectListBox(typeof(ISet<EmployeeGroup>))
				.SetDetailGrid<EmployeeGroup>(u => u.Employees);

			// The index is passed by value, so the operation types are placed from position 11 on
			// and the local counter is not advanced afterwards.
			ItemsTemplates.ConfigureOperations
				(
					this,
					e => e.Entity.Types,
					index,
					true,
					true
				);
			
			Define(e => e.Entity.Id).SetHiddenInput(false, true);
		}

		/// <summary>
		/// A null model is rejected before the base actions are initialized.
		/// </summary>
		protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
		{
			if (model == null)
				throw new ArgumentNullException(nameof(model));
			base.InitializeActions(model, customAvailability);
			model.SetPanelPlacement(ActionPanelPlacement.Bottom);
			// The action is bound to SaveTemplate on AccAuthSingleSignatureBatchController and
			// placed in the bottom panel. On the client it calls OpenSaveTemplateDialog on the
			// registered "braderex.SaveTemplate" module instance.
			model.AddCardAction<AccAuthSingleSignatureBatchController>(c => c.SaveTemplate(default))
				.SetActionHtmlId("actionSaveTemplate")
				.SetDisplayText(() => Resources.SaveTemplate)
				.SetAvailabilityMode(8)
				.SetClientFunction("braderex.moduleData[\"braderex.SaveTemplate\"].instance.OpenSaveTemplateDialog");
		}
	}
}
