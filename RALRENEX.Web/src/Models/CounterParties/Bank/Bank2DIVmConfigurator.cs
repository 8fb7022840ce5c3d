/*
 * Customises the Bank2DI display. The base setup runs first, then Notes is defined as the property
 * at order 0 and given the Kendo editor.
 */
namespace RALRENEX.Web.Models.CounterParties.Bank
{
    using System.Linq.Expressions;

    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

    using RALRENEX.BL.Setup.Parties;

    public class Bank2DIVmConfigurator : ExtenderVMConfigurator<Bank2DI, int>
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
