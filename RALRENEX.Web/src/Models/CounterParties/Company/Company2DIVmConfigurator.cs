/*
 * Customises the display of the Company2DI view model. The base display setup runs first, and then
 * the Notes property is set as first in property order and given a Kendo editor.
 */
using System.Linq.Expressions;
using RALRENEX.BL.Setup.Parties;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace RALRENEX.Web.Models.CounterParties.Company
{
	public class Company2DIVmConfigurator : ExtenderVMConfigurator<Company2DI, int>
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
