/*
 * Builds on the base extender display setup for Company2Auth records, keyed by int, and then gives
 * PresidentList property order 0, which places it first among the ordered properties.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    public class Company2AuthVmConfigurator : ExtenderVMConfigurator<Company2Auth, int>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            var propertyOrderCode = 0;
           
            Define(e => e.PresidentList).SetPropertyOrder(propertyOrderCode);
        }
    }
}
