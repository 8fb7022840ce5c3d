using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL
{
    /// <summary>
    /// File-store helper that also owns the encryption key lifecycle; EncryptedKeyID identifies the
    /// key currently stored.
    /// </summary>
    public interface IFileAttachmentHelper : IBaseAttachmentHelper<AttachedFileStore>
    {
        byte[] EncryptedKeyID { get; }

        /// <summary>
        /// Roles and types are looked up by short ids.
        /// </summary>
        AttachmentRole GetRoleById(short id);
        AttachmentType GetTypeById(short id);

        /// <summary>
        /// Метод создает зашифрованный ключ с помощью скрипта (сценарий сложный)
        /// Ставит все файлы на то, чтобы они были перешифрованы новыми ключами при первой же возможности.
        /// </summary>
        bool TryCreateFileStoreKey(string oldPassword, string newPassword, string newSalt, out string message);

        /// <summary>
        /// Метод отвечает за сохранение зашифрованного ключа CryptoAPIKey (а также Salt)
        /// </summary>
        void StoreKey(CryptoAPIKey key, string salt = null);

        /// <summary>
        /// Метод запускает перешифровку файлов, которые уже зашифрованы одним (не последним) ключом.
        /// </summary>
        int ReEncryptFilesWithNewKey();
    }
}
