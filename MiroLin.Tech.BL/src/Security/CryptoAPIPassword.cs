using MiroLin.BL;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    /// The password that protects the file-store encryption key (not stored): a new one tells whether the key in use
    /// is still protected by the built-in default password.
    /// </summary>
    [NonMapped]
    public class CryptoAPIPassword : Entity<int>
    {
        public virtual bool IsDefaultPassword { get; set; } =
            CryptoAPI.IsPasswordMatchingToKey(AttachedFileStore.KEY.ToString(), IocContainer.Get<IFileAttachmentHelper>().EncryptedKeyID);
    }
}
