/*
 * Customises the CounterParty2DI view model display. After the base display setup runs, Notes is
 * defined as an ordered property at position 0 and edited with a Kendo editor.
 */
using System.Linq.Expressions;
using RALRENEX.BL.Setup.Parties;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace RALRENEX.Web.Models.CounterParties.CounterParty
{
	public class CounterParty2DIVmConfigurator : ExtenderVMConfigurator<CounterParty2DI, int>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            DefineOrdered(e => e.Notes)
                .SetPropertyOrder(0)
                .SetKendoEditor();
        }
    }
}
