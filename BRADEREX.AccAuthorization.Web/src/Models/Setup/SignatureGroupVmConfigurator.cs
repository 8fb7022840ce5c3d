/*
 * Configures the SignatureGroup card. Its caption is taken from the group's Code, and after the
 * base display setup, Code gets property order 0 and Description gets order 1.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using BRADEREX.AccAuthorization.BL.Setup;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    public class SignatureGroupVmConfigurator : ViewModelConfigurator<SignatureGroup, short>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            var propertyOrderCode = 0;
            Define(e => e.Entity.Code).SetPropertyOrder(propertyOrderCode);
            // The pre-increment gives 1, placing Description after Code. No page or page group is
            // assigned here.
            Define(e => e.Entity.Description).SetPropertyOrder(++propertyOrderCode);
        }
    }
}
