using MiroLin.Tech.BL.Attachments;
using System;

namespace MiroLin.Tech.BL
{
    /// <summary>
    /// Stored as a byte, so adding members only at the end keeps the existing stored values.
    /// EncryptedWithOldKey marks files that ReEncryptFilesWithNewKey still has to process.
    /// </summary>
    public enum AttachedFileStoreEncryptionState : byte
    {
        ContentUndefined,
        Corrupted,
        NotForEncryption,
        KeyStore,
        StillNotEncrypted,
        EncryptedWithOldKey,
        EncryptedWithLastKey,
    }

    /// <summary>
    /// Disposable, so callers should release helpers with using.
    /// </summary>
    public interface IBaseAttachmentHelper<T> : IDisposable where T : AttachedFileStore
    {
        /// <returns>Файл по указанной идентификации</returns>
        T GetFileBy(long id);
        /// <summary>
        /// Позволяет обновить файл в бд.
        /// </summary>
        void UpdateFile(T file);
        /// <summary>
        /// Открепляет файл от союзной сущности (чтобы файл не удалился при удалении владельца)
        /// </summary>
        /// <param name="id"></param>
        void DetachFile(long id);
        /// <summary>
        /// Открепляет файл от союзной сущности (чтобы файл не удалился при удалении владельца)
        /// </summary>
        void DetachFile(T file);
    }
}
