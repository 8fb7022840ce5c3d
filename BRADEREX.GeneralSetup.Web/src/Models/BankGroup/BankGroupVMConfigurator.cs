/*
 * Extends the shared group view-model setup for bank groups with an editor for the member banks.
 */
using BRADEREX.GeneralSetup.Web.Models.GroupsBase;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.Web.Models.BankGroup
{
    public class BankGroupVmConfigurator: GroupBaseVmConfigurator<BRADEREX.GeneralSetup.BL.BankGroup, BL.Bank, int>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // Member banks get a multi-select list box over ISet<Bank> and a detail grid linked
            // through each bank's Groups. The order and group come from the base class's _index
            // and _group.
            Define(x => x.Entity.Entities)
                .SetMultiSelectListBox(typeof(ISet<BL.Bank>))
                .SetDetailGrid<BL.Bank>(u => u.Groups)
                .SetDisplayName(SR.Banks)
                .SetPropertyOrder(_index)
                .SetGroup(_group);
        }
    }
}
