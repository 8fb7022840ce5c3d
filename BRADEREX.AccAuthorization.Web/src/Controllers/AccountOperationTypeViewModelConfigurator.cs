/*
 * Sets how account operation type entities, keyed by short, are laid out on their card. The id is
 * marked as a hidden input. Code, Description and SubTypes are placed in one shared property
 * group, in that order. SubTypes is then set up as a table that is read-only but allows adding,
 * with a single column for each sub-type's Description.
 */
using MiroLin.Web.ViewModelConfiguration;
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    public class AccountOperationTypeViewModelConfigurator : ViewModelConfigurator<AccountOperationType, short>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Each Define takes order++ in turn, so Code gets 0, Description 1 and SubTypes 2. The
            // sub-type description column gets 3. Inserting a Define shifts every later position.
            var order = 0;

            // A single group instance is shared by the three fields, so they land in the same
            // group. A fresh PropertyGroup per field would split them apart.
            var mainInformationGroupDescriptor = new PropertyGroup();

            Define(e => e.Entity.Id).SetHiddenInput();

            Define(e => e.Entity.Code).SetPropertyOrder(order++).SetGroup(mainInformationGroupDescriptor);
            Define(e => e.Entity.Description).SetPropertyOrder(order++).SetGroup(mainInformationGroupDescriptor);

            Define(e => e.Entity.SubTypes)
                .SetPropertyOrder(order++)
                .SetGroup(mainInformationGroupDescriptor);

            // SubTypes is defined a second time only to attach table rights. The flags are OR-ed,
            // so the table is read-only except for adding rows.
            Define(e => e.Entity.SubTypes)
                .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.ReadOnly | TableCRUDRightsAttribute.CRUDRights.CanAdd);

            // The column takes its title from the AccountOperationSubType resource, uses the next
            // order value (3) and is 75 percent wide, left-aligned.
            DefineTableField(
                    e => e.Entity.SubTypes,
                    t => t.Description)
                .SetTableField(BRADEREX.AccAuthorization.BL.SR.AccountOperationSubType, order++, null, 75, WidthType.PerCent, HorizontalAlignment.Left);
        }
    }
}
