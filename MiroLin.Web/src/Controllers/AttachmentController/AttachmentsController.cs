/*
 * Handles uploading, deleting and downloading attachments. Each upload reads every posted file
 * into memory and builds a draft AttachedFileStore. A delegate sets its content: SetContent for
 * files, SetContentWithoutEncryption for pictures. The store is saved through the file helper, and
 * an info model is returned as JSON with a text/plain content type. Downloads require the
 * functional rights registered in ConfigSecurityRepo.
 */
using System;
using MiroLin.Tools.ExtensionClasses;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mime;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Models.AttachmentModel;

namespace MiroLin.Web.Controllers.AttachmentController
{
	public class AttachmentsController : IxnedorBaseController
	{
		/// <summary>
		/// The helper is created on first use, and Dispose disposes it only if it was created.
		/// </summary>
		private Lazy<IFileAttachmentHelper> _attachmentHelper;
		protected IFileAttachmentHelper AttachmentHelper { get { return _attachmentHelper.Value; } }

		public AttachmentsController(Lazy<IFileAttachmentHelper> attachmentHelper)
		{
			_attachmentHelper = attachmentHelper;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				LazyHelper.DisposeIfInited(ref _attachmentHelper);
			base.Dispose(disposing);
		}

		[HttpPost]
		public JsonResult UploadPictures(string picDescription)
		{
			var statuses = new List<AttachmentInfoModel>();
			// Cast<string> enumerates the keys of the posted files. With none, an empty JSON array
			// is returned.
			if (!Request.Files.Cast<string>().Any()) return Json(statuses);

			var acrt = new AttachmentsCtrlResult { files = new List<AttachmentInfoModel>() };
			try {
				UploadWholePicture(Request, acrt.files, picDescription);

				var result = Json(acrt);
				result.ContentType = "text/plain";
				return result;
			}
			catch (Exception ex) {
				// Any upload failure becomes a 400 response carrying the exception message as
				// JSON.
				Response.StatusCode = 400;
				return Json(new { Message = ex.Message });
			}
		}

		[HttpPost]
		public JsonResult UploadFiles(string fileDescription)
		{
			var statuses = new List<AttachmentInfoModel>();
			if (Request.Files.Count <= 0) return Json(statuses);

			var acrt = new AttachmentsCtrlResult { files = new List<AttachmentInfoModel>() };
			var headers = Request.Headers;

			try {
				// An X-File-Name header selects the chunked path. A missing or empty header
				// uploads whole files.
				if (string.IsNullOrEmpty(headers["X-File-Name"])) {
					UploadWholeFile(Request, acrt.files, fileDescription);
				}
				else {
					UploadPartialFile(headers["X-File-Name"], Request, acrt.files);
				}

				var result = Json(acrt);
				result.ContentType = "text/plain";
				return result;
			}
			catch (Exception ex) {
				// The message is written as the raw body with status 400, and null is returned so
				// no other result is written.
				if (Response != null) {
					Response.StatusCode = 400;
					Response.Write(ex.Message);
					return null;
				}
				else {
					var result = Json(new { Message = ex.Message }, JsonRequestBehavior.AllowGet);
					result.ContentType = "text/plain";
					return result;
				}
			}
		}

		/// <summary>
		/// Null entries are skipped. Every file in the request gets the same description and
		/// IsDraft true. Content is set before UpdateFile, and file.Id is read after it for the
		/// returned info model.
		/// </summary>
		void UploadWholeFile(HttpRequestBase request, IList<AttachmentInfoModel> statuses, string fileDescription, 
			Action<AttachedFileStore, byte[]> setFileContent)
		{
			for (var i = 0; i < request.Files.Count; i++) {
				var file = request.Files[i];
				if (file == null) continue;
				var fileContent = new byte[file.ContentLength];
				file.InputStream.ReadFully(fileContent);
				var newFile = new AttachedFileStore {
					AttacheDateTime = DateTimeHelper.UtcNow,
					Name = Path.GetFileName(file.FileName),
					FileSize = file.ContentLength,
					IsDraft = true,
					Description = fileDescription
				};
				setFileContent.Invoke(newFile, fileContent);
				AttachmentHelper.UpdateFile(newFile);
				statuses.Add(GetAttachmentInfoModel(newFile));
			}
		}

