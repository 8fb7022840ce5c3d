using System;
using System.Data;
using System.Data.Common;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using Microsoft.Data.SqlClient;

namespace MiroLin.BL.DB
{
    /// <summary>
    /// Builds and runs scripts that create, fill, index and drop local or global temp tables.
    /// </summary>
    public class TempTablesManager
    {
        #region Public constants

        /// <summary>
        /// Computed once from IsGlobalTemp: "##" for global, "#" for session-local.
        /// </summary>
        public static readonly string TEMP_PREFIX = IsGlobalTemp ? "##" : "#";

        #endregion Public constants

        //--------------------------------------------------------------------------
        // TEMP TABLES
        //--------------------------------------------------------------------------
        
        public static bool IsGlobalTemp => false;

        /// <summary>
        /// Возвращает признак, является ли таблица темповой
        /// </summary>
        /// <param name="tablename"></param>
        /// <returns></returns>
        public static bool IsTempTable(string tablename) => !String.IsNullOrEmpty(tablename) && (tablename.StartsWith(TEMP_PREFIX, StringComparison.InvariantCulture)
                                                                                                  || tablename.StartsWith("#", StringComparison.InvariantCulture)
                                                                                                  || tablename.StartsWith("##", StringComparison.InvariantCulture));

        /// <summary>
        /// Возвращает базовое имя темповой таблицы. Если имя передано в качестве параметра, и это
        /// не имя темповой таблицы - работа прекращается и возвращается первоначальное имя.
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static string GetTempTableBaseName(string tableName)
        {
            if (!IsTempTable(tableName))
            {
                return tableName;
            }
            // Removes exactly TEMP_PREFIX characters, so with prefix "#" the name "##x" becomes
            // "#x".
            return tableName?.Substring(TEMP_PREFIX.Length);
        }

        /// <summary>
        /// Возвращает имя темповой таблици. Если имя передано в качестве параметра, и это
        /// является именем темповой таблицы - работа прекращается и возвращается первоначальное имя.
        /// </summary>
        /// <param name="tableName">Базовое имя темповой таблицы</param>
        /// <returns></returns>
        public static string GetTempTableName(string tableName)
        {
            if (!IsTempTable(tableName))
            {
                // A name that is already a temp-table name is returned unchanged, so the call can
                // be repeated without harm.
                return TEMP_PREFIX + tableName;
            }
            return tableName;
        }

        /// <summary>
        /// Создает и возвращает имя темповой таблицы с произвольной последовательностью символов
        /// </summary>
        /// <returns></returns>
        public static string GetRandomTempTableBaseName() => Guid.NewGuid().ToString().Replace("-", "_") + "_temp";

        /// <summary>
        /// Создает и возвращает имя темповой таблицы с произвольной последовательностью символов
        /// </summary>
        /// <returns>Имя таблицы</returns>
        public static string GetRandomTempTableName() => TEMP_PREFIX + GetRandomTempTableBaseName();

        #region Create temp table from select

        /// <summary>
        /// Создаёт темповую таблицу с именем baseName из запроса selectSql
        /// </summary>
        /// <param name="selectSql">Запрос-источник для темповой таблицы</param>
        /// <param name="baseName">Желательное базовое имя темповой таблицы.
        /// Если такое имя существует - в конец имени будет добавлено случайное число</param>
        /// <returns>Имя созданной таблицы</returns>
        public string CreateTempTableFromSelect(string selectSql, string baseName, bool noInProcessing = true)
        {
            return CreateTempTableFromSelectEx(selectSql, baseName, noInProcessing).TableName;
        }

        /// <summary>
        /// Создаёт темповую таблицу с именем baseName из запроса selectSql
        /// </summary>
        /// <param name="selectSql">Запрос-источник для темповой таблицы</param>
        /// <param name="baseName">Желательное базовое имя темповой таблицы.
        /// Если такое имя существует - в конец имени будет добавлено случайное число</param>
        /// <returns>Имя созданной таблицы</returns>
        public TempTblRes CreateTempTableFromSelectEx(string selectSql, string baseName, bool noInProcessing = true)
        {
            // baseName is used as is; no check for an existing table is made here.
            string tableName = TEMP_PREFIX + baseName;
            string sql =
                (noInProcessing ? SqlInStatementHelper.NO_IN_PROCESSING_SUFFIX : string.Empty) +
                "SELECT TT.* INTO " + tableName + " FROM ( " + selectSql + " ) AS TT";
            var iModelHlpr = IocContainer.Get<IModelHelper>();
            int rowsAffected = iModelHlpr.ExecuteSQL(sql, true);
            return new TempTblRes(tableName,rowsAffected);
        }

