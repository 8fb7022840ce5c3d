using System;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.Win32;
using MiroLin.BL;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools.WinServiceHostTools;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>The id of the file store's key (the salt it was derived with, signed with it), kept in the database on the public
    /// profile; internal: no screen shows it.</summary>
    public class FileStoreKeyIdSetting : BaseSetting<string>
    {
        public FileStoreKeyIdSetting() : base(new Guid("5A86DA45-BB60-435C-88FD-6CA9C4188D63"), SettingDefLevel.Global, true) { }

        public override string DefaultValue => null;
        public override string ValueFromString(string str) => str;
    }

    /// <summary>
    /// The file store's key in the registry of the machine's user (HKEY_CURRENT_USER\Software\SAGE\FileStoreKey: the AES key,
    /// the HMAC key and the salt), its id in the database (FileStoreKeyIdSetting): a key that doesn't match the database's
    /// id is not the key of this database's files.
    /// </summary>
    public class CryptoAPIService : ICryptoAPI
    {
        private const string RegistryPath = @"Software\" + AppConfigHelper.COMPANY + @"\FileStoreKey";
        private const int HashSize = 64;

        private static FileStoreKeyIdSetting Setting => IocContainer.Get<FileStoreKeyIdSetting>();

        public byte[] EncryptedKeyID
        {
            get
            {
                var id = Setting.GetValueFor(IocContainer.Get<IUserProfileRepository>().GetPublicProfile());
                return string.IsNullOrEmpty(id) ? null : Convert.FromBase64String(id);
            }
            set => Setting.SetValueFor(value == null ? null : Convert.ToBase64String(value), SettingDefLevel.Global);
        }

        public CryptoAPIKey GetKey()
        {
            var key = ReadKey(out var salt);
            var id = EncryptedKeyID;
            return key != null && id != null && id.Take(id.Length - HashSize).SequenceEqual(salt) && CryptoAPI.VerifySigned(key.HmacKey, id) ? key : null;
        }

        public void StoreKey(CryptoAPIKey key, string salt = null)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            var saltBytes = salt != null ? Convert.FromBase64String(salt) : NewSalt();
            WriteKey(key, saltBytes);
            EncryptedKeyID = CryptoAPI.CreateSigned(key.HmacKey, saltBytes);
        }

        public void CheckKeyId(ref byte[] currentDbKeyId, bool saveAsCurrentDbKeyIdIfChanged, CryptoAPIKey currentDbKey)
        {
            var key = ReadKey(out var salt);
            if (key != null && currentDbKeyId != null && CryptoAPI.VerifySigned(key.HmacKey, currentDbKeyId)
                && currentDbKeyId.Take(currentDbKeyId.Length - HashSize).SequenceEqual(salt))
                return;
            if (currentDbKey == null) return;
            var dbSalt = currentDbKeyId != null && currentDbKeyId.Length > HashSize ? currentDbKeyId.Take(currentDbKeyId.Length - HashSize).ToArray() : NewSalt();
            WriteKey(currentDbKey, dbSalt);
            if (!saveAsCurrentDbKeyIdIfChanged) return;
            currentDbKeyId = CryptoAPI.CreateSigned(currentDbKey.HmacKey, dbSalt);
            EncryptedKeyID = currentDbKeyId;
        }

        private static byte[] NewSalt()
        {
            var salt = new byte[16];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
            return salt;
        }

        /// <summary>The key kept in the registry; null when there is none or it can't be read.</summary>
        private static CryptoAPIKey ReadKey(out byte[] salt)
        {
            salt = null;
            try
            {
                using (var reg = Registry.CurrentUser.OpenSubKey(RegistryPath))
                {
                    if (!(reg?.GetValue("Key") is byte[] k) || !(reg.GetValue("HmacKey") is byte[] h) || !(reg.GetValue("Salt") is byte[] s))
                        return null;
                    salt = s;
                    return new CryptoAPIKey { Key = k, HmacKey = h };
                }
            }
            catch (Exception e) when (e is System.Security.SecurityException || e is UnauthorizedAccessException || e is System.IO.IOException)
            {
                return null;
            }
        }

        private static void WriteKey(CryptoAPIKey key, byte[] salt)
        {
            using (var reg = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                reg.SetValue("Key", key.Key, RegistryValueKind.Binary);
                reg.SetValue("HmacKey", key.HmacKey, RegistryValueKind.Binary);
                reg.SetValue("Salt", salt, RegistryValueKind.Binary);
            }
        }
    }
}