		void UploadWholeFile(HttpRequestBase request, List<AttachmentInfoModel> statuses, string fileDescription)
		{
			UploadWholeFile(request, statuses, fileDescription, (fs, content) => { fs.SetContent(content); });
		}

		/// <summary>
		/// Rejects any request that does not carry exactly one file. No status is added, so the
		/// response's files list stays empty.
		/// </summary>
		static void UploadPartialFile(string fileName, HttpRequestBase request, IList<AttachmentInfoModel> statuses)
		{
			if (request.Files.Count != 1) throw new HttpRequestValidationException("Attempt to upload chunked file containing more than one fragment per request");
		}

		void UploadWholePicture(HttpRequestBase request, List<AttachmentInfoModel> statuses, string fileDescription)
		{
			UploadWholeFile(request, statuses, fileDescription, (fs, content) => { fs.SetContentWithoutEncryption(content); });
		}

		AttachmentInfoModel GetAttachmentInfoModel(AttachedFileStore file)
		{
			return new AttachmentInfoModel {
				Area = ControllerArea,
				FileName = file.Name,
				FileSize = file.FileSize,
				FileId = file.Id,
				Description = file.Description
			};
		}

		[HttpPost]
		public JsonResult DeleteFile(long? fileId)
		{
			try {
				// A null id throws inside the try, producing a 400 response with "Wrong
				// parameters".
				if (fileId == null) throw new BLException("Wrong parameters");
				AttachmentHelper.DetachFile(fileId.Value);
				return Json(new { Result = "Success" });
			}
			catch (Exception ex) {
				Response.StatusCode = 400;
				return Json(new { Message = ex.Message });
			}
		}

		[HttpPost]
		public void DeleteDraftFiles(long[] filesIds)
		{
			// A null or empty array does nothing. Ids are detached in order, and an exception
			// stops the remaining ones.
			if (filesIds == null || filesIds.Length == 0) return;
			Array.ForEach(filesIds, id => AttachmentHelper.DetachFile(id));
		}

		[FRSecurity]
		[HttpGet]
		public ActionResult DownloadFile(long fileId)
		{
			var attachedFileStore = AttachmentHelper.GetFileBy(fileId);
			// Thanks to ?., a missing store gives null content instead of throwing. The store
			// check then reports FileNotFound before the content check reports FileNotAuthorized.
			var contentPrepared = attachedFileStore?.GetContentPrepared();
			if (attachedFileStore == null) throw new HttpException(404, SR.FileNotFound);
			if (contentPrepared == null) throw new HttpException(404, SR.FileNotAuthorized);
			// The content is sent as application/octet-stream under the stored file name.
			return File(new MemoryStream(contentPrepared), MediaTypeNames.Application.Octet, attachedFileStore.Name);
		}

		public override void ConfigSecurityRepo(ConfigurationExpression configurator)
		{
			if (configurator == null) throw new ArgumentNullException("configurator");
			base.ConfigSecurityRepo(configurator);
			// default(long) only selects the DownloadFile method in the expression. Both
			// functional rights are registered on this same action.
			Expression<Func<AttachmentsController, object>> expression = x => x.DownloadFile(default(long));
			configurator.For(GetType(), expression)
				.RequireFunctionalRight<IncomingFileRights>(typeof(DownloadImportFileRight));
			configurator.For(GetType(), expression)
				.RequireFunctionalRight<OutgoingFileRights>(typeof(DownloadExportFileRight));
		}
	}
	/// <summary>
	/// Wraps the uploaded file infos for JSON serialization under the property name "files"; only
	/// code in the same assembly can replace the list.
	/// </summary>
	public class AttachmentsCtrlResult
	{
		public List<AttachmentInfoModel> files { get; internal set; }
	}
}
