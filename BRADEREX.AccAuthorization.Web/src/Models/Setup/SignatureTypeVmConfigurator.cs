/*
 * Orders the signature type form as Code, Description, Group after the base display setup.
 */
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    public class SignatureTypeVmConfigurator : VMConfigurator<SignatureType, short>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            Define(e => e.Code).SetPropertyOrder(0);
            Define(e => e.Description).SetPropertyOrder(1);
            // Group is a lookup shown by its SignatureGroup Description rather than its key.
            Define(e => e.Group).SetPropertyOrder(2).SetLookupDisplayProperty<SignatureGroup>(sg => sg.Description);
        }
    }
}
