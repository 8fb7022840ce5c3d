/*
 * Customises the BankBranch2DI display. After the base display setup, Notes is defined at property
 * order 0 with the Kendo editor.
 */
namespace RALRENEX.Web.Models.CounterParties.BankBranch
{
    using System.Linq.Expressions;

    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

    using RALRENEX.BL.Setup.Parties;

    public class BankBranch2DIVmConfigurator : ExtenderVMConfigurator<BankBranch2DI, int>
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
