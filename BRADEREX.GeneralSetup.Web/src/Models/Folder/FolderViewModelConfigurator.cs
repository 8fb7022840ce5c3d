/*
 * Configures the folder edit card after the base display setup. Id, description, currency, company
 * and counterparty go into one untitled group in that order. Company and counterparty appear as
 * lookups shown by their code, and the counterparty lookup is tied to the chosen company. Name is
 * skipped.
 */
namespace BRADEREX.GeneralSetup.Web.Models.Folder
{
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.BL;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

    public class FolderViewModelConfigurator : ViewModelConfigurator<BL.Folder, string>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // This single group, with an empty title, is shared by every property defined below.
            var defaultGroup = new PropertyGroup(() => string.Empty, false, string.Empty);
            int currentOrder = 0;

            // Properties
            Define(e => e.Entity.Id)
                .SetPropertyOrder(currentOrder)
                .SetGroup(defaultGroup)
                .SetAdditionalHtmlAttributes(new { @class = "border-color-red" });
            // Pre-increment gives Id order 0 and the following properties 1 through 4, so moving a
            // block changes its displayed position.
            Define(e => e.Entity.Description)
                .SetPropertyOrder(++currentOrder)
                .SetGroup(defaultGroup)
                .SetAdditionalHtmlAttributes(new { @class = "border-color-red form-control input-block text-box" });
            Define(e => e.Entity.Currency)
                .SetPropertyOrder(++currentOrder)
                .SetGroup(defaultGroup);
            Define(e => e.Entity.Company)
                .SetPropertyOrder(++currentOrder)
                .SetGroup(defaultGroup)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Company>(x => x.Code);
            // The counterparty lookup is filtered by the folder's company: the folder's Company.Id
            // is paired with the party's Id.
            Define(e => e.Entity.Counterparty)
                .SetPropertyOrder(++currentOrder)
                .SetGroup(defaultGroup)
                .SetPropertyFilteredBy(
                    PropertyPathInfo.Create((BL.Folder e) => e.Company.Id),
                    PropertyPathInfo.Create((PartyBase e) => e.Id))
                .SetLookupDisplayProperty<PartyBase>(x => x.Code);
            // Properties
            Define(e => e.Entity.Name).SetToSkip(true);
        }
    }
}
