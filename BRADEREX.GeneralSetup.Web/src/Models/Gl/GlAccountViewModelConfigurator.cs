/*
 * Lays out the GL account edit card. Owner company, code, GL number, description, notes and
 * currency appear in that order on a general-info page. The creation and modification timestamps
 * go on the additional-info page as disabled fields. A local helper numbers each property from a
 * shared counter and assigns its page and group in one call. The card caption comes from the
 * account code.
 */
namespace BRADEREX.GeneralSetup.Web.Models.Gl
{
    using BRADEREX.GeneralSetup.BL;

    using MiroLin.BL;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

    public class GlAccountViewModelConfigurator :
        EntityWithWarnAndXEyeViewModelConfigurator<GlAccount, long>
    {
        public override string GetCaptionId(object entity)
        {
            return base.GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Shared order counter; the helper pre-increments it, so the first property gets order
            // 1.
            int index = 0;

            var pageGroup = new PageGroup();
            var page1 = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo);
            // Untitled group with no caption that holds every general-info field.
            var generalCategory = new PropertyGroup(null, false, string.Empty);

            // The local function captures index, pageGroup, page1 and generalCategory, so each
            // call takes the next order value on the same page and group: AccOwner gets 1, Code 2,
            // GlNumber 3, Description 4, Notes 5 and Currency 6.
            PropertyMetadataDescriptor SetOrderAndGroup(PropertyMetadataDescriptor propDescriptor)
            {
                return propDescriptor
                        .SetPropertyOrder(++index)
                        .SetPageToGroup(pageGroup, page1)
                        .SetGroup(generalCategory);
            }

            // ReSharper disable once SuggestBaseTypeForParameter

            SetOrderAndGroup(this.Define(e => e.Entity.AccOwner)).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Company>(
                    e => e.Description,
                    e => e.Code).SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Company);


            SetOrderAndGroup(this.Define(e => e.Entity.Code));
            SetOrderAndGroup(this.Define(e => e.Entity.GlNumber));
            SetOrderAndGroup(this.Define(e => e.Entity.Description));
            // Notes are edited with the Kendo editor.
            SetOrderAndGroup(this.Define(e => e.Entity.Notes)).SetKendoEditor();

            // ReSharper disable once SuggestBaseTypeForParameter
            SetOrderAndGroup(this.Define(e => e.Entity.Currency)).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Currency>(e => e.Id)
                .SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Currency);

            // These calls post-increment, unlike the helper: index is 6 after Currency, so
            // CreationDateTime gets 6 and ModificationDateTime gets 7. Both fields render as
            // hidden inputs unless the card is for an insert, and both are always disabled.
            this.Define(e => e.Entity.CreationDateTime).SetPageToGroup(
                    pageGroup,
                    this.AdditionalInfoPage).SetPropertyOrder(index++).SetHiddenInput(! this.IsForInsert).SetDisabled(true);

            this.Define(e => e.Entity.ModificationDateTime).SetPageToGroup(
                    pageGroup,
                    this.AdditionalInfoPage).SetPropertyOrder(index++).SetHiddenInput(! this.IsForInsert).SetDisabled(true);
        }
    }
}
