/*
 * Carries the data of one attached file for the view and derives its download and delete URLs.
 * Each time the URL properties are read, they are rebuilt from Area and FileId through the
 * matching AttachmentsController action. Subclasses can override the two virtual methods to point
 * at other actions.
 */
using System.Diagnostics.CodeAnalysis;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Tools;

namespace MiroLin.Web.Models.AttachmentModel
{
	#region AttachmentInfo
	public class AttachmentInfoModel
	{
		public AttachmentInfoModel()
		{
			// The delete link is requested with GET unless the caller sets another method.
			DeleteRequestType = "GET";
		}

		public long FileId { get; set; }
		public long OwnerFileId { get; set; }
		public int OwnerVersion { get; set; }
		public long FileLinkId { get; set; }
		public string FileName { get; set; }
		public long FileSize { get; set; }
		public string Description { get; set; }
		public string DeleteRequestType { get; set; }
		public string Area { get; set; }

		public string DownloadFileUrl
		{
			get { return GetDownloadFileUrl(); }
		}

		public string DeleteFileUrl
		{
			get { return GetDeleteFileUrl(); }
		}

		protected virtual string GetDownloadFileUrl()
		{
			// The lambda only selects the action; the id in the resulting URL comes from FileId,
			// formatted with invariant culture.
			var url =
				ExpressionAccessorHelper.GetExpression<AttachmentsController>(c => c.DownloadFile(0L))
					.ControllerActionUrl(Area, FileId.ToStringInvariant());
			return url;
		}

		protected virtual string GetDeleteFileUrl()
		{
			var url =
				ExpressionAccessorHelper.GetExpression<AttachmentsController>(c => c.DeleteFile(0L))
					.ControllerActionUrl(Area, FileId.ToStringInvariant());
			return url;
		}
	}
	#endregion AttachmentInfo
}
