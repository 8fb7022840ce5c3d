using System.Collections.Generic;
using System.Web;
using MiroLin.Tech.BL;
using MiroLin.Web.Models.AttachmentModel;

namespace MiroLin.Web.Controllers.AttachmentController
{
	/// <summary>
	/// Attachment operations for entities stored as AttachedFileStore.
	/// </summary>
	public interface IViewEntityWithAttachmentsHelper<TWithAttachment> : IEntityWithAttachmentsHelper<TWithAttachment>
		where TWithAttachment : IEntityWithAttachment<AttachedFileStore>
	{
		/// <summary>
		/// Загрузка файла
		/// </summary>
		/// <param name="file"></param>
		/// <param name="fileStore"></param>
		/// <param name="isEncrypted"></param>
		/// <param name="setResult"></param>
		void UploadFile( HttpPostedFileBase file, AttachedFileStore fileStore, bool isEncrypted, System.Action<AttachmentInfoModel, AttachedFileStore> setResult );

		/// <summary>
		/// The fileId is nullable; what null means is up to the implementation.
		/// </summary>
		void DeleteFile( long? fileId );

		/// <summary>
		/// Удаление файла
		/// </summary>
		/// <param name="file"></param>
		void DeleteFile( TWithAttachment file );

		/// <summary>
		/// Получение списка расширений по типам
		/// </summary>
		/// <returns></returns>
		IDictionary<string, string> GetAttachmentTypeExtentions();
	}
}