        //--------------------------------------------------------------------------

        /// <summary>
        /// Создаёт или вставляет темповую таблицу из запроса selectSql в таблицу с именем baseTablename
        /// </summary>
        /// <param name="selectSql">Запрос-источник для темповой таблицы</param>
        /// <param name="baseTablename">Желательное базовое имя темповой таблицы.
        /// Если таблица уже существует и является темповой - данные просто добавляются в конец таблицы 
        /// (INSERT), иначе таблица создаётся, как если бы был вызван метод CreateTempTableFromSelect
        /// </param>
        /// <param name="noInProcessing"> </param>
        /// <returns>Имя созданной таблицы</returns>
        public string CreateOrInsertTmpTableFromSelect(string selectSql, string baseTablename, bool noInProcessing = true)
        {
            return CreateOrInsertTmpTableFromSelectEx(selectSql, baseTablename, noInProcessing).TableName;
        }

        /// <summary>
        /// Создаёт или вставляет темповую таблицу из запроса selectSql в таблицу с именем baseTablename
        /// </summary>
        /// <param name="selectSql">Запрос-источник для темповой таблицы</param>
        /// <param name="baseTablename">Желательное базовое имя темповой таблицы.
        /// Если таблица уже существует и является темповой - данные просто добавляются в конец таблицы 
        /// (INSERT), иначе таблица создаётся, как если бы был вызван метод CreateTempTableFromSelect
        /// </param>
        /// <param name="noInProcessing"> </param>
        /// <returns>Имя созданной таблицы</returns>
        public TempTblRes CreateOrInsertTmpTableFromSelectEx(string selectSql, string baseTablename, bool noInProcessing = true)
        {
            if (baseTablename == null)
            {
                throw new ArgumentNullException("baseTablename");
            }

            var iModelHlpr = IocContainer.Get<IModelHelper>();
            // An existing temp-table name means an append with INSERT; any other name creates a
            // new table through SELECT INTO.
            if (baseTablename.StartsWith(TEMP_PREFIX, StringComparison.InvariantCulture))
            {
                selectSql =
                    (noInProcessing ? SqlInStatementHelper.NO_IN_PROCESSING_SUFFIX : string.Empty) +
                    " INSERT INTO " + baseTablename + " " + selectSql;

                var rowsAffected = iModelHlpr.ExecuteSQL(selectSql, noInProcessing);
                return new TempTblRes(baseTablename, rowsAffected);
            }
            else
            {
                // noInProcessing is passed through, so the caller's choice is kept.
                return CreateTempTableFromSelectEx(selectSql, baseTablename, noInProcessing);
            }
        }
        #endregion Create temp table from select

        //--------------------------------------------------------------------------

        //--------------------------------------------------------------------------

        #region Create indexes for temp table

        /// <summary>
        /// Создает индекс по переданному списку для по указанной таблице.
        /// Индекс будет создан в темповой БД и будет доступен для вычислений.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="indexSuffix">Произвольный текст, для уникализации индекса</param>
        /// <param name="searchColumnsList"></param>
        /// <param name="includeColumnsList"></param>
        public void CreateIndexForTempTable(string tableName, string indexSuffix,
                                            string searchColumnsList, string includeColumnsList, bool isUnique = false)
        {
            if (tableName == null)
            {
                throw new ArgumentNullException("tableName");
            }
            // Only names that start with TEMP_PREFIX are accepted for indexing.
            CheckTablename(tableName);

            var iModelHlpr = IocContainer.Get<IModelHelper>();
            var script =
                SqlInStatementHelper.NO_IN_PROCESSING_SUFFIX +
                GetCreateIndexForTempTableScript(tableName, indexSuffix, searchColumnsList, includeColumnsList, isUnique);
            iModelHlpr.ExecuteScripts(new[] { script }, false, false);
        }

        #endregion Create indexes for temp table

