/*
 * Customises the AccountBB2DI display. After the base setup runs, Notes is defined at property
 * order 0 with the Kendo editor.
 */
namespace RALRENEX.Web.Models.Accounts
{
    using System.Linq.Expressions;

    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

    using RALRENEX.BL.Setup.Accounts;

    public class AccountBankBranch2DIVmConfigurator : ExtenderVMConfigurator<AccountBB2DI, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            #region Property

            DefineOrdered(e => e.Notes).SetPropertyOrder(0).SetKendoEditor();

            #endregion
        }
    }
}
