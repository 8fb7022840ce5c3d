/*
 * Sets up the AccountOperationSubType card after the base setup has run, placing Description first
 * with order 0 in a single property group.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    public class AccountOperationSubTypeVmConfigurator : VMConfigurator<AccountOperationSubType, int>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // The group is created with no title argument, unlike groups built from a localized
            // name.
            var group1 = new PropertyGroup();

            Define(e => e.Description)
                .SetPropertyOrder(0)
                .SetGroup(group1);
        }
    }
}
