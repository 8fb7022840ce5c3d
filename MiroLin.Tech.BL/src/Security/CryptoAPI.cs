using System;
using System.Linq;
using System.Security.Cryptography;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>A key derived from a password: Key for AES, HmacKey for HMAC-SHA512 signatures.</summary>
    public class CryptoAPIKey
    {
        public byte[] Key { get; set; }
        public byte[] HmacKey { get; set; }
    }

    /// <summary>
    /// AES-CBC encryption (random IV first) and HMAC-SHA512 signatures (64 bytes appended). A key id is the salt the
    /// key was derived with, signed with the key: CreateSigned(key.HmacKey, salt).
    /// </summary>
    public static class CryptoAPI
    {
        private const int HashSize = 64, IvSize = 16;

        public static CryptoAPIKey DeriveKey(string password, byte[] salt)
        {
            using (var kdf = new Rfc2898DeriveBytes(password, salt, 10000))
                return new CryptoAPIKey { Key = kdf.GetBytes(32), HmacKey = kdf.GetBytes(HashSize) };
        }

        public static byte[] CreateSigned(byte[] hmacKey, byte[] data) => data.Concat(Hash(hmacKey, data, data.Length)).ToArray();

        public static bool VerifySigned(byte[] hmacKey, byte[] signed)
        {
            if (signed == null || signed.Length < HashSize) return false;
            var hash = Hash(hmacKey, signed, signed.Length - HashSize);
            var diff = 0;
            for (var i = 0; i < HashSize; i++) diff |= hash[i] ^ signed[signed.Length - HashSize + i];
            return diff == 0;
        }

        public static bool IsPasswordMatchingToKey(string password, byte[] encryptedKeyId) =>
            encryptedKeyId != null && encryptedKeyId.Length > HashSize
            && VerifySigned(DeriveKey(password, encryptedKeyId.Take(encryptedKeyId.Length - HashSize).ToArray()).HmacKey, encryptedKeyId);

        public static byte[] EncryptData(byte[] data, byte[] key)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                using (var enc = aes.CreateEncryptor())
                    return aes.IV.Concat(enc.TransformFinalBlock(data, 0, data.Length)).ToArray();
            }
        }

        /// <summary>Null when the key is wrong.</summary>
        public static byte[] DecryptData(byte[] data, byte[] key) => Decrypt(data, 0, data.Length, key);

        /// <summary>plainPrefix + encrypted data, signed as a whole.</summary>
        public static byte[] EncryptData(byte[] data, CryptoAPIKey key, byte[] plainPrefix = null) =>
            CreateSigned(key.HmacKey, (plainPrefix ?? new byte[0]).Concat(EncryptData(data, key.Key)).ToArray());

        /// <summary>Null when the data was changed or the key is wrong; the first plainPrefixLength bytes are not returned.</summary>
        public static byte[] DecryptData(byte[] data, CryptoAPIKey key, int plainPrefixLength = 0) =>
            VerifySigned(key.HmacKey, data) ? Decrypt(data, plainPrefixLength, data.Length - HashSize - plainPrefixLength, key.Key) : null;

        private static byte[] Hash(byte[] hmacKey, byte[] data, int count)
        {
            using (var hmac = new HMACSHA512(hmacKey))
                return hmac.ComputeHash(data, 0, count);
        }

        private static byte[] Decrypt(byte[] data, int offset, int count, byte[] key)
        {
            if (data == null || count < IvSize) return null;
            try
            {
                using (var aes = Aes.Create())
                {
                    aes.Key = key;
                    aes.IV = data.Skip(offset).Take(IvSize).ToArray();
                    using (var dec = aes.CreateDecryptor())
                        return dec.TransformFinalBlock(data, offset + IvSize, count - IvSize);
                }
            }
            catch (CryptographicException) { return null; }
        }
    }
}
