/*
 * Sets up how a bank branch entity is shown and edited: its caption, field order and paging,
 * action panel placement and the fields used to identify records in batch updates.
 * InitializeCustomDisplay runs the inherited setup first and then ConfigureProperties, which
 * places each entity member on a page within one shared page group. A running order counter is
 * passed through the ItemsTemplates helpers, and each helper hands back the value the next section
 * continues from.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.BankBranch
{
    public class BankBranchViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<global::BRADEREX.GeneralSetup.BL.BankBranch, int>
    {
        /// <summary>
        /// The caption comes from the entity's Code; the inherited helper applies the lambda to the
        /// passed object.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // The inherited display setup runs first, so the definitions below are applied on top
            // of it.
            base.InitializeCustomDisplay();
            ConfigureProperties();
        }

        private void ConfigureProperties()
        {
			var generalInfoPageGroup = new PageGroup();
			var generalPage = new Page(() => SR.GeneralInfo);
            // Running position counter; each post-increment passes the current value, then
            // advances it for the next member.
            var propertyOrder = 0;
            
            #region General Info page members

			Define(e => e.Entity.Code).SetPropertyOrder(propertyOrder).SetPageToGroup(generalInfoPageGroup, generalPage);
			Define(e => e.Entity.Description).SetPropertyOrder(propertyOrder++).SetPageToGroup(generalInfoPageGroup, generalPage);
            Define(e => e.Entity.Notes).SetKendoEditor().SetPropertyOrder(propertyOrder++).SetPageToGroup(generalInfoPageGroup, generalPage);
			Define(e => e.Entity.Bank).SetPropertyOrder(propertyOrder++).SetPageToGroup(generalInfoPageGroup, generalPage);

			Define(e => e.Entity.Domicliation).SetPropertyOrder(propertyOrder++).SetPageToGroup(generalInfoPageGroup, generalPage);
			Define(e => e.Entity.Country).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Country>(e => e.Description).SetPropertyOrder(propertyOrder++).SetPageToGroup(generalInfoPageGroup, generalPage);

			// The audit timestamps go on the inherited AdditionalInfoPage. They are rendered as
			// hidden inputs unless the model is for insert, and they are disabled in every case.
			Define(e => e.Entity.CreationDateTime).SetPropertyOrder(propertyOrder++).SetPageToGroup(generalInfoPageGroup, AdditionalInfoPage).SetHiddenInput(!IsForInsert).SetDisabled(true);
			Define(e => e.Entity.ModificationDateTime).SetPropertyOrder(propertyOrder++).SetPageToGroup(generalInfoPageGroup, AdditionalInfoPage).SetHiddenInput(!IsForInsert).SetDisabled(true);

            Define(e => e.Entity.PartyType).SetToSkip(true);
            
            #endregion

            #region Organization identifier page members

            var identifiersPage = new Page(() => SR.Identifiers, 1, false);
            // The helper defines the identifier item fields starting at the current order and
            // returns the next free value, so later sections keep counting on from here.
            propertyOrder = ItemsTemplates.ConfigureOrganizationIdentifier(this, e => e.Entity.Identifiers, propertyOrder);
            // Only the collection member itself is assigned a page; its item fields come from the
            // helper call above.
            Define(e => e.Entity.Identifiers).SetPageToGroup(generalInfoPageGroup, identifiersPage);

            #endregion

            #region Organisation address page members

            var addressesPage = new Page(() => SR.Addresses, 2, false);
			propertyOrder = ItemsTemplates.ConfigureOrganisationAddress(this, e => e.Entity.Addresses, propertyOrder);
            Define(e => e.Entity.Addresses).SetPageToGroup(generalInfoPageGroup, addressesPage);

            #endregion

            #region Net address page members

            propertyOrder = ItemsTemplates.ConfigureNetAddress(this, e => e.Entity.NetAddresses, propertyOrder);
            // Net addresses use the same page object as the addresses, so both collections appear
            // together on one page.
            Define(e => e.Entity.NetAddresses).SetPageToGroup(generalInfoPageGroup, addressesPage);

            #endregion
        }

        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
            {
                // The null check runs before the base call, so a null model never reaches the
                // inherited action setup.
                throw new ArgumentNullException("model");
            }
            base.InitializeActions(model, customAvailability);
            // Placement is set after the base has filled the model, which keeps this setting from
            // being overwritten there.
            model.SetPanelPlacement(ActionPanelPlacement.Top);
        }

		public static IDictionary<string, string> GetIdentifierForBatchUpdate() {
			// Code and Description are the identifying fields; each maps to null, and the
			// inherited overload turns the expressions into string keys.
			var identifierListForBatchUpdate =
				new Dictionary<Expression<PropertyFunc>, string> {
					{e => e.Entity.Code, null},
					{e => e.Entity.Description, null}
				};
			return GetIdentifierForBatchUpdate(identifierListForBatchUpdate);
		}
	}
}
