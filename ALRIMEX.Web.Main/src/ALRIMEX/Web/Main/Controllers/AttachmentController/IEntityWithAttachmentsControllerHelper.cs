/*
 * Combines the edit helper with the attachment view helper for one entity type, and adds file
 * work: editing against a previous version, deleting one or several files, uploading a request's
 * files and cloning attachments. The file calls take the entity id as a string, not as TId.
 */
namespace ALRIMEX.Web.Main.Controllers.AttachmentController
{
	using System.Web;
	using MiroLin.BL;
	using MiroLin.Tech.BL;
	using MiroLin.Web.Controllers.AttachmentController;

	using ALRIMEX.Web.Main.Controllers.EditController;

	/// <summary>
	/// TFileStorage needs a parameterless constructor, so implementations can create it with new.
	/// </summary>
	public interface IEntityWithAttachmentsControllerHelper<TEntity, TVMEntity, TId, TFileStorage> : IBaseEditControllerHelper<TEntity, TVMEntity, TId>, IViewEntityWithAttachmentsHelper<TFileStorage>
		where TEntity : class, IEntity<TId>, new()
		where TVMEntity : Entity<TId>, new()
		where TId : System.IEquatable<TId>
		where TFileStorage : IEntityWithAttachment<AttachedFileStore>, new()
	{
		void EditEntityWithAttachment(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders, TEntity prevVerEntity);

		AttachmentsResult TryDeleteFiles(string id, long[] fileIds);

		AttachmentsResult TryDeleteFile(string id, long? fileId);

		AttachmentsResult UploadFiles(HttpFileCollectionBase files, string id, string type, string role, string fileDescription);

		void CloneAttachments(TId clonedId, TEntity entity);
	}
}
