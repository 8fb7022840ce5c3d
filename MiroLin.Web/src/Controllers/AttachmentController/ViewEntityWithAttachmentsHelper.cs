/*
 * Adds view-side attachment work to the base helper for entities of type TWithAttachment:
 * uploading a posted file into an AttachedFileStore, detaching files by id or through an owning
 * entity, and mapping attachment-type names to extensions. An upload reads the posted stream into
 * a byte array, fills the store's name, size, encryption flag and content, saves it with the base
 * UpdateFile, then passes a summary model and the store to the caller's callback. The entity
 * repository is held as a lazy next to the dependencies passed on to the base class.
 */
namespace MiroLin.Web.Controllers.AttachmentController
{
    using System;
    using MiroLin.Tools.ExtensionClasses;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using BL;
    using BL.Logging;
    using Models.AttachmentModel;
    using Tech.BL;
    using Tech.BL.Attachments;
    using Tech.BL.Security;

    public class ViewEntityWithAttachmentsHelper<TWithAttachment> : EntityWithAttachmentsHelper<TWithAttachment>, IViewEntityWithAttachmentsHelper<TWithAttachment>
        where TWithAttachment : class, IEntityWithAttachment<AttachedFileStore>, new()
    {
        #region Properties

        /// <summary>
        /// Resolved only on first use; Dispose clears it, so the helper can't be used afterwards.
        /// </summary>
        private Lazy<IRepository<TWithAttachment, long>> _customAttachmentReposotiry;

        /// <summary>
        /// Reading Value resolves the repository on first access and returns the same instance
        /// afterwards.
        /// </summary>
        protected IRepository<TWithAttachment, long> CustomAttachmentReposotiry => _customAttachmentReposotiry.Value;

        #endregion Properties

        #region Constructors

        public ViewEntityWithAttachmentsHelper(
            Lazy<ISessionHelper> sessionHelper,
            Lazy<IRepository<AttachedFileStore, long>> fileStoreRepository,
            Lazy<IRepository<AttachmentRole, short>> attachRoleReposotiry,
            Lazy<IRepository<AttachmentType, short>> attachTypeReposotiry,
            Lazy<IRepository<TWithAttachment, long>> customAttachmentReposotiry,
            Lazy<ICryptoAPI> cryptoAPI,
            Lazy<ILogHelper> logHelper)
            : base(sessionHelper, fileStoreRepository, attachRoleReposotiry, attachTypeReposotiry, cryptoAPI, logHelper)
        {
            _customAttachmentReposotiry = customAttachmentReposotiry;
        }

        #endregion Constructors

        #region Destructors

        /// <summary>
        /// The own field is cleared before the base class releases its dependencies.
        /// </summary>
        public override void Dispose()
        {
            _customAttachmentReposotiry = null;
            base.Dispose();
        }

        #endregion Destructors

        #region Methods

        /// <summary>
        /// Only name, size, id and description reach the model; the encryption flag and the content
        /// stay in the store.
        /// </summary>
        private static AttachmentInfoModel GetAttachmentInfoModel(AttachedFileStore file)
        {
            var result = new AttachmentInfoModel
                         {
                             FileName = file.Name,
                             FileSize = file.FileSize,
                             FileId = file.Id,
                             Description = file.Description
                         };

            return result;
        }

        /// <summary>
        /// Returns without doing anything when there is no posted file; the other arguments are
        /// checked only after that.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public virtual void UploadFile(HttpPostedFileBase file, AttachedFileStore fileStore, bool isEncrypted, Action<AttachmentInfoModel, AttachedFileStore> setResult)
        {
            // With no posted file the callback is never invoked, so the caller receives no model.
            if (file == null)
            {
                return;
            }

            if (fileStore == null)
            {
                throw new ArgumentNullException(nameof(fileStore));
            }

            if (setResult == null)
            {
                throw new ArgumentNullException(nameof(setResult));
            }

            // The buffer is sized from ContentLength, so the whole upload is held in memory at
            // once; a 2048-byte file gives a 2048-byte array.
            var blob = new byte[file.ContentLength];
            file.InputStream.ReadFully(blob);

            // Обновляем запись файла
            fileStore.Name = Path.GetFileName(file.FileName);
            // FileSize is taken from the same ContentLength as the buffer, so the recorded size
            // equals the array length.
            fileStore.FileSize = file.ContentLength;
            fileStore.IsEncrypted = isEncrypted;
            fileStore.SetContent(blob);
            // setResult runs only after the store has been updated, so the model carries the saved
            // Id.
            UpdateFile(fileStore);

            var result = GetAttachmentInfoModel(fileStore);

            // The callback receives both the model and the updated store, so the caller can link
            // the store to its own entity.
            setResult(result, fileStore);
        }

        /// <summary>
        /// This overload does no draft check of its own and passes the id straight to DetachFile.
        /// </summary>
        public void DeleteFile(long? fileId)
        {
            if (!fileId.HasValue)
            {
                // A null id is rejected here, before any repository work.
                throw new ArgumentNullException(nameof(fileId), "Wrong parameters");
            }

            DetachFile(fileId.Value);
        }

        public void DeleteFile(TWithAttachment file)
        {
            var fileStore = file?.FileStore;
            // Only draft files are detached; a null entity or one without a store is ignored.
            if (fileStore != null && fileStore.IsDraft)
            {
                DetachFile(fileStore);
            }
        }

        /// <summary>
        /// The result maps each attachment type name to its extension, for example a type named
        /// "Image" to its stored extension.
        /// </summary>
        public IDictionary<string, string> GetAttachmentTypeExtentions()
        {
            // Name becomes the key, so ToDictionary throws if two attachment types share a name.
            var result = AttachTypeReposotiry.Queryable.NCacheable().Select(at => new
                                                                                  {
                                                                                      at.Name,
                                                                                      at.Extension
                                                                                  })
                                             .ToDictionary(kv => kv.Name, kv => kv.Extension);
            return result;
        }

        #endregion Methods
    }
}
