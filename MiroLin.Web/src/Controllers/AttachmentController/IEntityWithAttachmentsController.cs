/*
 * Attachment actions: upload files for an entity id, delete one file by id, and delete draft files
 * by ids.
 */
using System.Web.Mvc;

namespace MiroLin.Web.Controllers.AttachmentController
{
	public interface IEntityWithAttachmentsController
	{
		JsonResult UploadFiles( string id, string type, string role, string fileDescription );
		JsonResult DeleteFile( string id, long? fileId );
		void DeleteDraftFiles(string id, long[] filesIds);
	}
}