        #region Drop temp table

        /// <summary>
        /// Удаляет указанную темповую таблицу
        /// </summary>
        /// <param name="tableName">Имя таблицы</param>
        /// <param name="ignoreErrors">true - не выбрасывать исключение при ошибке удаления</param>
        public void DropTempTable(string tableName, bool ignoreErrors = false)
        {
            // Names that are not temp tables are ignored silently, so this method never drops a
            // permanent table.
            if (!IsTempTable(tableName))
            {
                return;
            }
            var script = SqlInStatementHelper.NO_IN_PROCESSING_SUFFIX + " DROP TABLE " + tableName;
            IocContainer.Get<IModelHelper>().ExecuteScripts(new[] { script }, ignoreErrors, false);
        }

        #endregion Drop temp table

        //--------------------------------------------------------------------------

        #region Utils

        public static string GetCreateTableWithOneColScript(string baseTableName, System.Type colType, string colName)
        {
            var dbType = SqlHelper.GetDbType(colType);
            // NVarChar is given length 400 so that the primary-key index stays within SQL Server's
            // index key size limit.
            var defStr = dbType.ToStringEnum() + (dbType == SqlDbType.NVarChar ? " (400)" : "");
            var tableName = GetTempTableName(baseTableName);
            // The primary key also makes every inserted value unique, so the values must be
            // distinct.
            return "create table " + tableName + " (" + colName + " " + defStr + " primary key);";
        }

        public static string GetInsertScript(string baseTableName, string value)
        {
            var tableName = GetTempTableName(baseTableName);
            // Relies on a database function SplitString that returns a column named value; quotes
            // are doubled to keep the literal valid.
            return "insert into " + tableName + " select value from SplitString('" + value?.Replace("'", "''") + "', ',');";
        }

        /// <summary>
        /// Создает скрипт для создания индекса для указанной таблицы.
        /// Будет работать только для темповых таблиц, если перейти на честные таблицы (без гуид) - 
        /// будет сделано все как надо
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="indexSuffix">Произвольный текст, для уникализации индекса</param>
        /// <param name="searchColumnsList"></param>
        /// <param name="includeColumnsList"></param>
        public static string GetCreateIndexForTempTableScript(string tableName, string indexSuffix,
                                                              string searchColumnsList,
                                                              string includeColumnsList, bool isUnique = false)
        {
            if (searchColumnsList == null)
            {
                throw new ArgumentNullException("searchColumnsList");
            }

            tableName = GetTempTableName(tableName);

            // The prefix characters are removed, since '#' is not allowed in an index name; with
            // no suffix given, a Guid makes the name unique.
            var indexName = "i_" + (tableName + "_" +
                    (string.IsNullOrEmpty(indexSuffix) ? Guid.NewGuid().ToString().Replace("-", "") : indexSuffix))
                .Replace(TEMP_PREFIX, ""); //Потенциально возможно дублирование - если имя таблицы с учетом Guid превысит длину имени индекса.

            var sb = PooledStringBuilder.Get(512);

            sb.Append("CREATE ")
                .Append(isUnique ? "UNIQUE" : "")
                .Append(" NONCLUSTERED INDEX ").Append(indexName)
                .Append(" ON ").Append(tableName)
                .Append('(').Append(searchColumnsList.TrimEnd(new[] { ' ', ',' })).Append(')');
            if (!string.IsNullOrEmpty(includeColumnsList))
            {
                sb.Append(" INCLUDE(").Append(includeColumnsList.TrimEnd(new[] { ' ', ',' })).Append(')');
            }
            sb.Append(" WITH (SORT_IN_TEMPDB=ON, FILLFACTOR=100, ONLINE=OFF);");

            // Returns the builder to the pool, so sb must not be used after this call.
            return PooledStringBuilder.GetStringAndRelease(sb);
        }

        /// <summary>
        /// Проверяет, что таблица временная. Если нет - выбрасывает исключение.
        /// </summary>
        /// <param name="tableName"></param>
        private static void CheckTablename(string tableName)
        {
            if (!(tableName.StartsWith(TEMP_PREFIX, StringComparison.InvariantCulture)))
            {
                throw new BLException("Table '" + tableName + "' is not a temporary table!");
            }
        }

        #endregion Utils
    }
}
