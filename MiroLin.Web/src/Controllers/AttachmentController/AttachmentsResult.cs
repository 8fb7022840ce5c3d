/*
 * Wraps a list of attachment info models in one object, exposed through its files property.
 */
namespace MiroLin.Web.Controllers.AttachmentController
{
    using System.Collections.Generic;
    using Models.AttachmentModel;

    public class AttachmentsResult
    {
        public List<AttachmentInfoModel> files { get; set; }
    }
}
