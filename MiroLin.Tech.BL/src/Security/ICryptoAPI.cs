namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    ///     Интерфейс работы с ключом шифрования
    /// </summary>
    public interface ICryptoAPI
    {
        /// <summary>
        ///     Получить идентификатор ключа [в БД]
        /// </summary>
        byte[] EncryptedKeyID { get; set; }

        /// <summary>
        ///     Получить ключ из реестра
        /// </summary>
        /// <returns> Объект ключа </returns>
        CryptoAPIKey GetKey();

        /// <summary>
        ///     Сохранить ключ в реестр
        /// </summary>
        void StoreKey(CryptoAPIKey key, string salt = null);

        /// <summary>
        ///     Проверить ключ из реестра на соответствие с ключом из БД,
        /// при несоответствии (ошибки чтения, или новый ключ) запись ключа из БД в реестр 
        /// </summary>
        /// <param name="currentDBKeyID">
        ///     Текущий ключ из БД
        /// </param>
        /// <param name="saveAsCurrentDBKeyIDIfChanged">
        ///     Запись ключа (currentKey) как ключа из БД, 
        /// (записанный ключ будет виден в аргументе currentKey)
        /// </param>
        /// <param name="currentDBKey">
        ///     КЛюч БД
        /// </param>
        void CheckKeyId(ref byte[] currentDbKeyId, bool saveAsCurrentDbKeyIdIfChanged, CryptoAPIKey currentDbKey);
    }
}
