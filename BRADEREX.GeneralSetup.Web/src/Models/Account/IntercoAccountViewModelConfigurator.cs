/*
 * Defines how the intercompany account card lays out and edits its fields, and builds the card's
 * caption from the account code. InitializeCustomDisplay runs the base setup first and then places
 * the properties under one general page group. The fields fall into a general property group, an
 * intercompany group, an attachment field, and two audit timestamps on the inherited
 * AdditionalInfoPage. A shared counter gives each property its display position, following the
 * order in which the Define calls run.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class IntercoAccountViewModelConfigurator : EntityWithWarnAndXEyeViewModelConfigurator<IntercoAccount, long>
    {
        /// <summary>
        /// The caption is taken from the entity's Code.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // Runs the base display setup before the properties below are defined.
            base.InitializeCustomDisplay();

            PageGroup generalPage = new PageGroup(0, true);

            // The counter is pre-incremented for the first six properties, so owner gets 1, code
            // 2, description 3, notes 4, currency 5 and related company 6.
            int orderForProperties = 0;

            var generalInfoPage = new Page(() => SR.GeneralInfo, 0, true, null);

            var cardProperties = new PropertyGroup(
                () => SR.General,
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null),
                string.Empty, true, true, null, true, null);

            this.Define(e => e.Entity.AccOwner)
                .SetGroup(cardProperties)
                .SetPropertyOrder(++orderForProperties)
                .SetPageToGroup(generalPage, generalInfoPage)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Company>(e => e.Description, e => e.Code);

            this.Define(e => e.Entity.Code)
                .SetPropertyOrder(++orderForProperties)
                .SetPageToGroup(generalPage, generalInfoPage)
                .SetGroup(cardProperties);

            this.Define(e => e.Entity.Description)
                .SetPropertyOrder(++orderForProperties)
                .SetPageToGroup(generalPage, generalInfoPage)
                .SetGroup(cardProperties);

            this.Define(e => e.Entity.Notes)
                .SetPropertyOrder(++orderForProperties)
                .SetKendoEditor()
                .SetPageToGroup(generalPage, generalInfoPage)
                .SetGroup(cardProperties);

            // The currency lookup displays its Id, which is passed as a PropertyPathInfo built
            // from this expression.
            Expression<Func<BL.Currency, string>> currencyIdPath = e => e.Id;

            this.Define(e => e.Entity.Currency)
                .SetPropertyOrder(++orderForProperties)
                .SetPageToGroup(generalPage, generalInfoPage)
                .SetGroup(cardProperties)
                .SetLookupDisplayProperty(new PropertyPathInfo(currencyIdPath));

            var intercoProperties = new PropertyGroup(
                () => SR.IntercoInfo,
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null),
                string.Empty, true, true, null, true, null);

            this.Define(e => e.Entity.RelatedCmp)
                .SetGroup(intercoProperties)
                .SetPropertyOrder(++orderForProperties)
                .SetPageToGroup(generalPage, generalInfoPage)
                .SetPropertyFilteredBy(
                    PropertyPathInfo.Create<IntercoAccount, int>(e => e.AccOwner.Id, null),
                    PropertyPathInfo.Create<BL.Company, int>(e => e.Id, null),
                    null,
                    FilterOperator.Equal.ToStringEnum(),
                    false,
                    true)
                .SetLookupDisplayProperty<BL.Company>(x => x.Description, x => x.Code);

            this.ConfigureAttachment<IntercoAccount, long, AccFileStore>(e => e.Entity.Files, orderForProperties++, false, null)
                .SetPageToGroup(generalPage, generalInfoPage);

            // Both timestamps are disabled. Their hidden flag is !IsForInsert, so it is set
            // whenever the card is not in insert mode.
            this.Define(e => e.Entity.CreationDateTime)
                .SetPageToGroup(generalPage, AdditionalInfoPage)
                .SetPropertyOrder(orderForProperties++)
                .SetHiddenInput(!IsForInsert, true)
                .SetDisabled(true, false);

            this.Define(e => e.Entity.ModificationDateTime)
                .SetPageToGroup(generalPage, AdditionalInfoPage)
                .SetPropertyOrder(orderForProperties++)
                .SetHiddenInput(!IsForInsert, true)
                .SetDisabled(true, false);

            // AccOwnerBase is skipped, which leaves AccOwner as the only owner field defined on
            // the card.
            this.Define<BL.PartyBase>(e => e.Entity.AccOwnerBase)
               .SetToSkip(true);
        }
    }
}
