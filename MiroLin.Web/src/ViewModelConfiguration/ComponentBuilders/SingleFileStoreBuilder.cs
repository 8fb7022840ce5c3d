/*
 * Renders one attached file as the "SingleAttachmentPanel" partial inside a "card-attachments"
 * div. The GetAttachmentsModel override builds a single-file-mode model holding at most one entry,
 * taken from the property's model when that model is an AttachedFileStore.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using MiroLin.Tech.BL;
using MiroLin.Web.Models.AttachmentModel;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
	public class SingleFileStoreBuilder : BaseFileStoreBuilder
	{
		public const string TypeName = "SingleFileStore";

		public SingleFileStoreBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
			: base(helper, propertyName, isForEdit)
		{
		}

		public MvcHtmlString ToHtml()
		{
			var div = new TagBuilder("div");
			div.AddCssClass("card-attachments");

			div.InnerHtml = this.HtmlHelper.Partial("SingleAttachmentPanel", this.GetAttachmentsModel(), this.HtmlHelper.ViewData).ToString();
			return new MvcHtmlString(div.ToString());
		}

		public override AttachmentModel GetAttachmentsModel()
		{
			var attachements = new List<AttachmentInfoModel>();

			var file = ModelMetadata.Model as AttachedFileStore;
			if (file != null)
			{
				// This call resolves to the private static overload below, which leaves FileLinkId
				// unset whatever "SetFileLinkId" holds.
				attachements.Add(GetAttachmentInfoModel(file));
			}

			return GetAttachmentModel(true, attachements);
		}

		private static AttachmentInfoModel GetAttachmentInfoModel(AttachedFileStore file)
		{
			return new AttachmentInfoModel()
			{
				FileName = file.Name,
				FileSize = file.FileSize,
				FileId = file.Id,
				Description = file.Description
			};
		}
	}
}
