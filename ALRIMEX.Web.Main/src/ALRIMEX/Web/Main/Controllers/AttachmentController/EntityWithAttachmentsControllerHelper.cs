/*
 * Adds attachment handling to the generic edit-controller helper, for entities whose Files
 * collection holds wrappers around AttachedFileStore records. UploadFiles does its work in one
 * transaction: it loads the entity, builds a draft file template, passes each posted file to the
 * view helper and saves only if something was added. Owner ids and the entity version are filled
 * in after that. Edits turn freshly posted content into new encrypted records, let the view helper
 * reconcile them against the previous version, save, then delete the records it returns. Most
 * other members forward to the lazily resolved view helper.
 */
using AutoMapper;
using MiroLin.Tools.ExtensionClasses;
using AutoMapper.QueryableExtensions;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Models.AttachmentModel;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace ALRIMEX.Web.Main.Controllers.AttachmentController
{
  /// <summary>
  /// Read-only grid controller over file-store records keyed by long, granted all rights; it only
  /// hands the grid helper to the base controller.
  /// </summary>
  public class BaseFileStoreController<TFileStore, TOwner> : ReadOnlyController.BaseGridController<TFileStore, long, Models.BaseFileStore.BaseFileStoreIndexModel<TFileStore, TOwner>, MiroLin.Tech.BL.Security.Rights.AllRights> where TFileStore : BRADEREX.GeneralSetup.BL.BaseFileStore<TOwner>
  {
    public BaseFileStoreController(Lazy<ReadOnlyController.IBaseGridControllerHelper<TFileStore, long>> gridControllerHelper) : base(gridControllerHelper)
    {}
  }

  /// <summary>
  /// Edit-controller base for attachment-capable entities; it adds no members beyond passing the
  /// edit helper to the base constructor.
  /// </summary>
  public abstract class BaseEntityWithAttachmentController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TRContainer> : BaseEditController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TRContainer>
    where TEntity: class, IEntity<TId>, new()
    where TVMEntity : Entity<TId>, new()
    where TId : IEquatable<TId>
    where TGridModel: Models.ReadOnlyModel.BaseReadOnlyModel<TVMEntity, TId>
    where TCardModel : DefaultCardModel, new()
    where TRContainer: MiroLin.Tech.BL.Security.FunctionalRightsContainer, MiroLin.Tech.BL.Security.Rights.ICRUDRights
  {
    protected BaseEntityWithAttachmentController(Lazy<IBaseEditControllerHelper<TEntity, TVMEntity, TId>> controllerHelper) : base(controllerHelper)
    { }

  }
  /// <summary>
  /// TEntity and TVMEntity must both expose a Files collection of TFileStorage, and TFileStorage
  /// must be creatable with new() so wrappers can be built around AttachedFileStore records.
  /// </summary>
  public class EntityWithAttachmentsControllerHelper<TEntity, TVMEntity, TId, TFileStorage> : BaseEditControllerHelper<TEntity, TVMEntity, TId>, IEntityWithAttachmentsControllerHelper<TEntity, TVMEntity, TId, TFileStorage>
    where TEntity : class, IEntity<TId>, IEntityWithAttachments<TFileStorage>, new()
    where TVMEntity : Entity<TId>, IEntityWithAttachments<TFileStorage>, new()
    where TId : IEquatable<TId>
    where TFileStorage : class, IEntityWithAttachment<AttachedFileStore>, new()
  {
    /// <summary>
    /// Both dependencies are Lazy, so nothing is resolved until the matching property below is
    /// first read.
    /// </summary>
    private Lazy<IViewEntityWithAttachmentsHelper<TFileStorage>> _entityWithAttachmentHelper;
    private Lazy<IRepository<TFileStorage, long>> _fileStoreRepository;

    protected IViewEntityWithAttachmentsHelper<TFileStorage> EntityWithAttachmentHelper => _entityWithAttachmentHelper.Value;

    protected IRepository<TFileStorage, long> FileStoreRepository => _fileStoreRepository.Value;

    public EntityWithAttachmentsControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage, Lazy<IRepository<TEntity, TId>> repository, Lazy<IViewRepository<TVMEntity, TId>> viewRepository, Lazy<IRepository<TFileStorage, long>> fileStoreRepository, Lazy<IViewEntityWithAttachmentsHelper<TFileStorage>> entityWithAttachmentHelper) : base(sessionHelper, mvcSessionStorage, repository, viewRepository)
    {
      this._entityWithAttachmentHelper = entityWithAttachmentHelper;
      this._fileStoreRepository = fileStoreRepository;
    }

    /// <summary>
    /// Drops both lazy references before base disposal; any later read of
    /// EntityWithAttachmentHelper or FileStoreRepository throws NullReferenceException.
    /// </summary>
    public override void Dispose()
    {
      _entityWithAttachmentHelper = null;
      _fileStoreRepository = null;
      base.Dispose();
    }

    /// <summary>
    /// Entities that are not IEntityVersioned report version 0.
    /// </summary>
    private static void SetResultEntityVersion(AttachmentInfoModel attachmentInfoModel, TEntity entity)
    {
      attachmentInfoModel.OwnerVersion = (entity as IEntityVersioned)?.Ver ?? 0;
    }

    /// <summary>
    /// Strings pass through unchanged, and other types use their public static Parse(string). For
    /// example, with TId of long, "42" becomes 42L. A malformed string makes the invoked Parse
    /// throw. A type without such a method yields default(TId).
    /// </summary>
    protected virtual TId GetIdFromString(string id)
    {
      if (typeof(TId) == typeof(string))
        return (TId)(object)id;
      var parseMethod = typeof(TId).GetMethod("Parse", new[] { typeof(string) });
      if (parseMethod != null)
        return (TId)parseMethod.Invoke(null, new object[] { id });
      return default;
    }

    public void EditEntityWithAttachment(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders, TEntity prevVerEntity)
    {
      if (entityWithExtenders == null)
        throw new ArgumentNullException(nameof(entityWithExtenders));
      // Without a caller-supplied previous version, the stored entity is reloaded with cascade
      // details so AttachFilesToEntity has something to compare against.
      prevVerEntity = prevVerEntity ?? Repository.Get(entityWithExtenders.Entity.Id, EagerLoadingMode.CascadeDetails);

      // Only wrappers carrying a newly posted file are processed; ToList snapshots them because
      // the loop removes and adds items on the same collection.
      foreach (var attachedFile in entityWithExtenders.Entity.Files.Where(x => x.FileStore.File != null).ToList())
      {
        entityWithExtenders.Entity.Files.Remove(attachedFile);

        // The replacement record is stored as non-draft and encrypted, with its size taken from
        // the posted file's ContentLength.
        var newFile = new AttachedFileStore
        {
          AttacheDateTime = MiroLin.BL.Localization.DateTimeHelper.UtcNow,
          IsDraft = false,
          IsEncrypted = true,
          Description = attachedFile.FileStore.Description,
          Type = attachedFile.FileStore.Type,
          Role = attachedFile.FileStore.Role,
          FileSize = attachedFile.FileStore.File.ContentLength,
          Name = attachedFile.FileStore.Name
        };
        // The buffer is sized from ContentLength, and reads fill it until the stream ends.
        var filesBuffer = new byte[attachedFile.FileStore.File.ContentLength];
        attachedFile.FileStore.File.InputStream.ReadFully(filesBuffer);
        newFile.SetContent(filesBuffer);
        entityWithExtenders.Entity.Files.Add(GetFileStorage(newFile));
      }
      // The returned files are computed before saving but deleted only after EditEntity has
      // persisted the entity.
      var filesToDelete = AttachFilesToEntity(entityWithExtenders.Entity, prevVerEntity);
      EditEntity(id, entityWithExtenders);
      if (filesToDelete == null || filesToDelete.Count == 0)
        return;
      foreach (var fileToDelete in filesToDelete)
      {
        // Deletion is skipped for every file while the entity's XEye state is Holded; the check
        // does not depend on the file.
        if (!(entityWithExtenders.Entity is MiroLin.BL.XEye.IEntityWithXEye { XEyeState: MiroLin.BL.XEye.XEyeState.Holded }))
        {
          FileStoreRepository.Delete(fileToDelete);
        }
      }
    }

    /// <summary>
    /// Loads the entity's file collection before base deletion. The result is true only if base
    /// deletion succeeds and that collection was found non-null.
    /// </summary>
    public override bool TryDeleteEntity(EntityWithExtenders<TEntity, TId> entityWithExtenders)
    {
      if (entityWithExtenders == null)
        throw new ArgumentNullException(nameof(entityWithExtenders));
      var filesToDelete = Repository.Get(entityWithExtenders.Entity.Id, EagerLoadingMode.CascadeDetails)?.Files;
      return base.TryDeleteEntity(entityWithExtenders) && filesToDelete != null;
    }

    /// <summary>
    /// Removes the first wrapper whose record id equals fileId and saves the entity. The break
    /// stops enumeration right after removal, so the loop never continues over the changed
    /// collection. A null or unmatched id removes nothing and saves nothing.
    /// </summary>
    protected void DeleteFile(EntityWithExtenders<TEntity, TId> entity, long? fileId)
    {
      if (entity == null)
        throw new ArgumentNullException(nameof(entity));
      var sourceFiles = entity.Entity.Files;
      foreach (var file in sourceFiles)
        if (file.FileStore.Id == fileId)
        {
          sourceFiles.Remove(file);
          UpdateEntity(entity);
          break;
        }
    }

    protected void DeleteFiles(EntityWithExtenders<TEntity, TId> entity, long[] fileIds)
    {
      if (entity == null)
        throw new ArgumentNullException(nameof(entity));
      var entityFiles = entity.Entity.Files;
      // Only draft files among the requested ids are removed; attached non-draft files stay even
      // if their id is listed.
      var filesToDelete = entityFiles.Where(f => fileIds.Contains(f.FileStore.Id) && f.FileStore.IsDraft).ToList();//Удаляем только draft файлы
      // With nothing to remove, the entity is not updated.
      if (filesToDelete.Count == 0)
        return;
      foreach (var file in filesToDelete)
        entityFiles.Remove(file);
      UpdateEntity(entity);

    }

    /// <summary>
    /// Deletion runs in a transaction. The result holds a single empty AttachmentInfoModel whose
    /// only filled value is the owner version, read after the transaction.
    /// </summary>
    public AttachmentsResult TryDeleteFiles(string id, long[] fileIds)
    {
      var idValue = GetIdFromString(id);
      var entity = GetEntityWithExtenders(idValue, EagerLoadingMode.CascadeDetails);
      DoInTransaction(() => DeleteFiles(entity, fileIds));
      var result = new AttachmentsResult() { files = new List<AttachmentInfoModel>() { new AttachmentInfoModel() } };
      SetResultEntityVersion(result.files[0], entity.Entity);
      return result;
    }

    /// <summary>
    /// Single-file counterpart of TryDeleteFiles, returning the same one-entry result shape.
    /// </summary>
    public AttachmentsResult TryDeleteFile(string id, long? fileId)
    {
      var idValue = GetIdFromString(id);
      var entity = GetEntityWithExtenders(idValue, EagerLoadingMode.CascadeDetails);
      DoInTransaction(() => DeleteFile(entity, fileId));
      var result = new AttachmentsResult() { files = new List<AttachmentInfoModel>() { new AttachmentInfoModel() } };
      SetResultEntityVersion(result.files[0], entity.Entity);
      return result;
    }
    /// <summary>
    /// Saves only when at least one attachment was added; an empty result leaves the entity
    /// untouched.
    /// </summary>
    private void EditEntity(AttachmentsResult attachmentsResult, TId entityId, EntityWithExtenders<TEntity, TId> entity)
    {
      if (attachmentsResult == null || attachmentsResult.files.Count == 0)
        return;
      base.EditEntity(entityId, entity);
    }

    public AttachmentsResult UploadFiles(HttpFileCollectionBase files, string id, string type, string role, string fileDescription)
    {
      AttachmentsResult attachmentsResult = null;
      TEntity entity = default;
      DoInTransaction(() =>
      {
        var idValue = GetIdFromString(id);

        var entityWithExtender = GetEntityWithExtenders(idValue, EagerLoadingMode.CascadeDetails);
        entity = entityWithExtender.Entity;
        var attachedFileStore = GetAttachedFileStore(type, role, fileDescription);
        attachmentsResult = GetAttachmentsResult(files, attachedFileStore, entity);
        EditEntity(attachmentsResult, idValue, entityWithExtender);
      });
      // Owner ids and version are filled in only after the transaction has finished.
      if (attachmentsResult != null)
        SetAttachmentsResult(attachmentsResult, entity);
      return attachmentsResult;
    }


    /// <summary>
    /// Builds the draft template shared by every file of one upload. Type and role come from short
    /// ids. Blank, non-numeric or out-of-range text gives null: "3" looks up id 3, while "abc" or
    /// "70000" yields null.
    /// </summary>
    protected AttachedFileStore GetAttachedFileStore(string type, string role, string fileDescription)
    {
      return new AttachedFileStore
      {
        AttacheDateTime =
          MiroLin.BL.Localization.DateTimeHelper
            .UtcNow,
        IsDraft = true,
        Description = fileDescription,
        Type = string.IsNullOrWhiteSpace(type)
                 || !short.TryParse(type, out var typeId)
          ? null
          : EntityWithAttachmentHelper.GetTypeById(
            typeId),
        Role = string.IsNullOrWhiteSpace(role)
               || !short.TryParse(role, out var roleId)
          ? null
          : EntityWithAttachmentHelper.GetRoleById(
            roleId)
      };
    }


    /// <summary>
    /// A null file gives a wrapper whose FileStore is left unset.
    /// </summary>
    protected TFileStorage GetFileStorage(AttachedFileStore file)
    {
      TFileStorage fileStorage = new TFileStorage();
      if (file != null)
        fileStorage.FileStore = file;
      return fileStorage;
    }

    /// <summary>
    /// Each posted file is uploaded encrypted with the same template. The callback appends its info
    /// model to the result and a new wrapper to the entity, so both lists grow in step. Zero posted
    /// files give an empty result.
    /// </summary>
    protected virtual AttachmentsResult GetAttachmentsResult(HttpFileCollectionBase files, AttachedFileStore attachedFileStore, TEntity entity)
    {
      if (files == null)
        throw new ArgumentNullException(nameof(files));
      var attachmentsResult = new AttachmentsResult() { files = new List<AttachmentInfoModel>() };
      for (var i = 0; i < files.Count; i++)
      {
        var file = files[i];
        EntityWithAttachmentHelper.UploadFile(file, attachedFileStore, true, ((attInfoModel, fileStore) =>
        {
          attachmentsResult.files.Add(attInfoModel);
          entity.Files.Add(GetFileStorage(fileStore));
        }));
      }

      return attachmentsResult;
    }

    /// <summary>
    /// Entries with FileId 0 skip the lookup. Others get the Id of the wrapper holding that record,
    /// or 0 if none matches. Every entry receives the entity version.
    /// </summary>
    private static void SetAttachmentsResult(AttachmentsResult attachmentsResult, TEntity entity)
    {
      attachmentsResult.files.ForEach(f =>
      {
        if (f.FileId != 0)
        {
          var fileStor = entity.Files.FirstOrDefault(file => file.FileStore != null && file.FileStore.Id == f.FileId);
          f.OwnerFileId = fileStor?.Id ?? 0;
        }

        SetResultEntityVersion(f, entity);
      });
    }
    #region EntityWithAttachmentHelper

    /// <summary>
    /// This region and the members after it forward to the view helper unchanged.
    /// AttachFilesToEntity returns the list that EditEntityWithAttachment deletes after saving.
    /// </summary>
    public IReadOnlyList<TFileStorage> AttachFilesToEntity(IEntityWithAttachments<TFileStorage> entity, IEntityWithAttachments<TFileStorage> prevVerEntity)
    {
      return EntityWithAttachmentHelper.AttachFilesToEntity(entity, prevVerEntity);
    }

    public void DeleteAttachments(IList<AttachedFileStore> filesToDelete)
    {
      EntityWithAttachmentHelper.DeleteAttachments(filesToDelete);
    }

    /// <summary>
    /// Copies every attachment of the entity with id clonedId onto entity; if that entity does not
    /// exist, nothing happens.
    /// </summary>
    public void CloneAttachments(TId clonedId, TEntity entity)
    {
      var sourceEntity = Repository.Get(clonedId, EagerLoadingMode.CascadeDetails);
      if (sourceEntity == null) return;
      DoInTransaction(() =>
      {
        foreach (var attachedFile in sourceEntity.Files)
        {
          var file = attachedFile.FileStore;
          var newFile = new AttachedFileStore
          {
            Description = file.Description,
            Name = file.Name,
            Type = file.Type,
            Role = file.Role,
            FileSize = file.FileSize,
            AttacheDateTime = MiroLin.BL.Localization.DateTimeHelper.UtcNow,
            IsDraft = true
          };

          // Content is taken from the source record through GetContentPrepared and stored with
          // SetContentWithoutEncryption. UpdateFile then persists the copy before it is attached.
          newFile.SetContentWithoutEncryption(file.GetContentPrepared());
          UpdateFile(newFile);
          entity.Files.Add(new TFileStorage() { FileStore = newFile });

        }
        // Clears the draft flag on all of the target's files, including ones it already had,
        // before attaching them with no previous version; the returned list is not used.
        foreach (var item in entity.Files)
        {
          item.FileStore.IsDraft = false;
        }
        AttachFilesToEntity(entity, null);
      });
    }

    public void UploadFile(HttpPostedFileBase file, AttachedFileStore fileStore, bool isEncrypted, Action<AttachmentInfoModel, AttachedFileStore> setResult)
    {
      EntityWithAttachmentHelper.UploadFile(file, fileStore, isEncrypted, setResult);
    }

    public void DeleteFile(long? fileId)
    {
      EntityWithAttachmentHelper.DeleteFile(fileId);
    }

    public void DeleteFile(TFileStorage file)
    {
      EntityWithAttachmentHelper.DeleteFile(file);
    }

    public IDictionary<string, string> GetAttachmentTypeExtentions()
    {
      return EntityWithAttachmentHelper.GetAttachmentTypeExtentions();
    }
    #endregion

    /// <summary>
    /// Forwards the view helper's key identifier bytes.
    /// </summary>
    public byte[] EncryptedKeyID => EntityWithAttachmentHelper.EncryptedKeyID;

    public AttachmentRole GetRoleById(short id)
    {
      return EntityWithAttachmentHelper.GetRoleById(id);
    }

    public AttachmentType GetTypeById(short id)
    {
      return EntityWithAttachmentHelper.GetTypeById(id);
    }

    /// <summary>
    /// The outcome message comes back through the out parameter from the view helper.
    /// </summary>
    public bool TryCreateFileStoreKey(string oldPassword, string newPassword, string newSalt, out string message)
    {
      return EntityWithAttachmentHelper.TryCreateFileStoreKey(oldPassword, newPassword, newSalt, out message);
    }

    public void StoreKey(MiroLin.Tech.BL.Security.CryptoAPIKey key, string salt = null)
    {
      EntityWithAttachmentHelper.StoreKey(key, salt);
    }

    /// <summary>
    /// Returns the view helper's count unchanged.
    /// </summary>
    public int ReEncryptFilesWithNewKey()
    {
      return EntityWithAttachmentHelper.ReEncryptFilesWithNewKey();
    }

    public AttachedFileStore GetFileBy(long id)
    {
      return EntityWithAttachmentHelper.GetFileBy(id);
    }

    public void UpdateFile(AttachedFileStore file)
    {
      EntityWithAttachmentHelper.UpdateFile(file);
    }

    public void DetachFile(long id)
    {
      EntityWithAttachmentHelper.DetachFile(id);
    }

    public void DetachFile(AttachedFileStore file)
    {
      EntityWithAttachmentHelper.DetachFile(file);
    }

   
  }
}
