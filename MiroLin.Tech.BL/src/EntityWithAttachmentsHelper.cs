/*
 * A new file saved through UpdateFile becomes a draft stamped with its attach time.
 * AttachFilesToEntity later clears the draft flag of the files an entity links and returns the
 * links its previous version lost. TryCreateFileStoreKey replaces the file key and keeps the
 * replaced one in _oldKey, which ReEncryptFilesWithNewKey uses to read the files written under it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using MiroLin.BL;
using MiroLin.BL.Logging;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL
{
    /// <summary>Stores the files attached to entities (links of type TWithAttachment) and the key they are encrypted with.</summary>
    public class EntityWithAttachmentsHelper<TWithAttachment> : IEntityWithAttachmentsHelper<TWithAttachment>
        where TWithAttachment : class, IEntityWithAttachment<AttachedFileStore>, new()
    {
        /// <summary>
        /// Each service is held as a Lazy, so it is resolved only when a member first reads it;
        /// Dispose sets these fields to null, so no member can be used afterwards.
        /// </summary>
        private Lazy<ISessionHelper> _sessionHelper;
        private Lazy<IRepository<AttachedFileStore, long>> _fileStoreRepository;
        private Lazy<IRepository<AttachmentRole, short>> _attachRoleReposotiry;
        private Lazy<IRepository<AttachmentType, short>> _attachTypeReposotiry;
        private Lazy<ICryptoAPI> _cryptoAPI;
        private Lazy<ILogHelper> _logHelper;

        /// <summary>The logger of the concrete helper.</summary>
        protected Castle.Core.Logging.ILogger Log => _logHelper.Value.Log(GetType());
        /// <summary>
        /// The key in force before the last key change; TryCreateFileStoreKey sets it and
        /// ReEncryptFilesWithNewKey reads it. It stays null until a change replaces an existing
        /// key.
        /// </summary>
        private CryptoAPIKey _oldKey;

        public EntityWithAttachmentsHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IRepository<AttachedFileStore, long>> fileStoreRepository,
            Lazy<IRepository<AttachmentRole, short>> attachRoleReposotiry, Lazy<IRepository<AttachmentType, short>> attachTypeReposotiry,
            Lazy<ICryptoAPI> cryptoAPI, Lazy<ILogHelper> logHelper)
        {
            _sessionHelper = sessionHelper;
            _fileStoreRepository = fileStoreRepository;
            _attachRoleReposotiry = attachRoleReposotiry;
            _attachTypeReposotiry = attachTypeReposotiry;
            _cryptoAPI = cryptoAPI;
            _logHelper = logHelper;
        }

        protected ISessionHelper SessionHelper => _sessionHelper.Value;
        protected IRepository<AttachedFileStore, long> FileStoreRepository => _fileStoreRepository.Value;
        protected IRepository<AttachmentRole, short> AttachRoleReposotiry => _attachRoleReposotiry.Value;
        protected IRepository<AttachmentType, short> AttachTypeReposotiry => _attachTypeReposotiry.Value;
        protected ICryptoAPI CryptoAPIService => _cryptoAPI.Value;

        /// <summary>
        /// This is null while no file key is stored; TryCreateFileStoreKey then skips the
        /// old-password check and has no old key to re-encrypt from.
        /// </summary>
        public byte[] EncryptedKeyID => CryptoAPIService.EncryptedKeyID;

        public AttachedFileStore GetFileBy(long id) => FileStoreRepository.Get(id);

        public AttachmentRole GetRoleById(short id) => AttachRoleReposotiry.Get(id);

        public AttachmentType GetTypeById(short id) => AttachTypeReposotiry.Get(id);

        public void UpdateFile(AttachedFileStore file)
        {
            // Only a file not yet saved gets its attach time and the draft flag; an existing file
            // keeps both and only gets a new modification time.
            if (file.IsTransient()) { file.AttacheDateTime = DateTime.Now; file.IsDraft = true; }
            file.LastModifiedDateTime = DateTime.Now;
            FileStoreRepository.Update(file);
        }

        public void DetachFile(long id) => DetachFile(GetFileBy(id));

        public void DetachFile(AttachedFileStore file)
        {
            if (file != null) FileStoreRepository.Delete(file);
        }

        /// <summary>Links the draft files of the entity to it (no longer drafts); returns the links the previous version had and this one lost (the caller deletes them).</summary>
        public virtual IReadOnlyList<TWithAttachment> AttachFilesToEntity(IEntityWithAttachments<TWithAttachment> entity, IEntityWithAttachments<TWithAttachment> prevVerEntity)
        {
            // Links without a stored file are left out, both here and in the returned list; a null
            // entity or a null file list counts as no files.
            var files = entity?.Files?.Where(f => f.FileStore != null).ToList() ?? new List<TWithAttachment>();
            foreach (var f in files.Where(f => f.FileStore.IsDraft))
            {
                f.FileStore.IsDraft = false;
                FileStoreRepository.Update(f.FileStore);
            }
            // Example: the entity links files 1 and 2, and the previous version links 2 and 3;
            // only the link to file 3 is returned.
            var kept = new HashSet<long>(files.Select(f => f.FileStore.Id));
            return prevVerEntity?.Files?.Where(f => f.FileStore != null && !kept.Contains(f.FileStore.Id)).ToList() ?? new List<TWithAttachment>();
        }

        public void DeleteAttachments(IList<AttachedFileStore> filesToDelete)
        {
            foreach (var file in filesToDelete) DetachFile(file);
        }

        public void StoreKey(CryptoAPIKey key, string salt = null) => CryptoAPIService.StoreKey(key, salt);

        /// <summary>Replaces the file key by one made from newPassword (oldPassword must match the current key) and re-encrypts the files with it;
        /// a missing password is refused with its message.</summary>
        public bool TryCreateFileStoreKey(string oldPassword, string newPassword, string newSalt, out string message)
        {
            // Once a key exists, the old password must be given and must match it; this check runs
            // before anything is changed.
            if (EncryptedKeyID != null && (oldPassword == null || !CryptoAPI.IsPasswordMatchingToKey(oldPassword, EncryptedKeyID)))
            {
                message = SR.InvalidPassword;
                return false;
            }
            if (string.IsNullOrEmpty(newPassword))
            {
                message = SR.PasswordTooShort;
                return false;
            }
            // Without a salt from the caller, 16 random bytes are drawn; a given salt must be
            // Base64, or Convert.FromBase64String throws before the key is touched.
            var salt = newSalt != null ? Convert.FromBase64String(newSalt) : new byte[16];
            if (newSalt == null) using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
            // The old key has to be read before StoreKey replaces it; otherwise the files
            // encrypted under it could no longer be decrypted.
            _oldKey = EncryptedKeyID == null ? null : CryptoAPIService.GetKey();
            StoreKey(CryptoAPI.DeriveKey(newPassword, salt), Convert.ToBase64String(salt));
            // On success, the message is the number of re-encrypted files, for example "0" when no
            // key existed before.
            message = ReEncryptFilesWithNewKey().ToString();
            return true;
        }

        /// <summary>Re-encrypts with the current key the files the previous key (of the last key change) can read; returns their count.</summary>
        public int ReEncryptFilesWithNewKey()
        {
            if (_oldKey == null) return 0;
            int count = 0;
            // Every encrypted file with content is loaded at once, and the files are then
            // re-encrypted one by one.
            foreach (var file in FileStoreRepository.Queryable.Where(f => f.IsEncrypted && f.Content != null).ToList())
            {
                var data = CryptoAPI.DecryptData(file.Content, _oldKey);
                // Files that the old key cannot read are skipped and not counted.
                if (data == null) continue;
                file.SetContent(data);
                FileStoreRepository.Update(file);
                count++;
            }
            return count;
        }

        public virtual void Dispose()
        {
            _sessionHelper = null;
            _fileStoreRepository = null;
            _attachRoleReposotiry = null;
            _attachTypeReposotiry = null;
            _cryptoAPI = null;
            _logHelper = null;
        }
    }
}
