/*
 * Holds a stored file's metadata and bytes, kept encrypted with the key from ICryptoAPI when
 * IsEncrypted is set. SetContent encrypts according to the flag as it stands at the call, so the
 * flag must be settled first. GetContentPrepared reverses this on read. A missing key or a failed
 * decryption surfaces as FileContentEncryptionException.
 */
using System;
using System.Linq;
using System.Web;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.Attachments.FileTypes;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

namespace MiroLin.Tech.BL
{
    /// <summary>
    /// Thrown when the key can't be obtained or decryption returns null.
    /// </summary>
    public class FileContentEncryptionException : Exception
    {
        public FileContentEncryptionException(string message) : base(message) { }
    }

    /// <summary>A stored file; its content is encrypted with the file store key (ICryptoAPI) when IsEncrypted.</summary>
    [ClassId("A251FB0A-70CC-41AD-8665-76F4145EB66E")]
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class AttachedFileStore : EntityVersioned<long>
    {
        /// <summary>Built-in password of the file store key.</summary>
        public const string KEY = "E3F0B6A2-5C71-4D98-A1B4-7D2C9E8F6031";

        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual AttachmentType Type { get; set; }
        public virtual AttachmentRole Role { get; set; }
        public virtual long FileSize { get; set; }
        public virtual DateTime? LastModifiedDateTime { get; set; }
        public virtual DateTime AttacheDateTime { get; set; }
        public virtual bool IsDraft { get; set; }
        /// <summary>
        /// New records default to encrypted; changing the flag after SetContent does not re-encode
        /// the stored bytes.
        /// </summary>
        public virtual bool IsEncrypted { get; set; } = true;
        public virtual byte[] Content { get; set; }

        /// <summary>A posted file not yet read into Content.</summary>
        [SkipPropertyInMapping]
        public virtual HttpPostedFileBase File { get; set; }

        /// <summary>
        /// The flag is cleared before storing, so GetContentPrepared later returns these bytes as
        /// they are.
        /// </summary>
        public virtual void SetContentWithoutEncryption(byte[] data)
        {
            IsEncrypted = false;
            Content = data;
        }

        /// <summary>
        /// With IsEncrypted true the ciphertext is stored; otherwise the raw bytes are stored.
        /// </summary>
        public virtual void SetContent(byte[] data) => Content = IsEncrypted ? CryptoAPI.EncryptData(data, GetKey()) : data;

        /// <summary>
        /// Null content is returned as null without fetching the key.
        /// </summary>
        public virtual byte[] GetContentPrepared() =>
            !IsEncrypted || Content == null ? Content
            : CryptoAPI.DecryptData(Content, GetKey()) ?? throw new FileContentEncryptionException(SR.FileCryptoKeyGettingFailed);

        /// <summary>True when the content matches every file type registered under the name of Type.</summary>
        public virtual bool IsValidContent() =>
            IocContainer.GetAll<IFileType>().Where(t => t.Name == Type?.Name).All(t => t.DoesMatchWith(GetContentPrepared()));

        /// <summary>
        /// The key is fetched from the container on each call; a null key throws instead of passing
        /// null to CryptoAPI.
        /// </summary>
        private static CryptoAPIKey GetKey() =>
            IocContainer.Get<ICryptoAPI>().GetKey() ?? throw new FileContentEncryptionException(SR.FileCryptoKeyGettingFailed);
    }
}
