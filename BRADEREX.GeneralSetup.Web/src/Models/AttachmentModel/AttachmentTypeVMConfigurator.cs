/*
 * Configures the AttachmentType view model on top of PredefinedContainerViewModelConfigurator.
 * After the base setup runs, Name, Description, Extension and IsPredefined each get a localized
 * label and a consecutive property order.
 */
namespace BRADEREX.GeneralSetup.Web.Models.AttachmentModel
{
    using MiroLin.Tech.BL.Attachments;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using System.Linq.Expressions;

    public class AttachmentTypeVMConfigurator : PredefinedContainerViewModelConfigurator<AttachmentType, short>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Each counter += 1 is evaluated when its line runs, so the orders come out as 0, 1, 2
            // and 3. Inserting a field between two lines shifts every later one without
            // renumbering by hand.
            var counter = 0;
            Define<string>(e => e.Entity.Name)
                .SetPropertyOrder(counter)
                .SetDisplayName(SR.Name);
            Define<string>(e => e.Entity.Description)
                .SetPropertyOrder(counter+=1)
                .SetDisplayName(SR.Description);
            Define<string>(e => e.Entity.Extension)
                .SetPropertyOrder(counter+=1)
                .SetDisplayName(SR.Extension);
            Define<bool>(e => e.Entity.IsPredefined)
                .SetPropertyOrder(counter+=1)
                .SetDisplayName(SR.IsPredefined);
        }
    }
}
