/*
 * Configures how the AccountCP2DI extender is displayed by extending the base custom display setup
 * with one ordered property.
 */
using RALRENEX.BL.Setup.Accounts;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModels;

namespace RALRENEX.Web.Models.Accounts
{
    public class AccountCounterParty2DIVmConfigurator : ExtenderVMConfigurator<AccountCP2DI, long>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs before Notes is defined.
            base.InitializeCustomDisplay();

            // Notes takes order position 0 and is edited with a Kendo editor.
            DefineOrdered(e => e.Notes).SetPropertyOrder(0).SetKendoEditor();
        }
    }
}
