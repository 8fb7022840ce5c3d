/*
 * Configures how an AccAuthBatchUpdator (keyed by long) is laid out in its edit card: which fields
 * appear, in what order, in which titled group, and which are disabled, read-only, hidden or
 * skipped. The framework calls InitializeCustomDisplay, which runs the base setup and then
 * CommonViewModel to declare every field. InitializeActions keeps the base actions and moves their
 * panel to the bottom of the card.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.Web;
using MiroLin;
using MiroLin.BL;
using MiroLin.Web;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
	internal class AccAuthBatchUpdatorViewModel : ViewModelConfigurator<AccAuthBatchUpdator,long>
	{

		/// <summary>
		/// The base setup runs first, so the field definitions in CommonViewModel are applied on
		/// top of whatever the base configurator set.
		/// </summary>
		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			CommonViewModel();
		}



		private void CommonViewModel()
		{
            // The counter is post-incremented on each visible field, giving Delegators 0, PackCode
            // 1 through EndDate 7, LimitMax 8 through Period 10, OperationType 11 and Delegations
            // 12; skipped fields take no position.
            var propertyOrder = 0;
            // Delegators gets its own group with a table layout, unlike the plain groups below.
            this.Define(e => e.Entity.Delegators).SetPropertyOrder(propertyOrder++).SetGroup(new PropertyGroup(() => SR.Delegators, new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null), null, true, true, null, true, null));

            // One variable is reassigned per section, so each field lands in whichever group was
            // assigned most recently above it; moving a line across a reassignment moves the field
            // to another group.
            PropertyGroup _group;
            _group = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo);
            // PackCode is shown but disabled.
            this.Define(e => e.Entity.PackCode).SetPropertyOrder(propertyOrder++).SetGroup(_group).SetDisabled(true, false);
            this.Define(e => e.Entity.Notes).SetPropertyOrder(propertyOrder++).SetGroup(_group).SetKendoEditor();
            // The Account lookup displays the linked Account2Auth's Master.Description rather than
            // the raw value.
            this.Define(e => e.Entity.Account).SetPropertyOrder(propertyOrder++).SetGroup(_group).SetLookupDisplayProperty<Account2Auth>(e => e.Master.Description);
            this.Define(e => e.Entity.Delegatee).SetPropertyOrder(propertyOrder++).SetGroup(_group);
            this.Define(e => e.Entity.Signature).SetPropertyOrder(propertyOrder++).SetGroup(_group);
            this.Define(e => e.Entity.StartDate).SetPropertyOrder(propertyOrder++).SetGroup(_group);
            // A null EndDate is displayed as a single space.
            this.Define(e => e.Entity.EndDate).SetPropertyOrder(propertyOrder++).SetGroup(_group).SetDefaultNullDisplayValue(" ");

            _group = new PropertyGroup(() => SR.OperationLimit);
            this.Define(e => e.Entity.LimitMax).SetPropertyOrder(propertyOrder++).SetGroup(_group);
            this.Define(e => e.Entity.Currency).SetPropertyOrder(propertyOrder++).SetGroup(_group);
            this.Define(e => e.Entity.Period).SetPropertyOrder(propertyOrder++).SetGroup(_group);

            _group = new PropertyGroup(() => SR.Operations);
            this.Define(e => e.Entity.OperationType).SetPropertyOrder(propertyOrder++).SetGroup(_group);
            
            // Delegations uses the same table-style group as Delegators but is read-only.
            this.Define(e => e.Entity.Delegations).SetPropertyOrder(propertyOrder++).SetGroup(new PropertyGroup(() => SR.Delegations, new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null), null, true, true, null, true, null)).SetReadOnly(true);
            // These fields are skipped in the card.
            this.Define(e => e.Entity.CreationDate).SetToSkip();
            this.Define(e => e.Entity.Status).SetToSkip();
            this.Define(e => e.Entity.OriginTemplateDescription).SetToSkip();

            //Id
            this.Define(e => e.Entity.Id).SetHiddenInput().SetToSkip();
        }

		protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
		{
			base.InitializeActions(model, customAvailability);

			// Only the panel placement changes; the actions themselves come from the base call
			// above.
			model.SetPanelPlacement(ActionPanelPlacement.Bottom);
		}


	}
}
