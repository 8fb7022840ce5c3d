/*
 * Configures the company group card on top of the shared group configurator. After the base setup,
 * it defines the group's entity set as a multi-select list box of companies. That list is shown as
 * a detail grid linked back through each company's Groups, titled with the companies caption, and
 * placed at the base's _index position in _group.
 */
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.GeneralSetup.Web.Models.GroupsBase;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.Web.Models.CompanyGroup
{
    public class CompanyGroupVmConfigurator : GroupBaseVmConfigurator<BRADEREX.GeneralSetup.BL.CompanyGroup, BRADEREX.GeneralSetup.BL.Company, int>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // The descriptors nest from the inside out. Define picks the property, and each Set
            // call takes the inner call's result as its argument, so SetGroup is applied last.
            GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(DisplayNamePropertyDescriptor.SetDisplayName(DetailGridDescriptor.SetDetailGrid<BRADEREX.GeneralSetup.BL.Company>(ListBoxEntityPropertyDescriptor.SetMultiSelectListBox(Define(x => x.Entity.Entities),
                    typeof(ISet<BRADEREX.GeneralSetup.BL.Company>)),
                u => u.Groups), SR.Companies), _index), _group);
        }
    }
}
