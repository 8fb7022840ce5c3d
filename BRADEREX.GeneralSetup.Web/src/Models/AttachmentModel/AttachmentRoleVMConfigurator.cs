/*
 * Sets how the AttachmentRole view model presents its fields. An entity's caption is taken from
 * its Code. InitializeCustomDisplay runs the base setup first and then gives Code order 0 and
 * Description order 1, each with a localized label from SR.
 */
namespace BRADEREX.GeneralSetup.Web.Models.AttachmentModel
{
    using MiroLin.Tech.BL.Attachments;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using System.Linq.Expressions;

    public class AttachmentRoleVMConfigurator : ViewModelConfigurator<AttachmentRole, short>
    {
        public override string GetCaptionId(object entity)
        {
            // The Code value is the text used to identify the record in captions.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            Define(e => e.Entity.Code)
                .SetPropertyOrder(0)
                .SetDisplayName(SR.Code);
            Define(e => e.Entity.Description)
                .SetPropertyOrder(1)
                .SetDisplayName(SR.Description);
        }
    }
}
