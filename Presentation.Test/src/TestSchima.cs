using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Mapping;
using NHibernate.Persister.Entity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Logging;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Queuing;
using MiroLin.BL.Security;
using MiroLin.BL.UDF;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.Worker;
using Presentation.Test.PrintExcel;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Configuration = NHibernate.Cfg.Configuration;
using ForeignKey = NHibernate.Mapping.ForeignKey;

namespace Presentation.Test
{
    [TestClass]
    [Guid("F984AC5E-1A2D-4130-B4E5-3833F166B324")]
    [Serializable()]
    public class TestSchima
    {
        private static Castle.Core.Logging.ILogger _logger;
        public static Castle.Core.Logging.ILogger Logger => _logger ?? (_logger = LogTools.GetCurrentClassLogger());

        [TestMethod]
        public void __ReconfigureTestDb()
        {
            ReCreateTestDB(false, false);
        }

        [TestMethod]
        public void __ReconfigureEmptyDb()
        {
            ReCreateTestDB(true);
        }

        [TestMethod]
        public void __ReconfigureUITestDb()
        {
            ReCreateUITestDB();
        }

        //==============================================================================
        // DO NOT USE IN TESTS: only from CI/CD or MSBuild as part of Build action
        //==============================================================================
        public static void ReCreateTestDB_MSBuild()
        {
            // This runs the rebuild in the separate Worker.DbSchema.exe process with a limit
            // argument of 20, instead of in the calling process.
            WorkerManager.RunWorker("Worker.DbSchema.exe", new DbSchemaWorkerData { Type = DbSchemaWorkerDataType.ReCreateTestDB }, Logger, 20);
        }

        //==============================================================================
        // DO NOT USE IN TESTS: only from CI/CD or MSBuild as part of Build action
        //==============================================================================
        public static void ReCreateEmptyDB_MSBuild()
        {
            WorkerManager.RunWorker("Worker.DbSchema.exe", new DbSchemaWorkerData { Type = DbSchemaWorkerDataType.ReCreateEmptyDB }, Logger, 20);
        }

        //==============================================================================
        // DO NOT USE IN TESTS: only from CI/CD or MSBuild as part of Build action
        //==============================================================================
        public static void ReCreateUITestDB_MSBuild()
        {
            WorkerManager.RunWorker("Worker.DbSchema.exe", new DbSchemaWorkerData { Type = DbSchemaWorkerDataType.ReCreateUITestDB }, Logger, 20);
        }

        //==============================================================================
        // DO NOT USE IN TESTS: only from CI/CD or MSBuild as part of Build action
        //==============================================================================
        [TestMethod]
        public void _TestCreateSchema()
        {
            IModelHelper model = IocContainer.Get<IModelHelper>();
            var scriptCmdList = new List<string>();

            ISessionHelper ses = IocContainer.Get<ISessionHelper>();
            string[] fileList = model.GetCreateSchemaScript(ses);
            foreach (var cmd in fileList)
            {
                scriptCmdList.Add(cmd);
                // A GO line follows each command so that the file can run as separate batches in
                // sqlcmd or SSMS.
                scriptCmdList.Add("GO");
            }
            // File.WriteAllLines does not create folders, so C:\Temp must already exist.
            File.WriteAllLines(@"C:\Temp\1.sql", scriptCmdList);

            fileList = model.GetDropSchemaScript(ses);
            File.WriteAllLines(@"C:\Temp\3.sql", fileList);
        }

        //==============================================================================
        // DO NOT USE IN TESTS: only from CI/CD or MSBuild as part of Build action
        //==============================================================================
        [TestMethod]
        public void TestPolpulateProblemDomainData()
        {
            DBInitializerTHTests.PolpulateProblemDomainData();
        }

        public void OnCreateSchema(DbConnection connection, dynamic xcsLog4netLogger, string localeForDataInit = "en-US")
        {
            WorkerManager.RunWorker(
                "Worker.DbSchema.exe",
                new DbSchemaWorkerData
                {
                    Type = DbSchemaWorkerDataType.CreateSchema,
                    ConnectionString = connection?.ConnectionString,
                    LocaleForDataInit = localeForDataInit,
                },
                LogTools.GetXCSLogger(GetType().Name, xcsLog4netLogger),
                20);
        }

        //==============================================================================
        // DO NOT USE IN TESTS: only from CI/CD or MSBuild as part of Build action
        //==============================================================================
        [TestMethod]
        public void OnCreateActionNoXcs()
        {
            TestSchima.OnCreateActionImpl(false, null);
        }

        /// <summary>
        /// Called after XCS deploy 
        /// 1. upgrades model
        /// 2. applies security policies and functional rights updating in DB
        /// 3. calls Repository.CreateUpdateDashboards()
        /// Called on:
        ///     - build XCS project
        ///     - XCS directly
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="localeForDataInit"></param>
        public static void OnCreateAction(string connectionString, string localeForDataInit = "en-US")
        {
            TestSchima.OnCreateActionImpl(true, connectionString, localeForDataInit);
        }

        public static void OnCreateActionImpl(bool useXcs, string connectionString, string localeForDataInit = "en-US")
        {
            try
            {
                // чтобы не проверялся SBy автоматом у создаваемых сущностей
                GlobalFlags.SByDisabled = true;
                // Это надо обязательно, чтобы всегда использовался последний private-секционный конфиг
                IocContainer.Get<IModelHelper>().InitCfg();

                #region Check XCS connection

                if (useXcs)
                {
                    CheckXcsConnection(connectionString);
                }
                #endregion

                // The default roles and users, then the modules' data, as a new test database gets them (CreateTestTablesAndData)
                Repository.CreateUserData();

                DoUpdateSchema(localeForDataInit);

                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    Repository.CreateUpdateDashboards(true);
                }
            }
            catch (Exception ex)
            {
                // The exception and at most one inner exception are flattened into the text of a
                // new plain Exception. Deeper inner exceptions and the original exception type
                // survive only as text.
                string errStr = $"{ex.GetType().Name}: {ex.Message}" + Environment.NewLine + ex.StackTrace;

                if (ex.InnerException != null)
                {
                    errStr += Environment.NewLine +
                        $"Inner {ex.InnerException.GetType().Name}: {ex.InnerException.Message}" +
                        Environment.NewLine + ex.InnerException.StackTrace;
                }

                throw new Exception(errStr);
            }
        }

        public void OnUpdateSchema(DbConnection connection, dynamic xcsLog4netLogger, string localeForDataInit = "en-US", double idRangeExceedThreshold = 0.5)
        {
            // The update worker is given 120 where create and recreate pass 20, six times as much.
            WorkerManager.RunWorker(
                "Worker.DbSchema.exe",
                new DbSchemaWorkerData
                {
                    Type = DbSchemaWorkerDataType.UpdateSchema,
                    ConnectionString = connection?.ConnectionString,
                    LocaleForDataInit = localeForDataInit,
                    IdRangeExceedThreshold = idRangeExceedThreshold,
                },
                LogTools.GetXCSLogger(GetType().Name, xcsLog4netLogger),
                120);
        }

        //==============================================================================
        // DO NOT USE IN TESTS: only from CI/CD or MSBuild as part of Build action
        //==============================================================================
        [TestMethod]
        public void OnUpdateActionNoXcs()
        {
            TestSchima.OnUpdateActionImpl(false, null);
        }

        /// <summary>
        /// Called on:
        ///     - build PRM project
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="localeForDataInit"></param>
        /// <param name="idRangeExceedThreshold"></param>
        public static void OnUpdateAction(string connectionString, string localeForDataInit = "en-US", double idRangeExceedThreshold = 0.5)
        {
            TestSchima.OnUpdateActionImpl(true, connectionString, localeForDataInit, idRangeExceedThreshold);
        }

        private static void OnUpdateActionImpl(bool useXcs, string connectionString, string localeForDataInit = "en-US", double idRangeExceedThreshold = 0.5)
        {
            try
            {
                // чтобы не проверялся SBy автоматом у создаваемых сущностей
                GlobalFlags.SByDisabled = true;
                // Это надо обязательно, чтобы всегда использовался последний private-секционный конфиг
                IocContainer.Get<IModelHelper>().InitCfg();

                #region Check XCS connection

                if (useXcs)
                {
                    CheckXcsConnection(connectionString);
                }
                else
                {
                    // Иначе при создании ролей и иных актанов процессом даётся NULL-пользователь
                    //   а системному не судилось права проверить...

                    InitTests.SetSuperCurrentUser();
                }
                #endregion

                // The update path forwards idRangeExceedThreshold, which defaults to 0.5. The
                // create path calls DoUpdateSchema without it, so Compress gets 0 there.
                DoUpdateSchema(localeForDataInit, idRangeExceedThreshold);

                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    Repository.CreateUpdateDashboards(true);
                }
            }
            catch (Exception ex)
            {
                // Same flattening as in OnCreateActionImpl: one level of inner exception, folded
                // into a plain Exception.
                string errStr = $"{ex.GetType().Name}: {ex.Message}" + Environment.NewLine + ex.StackTrace;

                if (ex.InnerException != null)
                {
                    errStr += Environment.NewLine +
                        $"Inner {ex.InnerException.GetType().Name}: {ex.InnerException.Message}" +
                        Environment.NewLine + ex.InnerException.StackTrace;
                }

                throw new Exception(errStr);
            }
        }

        private static void CheckXcsConnection(string xcsConnectionString)
        {
            // A null or empty string fails at once, before any parsing.
            if (string.IsNullOrEmpty(xcsConnectionString))
            {
                throw new Exception($"{nameof(CheckXcsConnection)}: XCS DbConnection is undefined");
            }
            var xcsConnection = new DbConnectionStringBuilder
            {
                ConnectionString = xcsConnectionString
            };

            var appConnection =
                new DbConnectionStringBuilder
                {
                    ConnectionString = IocContainer.Get<IConectionContext>().GetConnectionString()
                };

            // Every key of the XCS connection string must exist in the application connection
            // string with an equal value. The comparison is ordinal and case-sensitive on the
            // value text. Keys that exist only in the application string are not checked.
            foreach (var key in xcsConnection.Keys.Cast<string>())
            {
                if (!appConnection.TryGetValue(key, out object value) || !value.ToString().Equals(xcsConnection[key]))
                {
                    // A key containing "password" in any case, or a key equal to "pwd", has its
                    // value masked as *** in the message.
                    bool isSecret = key.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0 || key.Equals("pwd", StringComparison.OrdinalIgnoreCase);
                    throw new Exception(
                        $"XCS connection parameter {key}='{(isSecret ? "***" : xcsConnection[key])}' is different in actual connection {key}='{(isSecret ? "***" : value)}'");
                }
            }
        }

        /// <see cref="OnUpdateAction"/>
        /// <see cref="OnCreateAction"/>
        public static void DoUpdateSchema(string localeForDataInit, double rangeExceedThreshold = 0)
        {
            Logger.Info($"{nameof(DoUpdateSchema)} started");

            #region Update model and data
            ISessionHelper ses = IocContainer.Get<ISessionHelper>();
            // Every step below runs inside a single OpenSessionPerAction. The EndSession calls
            // between steps close each step's session before the next step starts.
            ses.OpenSessionPerAction(() =>
            {
                // Этот блок очень важен!!! 
                // Иначе хроническая ошибка должна пойти при работе фоновых заданий.
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                using (IocContainer.Get<IOprnContext>().AddContext(EntityValidationContext.Disable))
                {
                    #region Прорисовываем доп. данные к модели БД

                    ISecurityPoliciesRepository repo = IocContainer.Get<ISecurityPoliciesRepository>();
                    repo.MigrateData();
                    Logger.Info($"{nameof(repo.MigrateData)} finished");

                    // Это НЕ должно быть до миграции ролей/политик обращаться по кэшу к сущностям, обязательно через session/nhib...
                    // см. IFunctionalRightRepository.SynchronizeDefinedFunctionalRightsWithDB()
                    IocContainer.Get<IFunctionalRightRepository>().SynchronizeDefinedFunctionalRightsWithDB();
                    Logger.Info($"{nameof(IFunctionalRightRepository.SynchronizeDefinedFunctionalRightsWithDB)} finished");

                    repo.SynchronizeDefaultSecPoliciesWithDB();
                    Logger.Info($"{nameof(repo.SynchronizeDefaultSecPoliciesWithDB)} finished");
                    ses.EndSession(); //!!!
                    #endregion

                    // Каечто в этом методе до правильно инициализированной (теперь) ролей базы не доходит...
                    Repository.CreateOrUpdateDefaultRoles();
                    Logger.Info($"{nameof(Repository.CreateOrUpdateDefaultRoles)} finished");
                    ses.EndSession(); //!!!

                    IocContainer.Get<ISearchConfigurationRepository>().SynchronizeDefaultConfigsWithDB();
                    Logger.Info($"{nameof(ISearchConfigurationRepository.SynchronizeDefaultConfigsWithDB)} finished");
                    ses.EndSession(); //!!!

                    IocContainer.Get<IHeavyJobRepository>().SynchronizeDefaultJobsWithDB();
                    Logger.Info($"{nameof(IHeavyJobRepository.SynchronizeDefaultJobsWithDB)} finished");
                    ses.EndSession(); //!!!

#if PRINT_EXCEL // PrintExcelHelper is another version's API, left out: see Presentation.Test.csproj
                    // Загружаем структуру параметров печати перед инициализацией данных и Excel-конфигурацией
                    PrintExcelHelper.MigrateParamsStructure();
                    Logger.Info($"{nameof(PrintExcelHelper.MigrateParamsStructure)} finished");
                    ses.EndSession(); //!!!

                    // Перед импортом настроек печати надо ЗАПИСАТЬ настройки по умолчанию в кастомные, чтобы были полностью!
                    PrintExcelHelper.UpdatePredefinedSettings();
                    Logger.Info($"{nameof(PrintExcelHelper.UpdatePredefinedSettings)} finished");
                    ses.EndSession(); //!!!
#endif

                    #region User-data

                    DBInitializer.InitData(null, localeForDataInit);
                    Logger.Info($"{nameof(DBInitializer.InitData)} finished");

                    #endregion
                    DBInitializer.InitFinalData();
                    Logger.Info($"{nameof(DBInitializer.InitFinalData)} finished");

                    // MustBe the latest method reference
                    DBVersionInfo.UpdateMetadataStamp();
                }
                ;
            });
            #endregion
            Logger.Info($"{nameof(DoUpdateSchema)} finished");
        }

        /// <summary>
        /// Тестовое БД заново создать со всеми таблицами, вью...
        /// </summary>
        public static void ReCreateTestDB(bool emptyDb = false, bool isBackupRequired = true, bool useOnlyReferencedAssemblies = true, string localeForDataInit = "en-US")
        {
            //1. Создаем БД
            //Принудительно остаемся на дефолтном коннекте, так как нужно создавать БД, которой не существует.
            IConectionContext conCx = IocContainer.Get<IConectionContext>();
            // An empty connection code selects the default connection, so the database is
            // recreated through it.
            conCx.ConnectionCode = string.Empty;

            IocContainer.Get<IUserSession>().CurrentUser = null; // Иначе наши созданные сущности не пройдут по валину с anyRoles != null

            TenantsConfigSection cfg = ConfigProvider.TenantsConfig;
            IModelHelper model = IocContainer.Get<IModelHelper>();
            // Logging stays off for the whole rebuild and is switched back on only at the end of
            // the method.
            Log4NetFactoryEx.LoggingEnabled = false;
            model.ReCreateEmptyDB(IocContainer.Get<IConectionContext>()); // дефолтная база

            IocContainer.Get<INhibSessionFactory>().Reset2dCache();
            UDFManagerBase.Instance.ClearUdfDefStore();

            // Assembly.GetCallingAssembly depends on the direct caller. Calling through a wrapper
            // method changes which assembly is picked.
            var dbForAssembly = useOnlyReferencedAssemblies ? Assembly.GetCallingAssembly() : null;

            if (!cfg.UseMultiTenancy)
            {
                CreateTestTablesAndData(model, conCx.ConnectionCode, emptyDb, dbForAssembly, isBackupRequired, localeForDataInit);

                if (cfg.QueueReader == typeof(ServiceBrokerReader).FullName)
                {
                    model.CreateServiceBroker(string.Empty);
                }
            }
            else
            {
                Logger.Debug("\n<<<<<<<<<MultiTenancy is using.>>>>>>>>>>>\n");
                foreach (TenantElement te in cfg.Tenants)
                {
                    // Each tenant starts from the default connection and no current user.
                    // CreateTenantSchema is called before CreateTestTablesAndData switches to
                    // te.Code.
                    IocContainer.Get<ISessionHelper>().EndSession(); // Safety net, otherwise SessionFactory instance may be different

                    conCx.ConnectionCode = string.Empty;
                    IocContainer.Get<IUserSession>().CurrentUser = null; // Иначе наши созданные сущности не пройдут по валину с anyRoles != null

                    model.CreateTenantSchema(te.Code, te.ConectionString);

                    // Every tenant goes through the same build-or-restore logic. The shared static
                    // backup state means the first tenant's backup decides what later tenants
                    // restore.
                    CreateTestTablesAndData(model, te.Code, emptyDb, dbForAssembly, isBackupRequired, localeForDataInit);

                    if (cfg.QueueReader == typeof(ServiceBrokerReader).FullName)
                    {
                        model.CreateServiceBroker(te.Code);
                    }
                }
            }
            Log4NetFactoryEx.LoggingEnabled = true;
        }

        /// <summary>
        /// Общая база когда одна, а tenants несколько
        /// </summary>
        public static void CreateTestTablesAndData(IModelHelper mdl, string connCode, bool emptyDb, Assembly a, bool isBackupRequired, string localeForDataInit = "en-US")
        {
            if (mdl == null)
            {
                throw new ArgumentNullException("mdl");
            }

            // Security checks are turned off before any data is written. They are turned back on
            // only at the end of the build branch.
            IocContainer.Get<ISecurityManager>().SByEnabled = false; //!!!! <= иначе не убедиться что БД поменялась и не включить флаг слияния

            ISessionHelper ses = IocContainer.Get<ISessionHelper>();
            ses.EndSession();

            IocContainer.Get<IConectionContext>().ConnectionCode = connCode;

            // Server, database and credentials for backup and restore always come from the main
            // connection string, whatever connCode the caller passed.
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(ConfigProvider.TenantsConfig.MainConectionString);

            var serverName = sqlConnectionStringBuilder.DataSource;
            var dbName = sqlConnectionStringBuilder.InitialCatalog;
            var userID = sqlConnectionStringBuilder.UserID;
            var userPass = sqlConnectionStringBuilder.Password;

            // Later calls in the same process take this branch instead of rebuilding. It applies
            // only once _isDbBackuped is true, which only BackupDb sets, and only for a non-empty
            // database. The flag and the backup device are static, so the first full build pays
            // the cost and the following rebuilds just restore the file.
            if (_isDbBackuped && !emptyDb) // Restore db if not empty!
            {
                ses.EndSession();
                ses.OpenSession(); // Без KillDb не вываливается исключение про блокировку БД, потребует переподключения
                RestoreDb(serverName, dbName);
            }
            else
            {
                string[] script;
                script = mdl.GetCreateSchemaScript(IocContainer.Get<ISessionHelper>());

                mdl.ExecuteScripts(script, true);

                var tu = new TestUsers();
                tu.AddTestData();

                List<Assembly> assembliesForUseOnly = null;

                assembliesForUseOnly = null;

                DBInitializer.InitData(assembliesForUseOnly, localeForDataInit);

                // An empty database gets only the trivial spreadsheet setup. A full test database
                // gets the general and QA spreadsheets plus the example data, with the session
                // ended between each so that one import's session does not carry into the next.
                if (emptyDb)
                {
                    ExcelImportHelper.ImportDataFromExcel("Setup0Trivial", "ImportResult", false, false, assembliesForUseOnly, localeForDataInit);
                }
                else
                {
                    ExcelImportHelper.ImportDataFromExcel("Setup1General", "Setup1General_ImportResults", false, false, assembliesForUseOnly, localeForDataInit);

                    ses.EndSession();
                    ExcelImportHelper.ImportDataFromExcel("QASetupGeneral", "QASetupGeneral_ImportResults", false, false, assembliesForUseOnly, localeForDataInit);

                    ses.EndSession();
                    DBInitializer.InitDataExample(assembliesForUseOnly, localeForDataInit);
                    ses.EndSession();
                }

                DBInitializer.InitFinalData();
                ses.EndSession();

                IocContainer.Get<ISecurityManager>().SByEnabled = true;
            }

            // A backup is taken at most once per process. It happens only after a full build of a
            // non-empty database and only when the caller asks for it. An empty database is never
            // backed up, so it is always rebuilt from script.
            if (!emptyDb && !_isDbBackuped && isBackupRequired)
            {
                BackupDb(serverName, dbName, userID, userPass);
            }

        }

        //==============================================================================
        // DO NOT USE IN TESTS: only from CI/CD or MSBuild as part of Build action
        //==============================================================================
        public static void ReCreateUITestDB(bool emptyDb = false)
        {
            //1. Создаем БД
            //Принудительно остаемся на дефолтном коннекте, так как нужно создавать БД, которой не существует.
            IConectionContext conCx = IocContainer.Get<IConectionContext>();
            conCx.ConnectionCode = string.Empty;
            IocContainer.Get<IUserSession>().CurrentUser = null; // Иначе наши созданные сущности не пройдут по валину с anyRoles != null

            TenantsConfigSection cfg = ConfigProvider.TenantsConfig;
            IModelHelper model = IocContainer.Get<IModelHelper>();
            Log4NetFactoryEx.LoggingEnabled = false;
            model.ReCreateEmptyDB(IocContainer.Get<IConectionContext>()); // дефолтная база

            IocContainer.Get<INhibSessionFactory>().Reset2dCache();
            UDFManagerBase.Instance.ClearUdfDefStore();

            var dbForAssembly = Assembly.GetCallingAssembly();

            if (!cfg.UseMultiTenancy)
            {
                CreateUITestTablesAndData(model, conCx.ConnectionCode, dbForAssembly);

                if (cfg.QueueReader == typeof(ServiceBrokerReader).FullName)
                {
                    model.CreateServiceBroker(string.Empty);
                }
            }
            else
            {
                foreach (TenantElement te in cfg.Tenants)
                {
                    IocContainer.Get<ISessionHelper>().EndSession(); // Safety net, otherwise SessionFactory instance may be different

                    conCx.ConnectionCode = string.Empty;
                    IocContainer.Get<IUserSession>().CurrentUser = null; // Иначе наши созданные сущности не пройдут по валину с anyRoles != null

                    model.CreateTenantSchema(te.Code, te.ConectionString);

                    CreateUITestTablesAndData(model, te.Code, dbForAssembly);

                    if (cfg.QueueReader == typeof(ServiceBrokerReader).FullName)
                    {
                        model.CreateServiceBroker(te.Code);
                    }
                }
            }
            Log4NetFactoryEx.LoggingEnabled = true;
        }

        public static void CreateUITestTablesAndData(IModelHelper mdl, string connCode, Assembly dbForAssembly, string localeForDataInit = "en-US")
        {
            if (mdl == null)
            {
                throw new ArgumentNullException("mdl");
            }

            IocContainer.Get<ISecurityManager>().SByEnabled = false; //!!!! <= иначе не убедиться что БД поменялась и не включить флаг слияния

            ISessionHelper ses = IocContainer.Get<ISessionHelper>();
            ses.EndSession();

            IocContainer.Get<IConectionContext>().ConnectionCode = connCode;

            string[] script;
            script = mdl.GetCreateSchemaScript(IocContainer.Get<ISessionHelper>());

            mdl.ExecuteScripts(script, true);

            var tu = new TestUsers();
            tu.AddTestData();

            List<Assembly> commonAssms = null;

            DBInitializer.InitData(commonAssms, localeForDataInit);
            ExcelImportHelper.ImportDataFromExcel("Setup_UITest", "Setup_UITest_ImportResults", false, false, commonAssms,
                localeForDataInit);

            ses.EndSession();
            DBInitializer.InitDataUITests(commonAssms, localeForDataInit);

            DBInitializer.InitFinalData();
            ses.EndSession();
            IocContainer.Get<ISecurityManager>().SByEnabled = true;
        }

        private static void BackupDb(string serverName, string dbName, string userID, string userPass)
        {
            // Logging is switched on only long enough to write the marker line, then off again,
            // because callers run with logging disabled.
            Log4NetFactoryEx.LoggingEnabled = true;
            Logger.Debug("\n<<<<<<<<Backuping db>>>>>>>>>\n");
            Log4NetFactoryEx.LoggingEnabled = false;
            var connectBuilder = new SqlConnectionStringBuilder
            {
                DataSource = serverName,
                InitialCatalog = dbName,
                IntegratedSecurity = true
            };

            // SQL authentication is used only when both the user and the password are non-empty.
            // Otherwise the connection keeps integrated security.
            if (!string.IsNullOrEmpty(userID) && !string.IsNullOrEmpty(userPass))
            {
                connectBuilder.UserID = userID;
                connectBuilder.Password = userPass;
                connectBuilder.IntegratedSecurity = false;
            }

            using (var sqlConn = new SqlConnection(connectBuilder.ConnectionString))
            {
                var scn = new ServerConnection(sqlConn);
                _server = new Server(scn);
                _db = _server.Databases[dbName];
                // The database is switched to the simple recovery model before the backup. The
                // value read back is kept in _recoveryModel so that RestoreDb can put the same
                // model on the restored copy.
                _db.DatabaseOptions.RecoveryModel = RecoveryModel.Simple;
                _recoveryModel = (int)_db.DatabaseOptions.RecoveryModel;

                var bkUp = new Backup
                {
                    Action = BackupActionType.Database,
                    Database = dbName,
                    BackupSetName = dbName + " backup",
                    BackupSetDescription = "Full backup of " + dbName,
                    Initialize = true,
                    SkipTapeHeader = true
                };

                // The backup goes to the server's own backup directory, not a local path, under
                // the database name plus a fixed suffix. Initialize = true overwrites any earlier
                // backup set in that file.
                _dbBackupFileFullPath = Path.Combine(_server.BackupDirectory, dbName + "_FOR_UNIT_TESTS.bak");

                _backupDeviceItem = new BackupDeviceItem(_dbBackupFileFullPath, DeviceType.File);
                bkUp.Devices.Add(_backupDeviceItem);
                bkUp.Incremental = false;
                // The backup set expires five days after today.
                bkUp.ExpirationDate = DateTime.Today.AddDays(5);

                bkUp.SqlBackup(_server);
                // The device is removed from the Backup object only. The same instance stays in
                // _backupDeviceItem for RestoreDb to add to the Restore.
                bkUp.Devices.Remove(_backupDeviceItem);
                _isDbBackuped = true;
            }
        }

        /// <summary>
        /// RestoreDb uses _server and _backupDeviceItem left by BackupDb. It can therefore only run
        /// after a successful BackupDb in the same process, which the _isDbBackuped guard at the
        /// caller ensures.
        /// </summary>
        private static void RestoreDb(string serverName, string dbName)
        {
            // The same on-off around the marker as in BackupDb.
            Log4NetFactoryEx.LoggingEnabled = true;
            Logger.Debug("\n<<<<<<<<Restoring db>>>>>>>>>\n");
            Log4NetFactoryEx.LoggingEnabled = false;

            var restore = new Restore();
            _server.KillDatabase(dbName); //нужно убить БД, иначе миософт не убивает сам, SqlRestore дает исключение из-за блокировки БД

            restore.Devices.Add(_backupDeviceItem);
            restore.Database = dbName;
            restore.SqlRestore(_server);

            Database db = _server.Databases[dbName];
            db.RecoveryModel = (RecoveryModel)_recoveryModel;
            db.SetOnline(); // После восстановления БД, база остается в режиме только на чтение. Приходится вручную включить режим.

            // The restored database replaces the session state, so the current user is reset to
            // the user with code "super". Code running after the restore then acts with that user.
            var user = IocContainer.Get<IUserRepository>().ByCode("super");
            IocContainer.Get<IUserSession>().CurrentUser = user;
            restore.Devices.Remove(_backupDeviceItem);
        }

        private static bool _isDbBackuped;
        private static int _recoveryModel;
        private static string _dbBackupFileFullPath;

        private static BackupDeviceItem _backupDeviceItem;
        private static Database _db;
        private static Server _server;

        //Генерирует json для фронта
        [TestMethod]
        public void GetEntitiesToDbTablesJSON()
        {
            ISessionFactory sesFact = IocContainer.Get<ISessionHelper>().SessionFactory;
            // InitCfg supplies the mapping configuration, while the persisters come from the live
            // session factory. The two are matched by table and entity name.
            Configuration conf = IocContainer.Get<IModelHelper>().InitCfg();

            List<PersistentClass> classMappings = conf.ClassMappings.ToList();
            List<Collection> collectionMappings = conf.CollectionMappings.ToList();
            List<AbstractEntityPersister> allClassMetaData = sesFact.GetAllClassMetadata()
                .Select(x => x.Value as AbstractEntityPersister).Where(c => !c.TableName.Contains("#"))
                .ToList();

            List<EntityDetails> detailsList = new List<EntityDetails>();
            List<EntityDetails> detailsListA = new List<EntityDetails>();
            List<EntityDetails> GetReferencedEntitiesDetailsList(Type entity)
            {
                List<EntityDetails> listEnt = new List<EntityDetails>();
                // The class is matched by simple type name. If two mapped classes share a name in
                // different namespaces, Find returns the first one.
                PersistentClass cl = classMappings.Find(x => x.MappedClass.Name.Equals(entity.Name));
                if (cl != null)
                {
                    foreach (ForeignKey foreignKey in cl.Table.ForeignKeyIterator)
                    {
                        PersistentClass fEnt = classMappings.Find(x =>
                                                                      x.Table.Name.Equals(foreignKey.ReferencedTable.Name)
                                                                      && !x.EntityName.Equals(entity.FullName));
                        if (fEnt != null)
                        {
                            var abEnt = allClassMetaData
                                .Find(x => x.EntityName.Equals(fEnt.EntityName));
                            // Only the first column of a foreign key and of the referenced primary
                            // key is recorded. For a composite key such as (A, B) only A appears.
                            listEnt.Add(new EntityDetails { Name = fEnt.MappedClass.Name, TableName = fEnt.Table.Name , LocalizedName = LocalizationHelper.GetEntityCaption(abEnt.MappedClass),
                                Identyfier = abEnt.IdentifierColumnNames.FirstOrDefault(),
                                ReferencedTableKey = new ReferencedTable { ColumnName = foreignKey.Columns[0].Name, RefColumn = foreignKey.ReferencedTable.PrimaryKey.ColumnIterator.First().Name, RefTable = foreignKey.ReferencedTable.Name }});
                        }
                    }
                }

                return listEnt;
            }

            List<EntityDetails> GetReferencedEntitiesDetailsList_A(string tName)
            {
                List<EntityDetails> listEnt = new List<EntityDetails>();
                // Tables ending in _A are looked up by table name, not by class. Unlike the other
                // lookup, this one keeps self-references.
                PersistentClass cl = classMappings.Find(x => x.Table.Name.Equals(tName));
                if (cl != null)
                {
                    foreach (ForeignKey foreignKey in cl.Table.ForeignKeyIterator)
                    {
                        PersistentClass fEnt = classMappings.Find(x => x.Table.Name.Equals(foreignKey.ReferencedTable.Name));
                        if (fEnt != null)
                        {
                            var abEnt = allClassMetaData
                                .Find(x => x.EntityName.Equals(fEnt.EntityName));
                            listEnt.Add(new EntityDetails { TableName = fEnt.Table.Name , Identyfier = abEnt.IdentifierColumnNames.FirstOrDefault(),
                                ReferencedTableKey = new ReferencedTable { ColumnName = foreignKey.Columns[0].Name, RefColumn = foreignKey.ReferencedTable.PrimaryKey.ColumnIterator.First().Name, RefTable = foreignKey.ReferencedTable.Name}});
                        }
                    }
                }

                return listEnt;
            }

            #region Entities
            foreach (AbstractEntityPersister cls in allClassMetaData)
            {
                // Back-references through collection tables are found by scanning every collection
                // table's foreign keys for ones pointing at this table from a different table.
                var foreignKeys = collectionMappings
                    .SelectMany(x => x.CollectionTable.ForeignKeyIterator)
                    .Where(x => x.ReferencedTable.Name.Equals(cls.TableName) && !x.Table.Name.Equals(cls.TableName)).ToList();
                List<EntityDetails> referencedByEntities = new List<EntityDetails>();
                if (foreignKeys.Count > 0)
                {
                    referencedByEntities.AddRange(foreignKeys.ConvertAll(x => new EntityDetails
                    {
                        Name = x.Name,
                        TableName = x.Table.Name,
                        Identyfier = x.ColumnIterator.FirstOrDefault()?.Name,
                        ReferencedTableKey = new ReferencedTable { ColumnName = x.ColumnIterator.First().Name, RefColumn = x.ReferencedTable.PrimaryKey.ColumnIterator.First().Name, RefTable = x.ReferencedTable.Name }
                    }));
                }

                // Tables ending in _A go into a separate list with fewer fields and are written to
                // their own file.
                if (cls.TableName.EndsWith("_A", StringComparison.InvariantCulture))
                {
                    detailsListA.Add(new EntityDetails
                    {
                        TableName = cls.TableName,
                        ReferencedByEntities = referencedByEntities,
                        Identyfier = cls.IdentifierColumnNames.FirstOrDefault(),
                        ReferencedToEntities = GetReferencedEntitiesDetailsList_A(cls.TableName)
                    });
                }
                else
                {
                    IModuleDescriptor moduleDescriptor = ModuleDescriptorHelper.GetModuleByType(cls.MappedClass);
                    detailsList.Add(new EntityDetails
                    {
                        Name = cls.MappedClass.Name,
                        ModuleName = moduleDescriptor?.LocalizationFunc(moduleDescriptor.LocalizationNameKey),
                        TableName = cls.TableName,
                        LocalizedName =
                            LocalizationHelper.GetEntityCaption(cls.MappedClass),
                        Identyfier = cls.IdentifierColumnNames.FirstOrDefault(),
                        ReferencedToEntities = GetReferencedEntitiesDetailsList(cls.MappedClass),
                        Role = EntityMetaDataManager.EntityMetaData(cls.MappedClass).Role.ToString(),
                        ReferencedByEntities = referencedByEntities,
                        ReferencedClassTableKey = ((AbstractEntityPersister)cls.ClassMetadata).RootTableName != cls.TableName ? new ReferencedTable {ColumnName = ((AbstractEntityPersister)cls.ClassMetadata).KeyColumnNames.FirstOrDefault(), RefColumn = ((AbstractEntityPersister)cls.ClassMetadata).RootTableIdentifierColumnNames.FirstOrDefault(), RefTable = ((AbstractEntityPersister)cls.ClassMetadata).RootTableName} : default(ReferencedTable),
                        IsHiddenForUser = typeof (IEntityExtender).IsAssignableFrom(cls.MappedClass)
                    });
                }
            }

            // Back-references are derived by scanning the whole list for entries whose forward
            // list names this table, so the cost grows with the square of the list size. They are
            // added to any collection-table references already present.
            void FillReferencedByProp(IList<EntityDetails> entityDetailsList)
            {
                for (var i = 0; i < entityDetailsList.Count; i++)
                {
                    EntityDetails entity = entityDetailsList[i];
                    var res = entityDetailsList.Where(x => x.ReferencedToEntities.Any(@as => @as.TableName == entity.TableName)).ToList();
                    if (entity.ReferencedByEntities == null)
                    {
                        entity.ReferencedByEntities = new List<EntityDetails>();
                    }

                    if (res.Count > 0)
                    {
                        entity.ReferencedByEntities
                        .AddRange(res.ConvertAll(x => new EntityDetails
                        {
                            Name = x.Name,
                            TableName = x.TableName,
                            Identyfier = x.Identyfier,
                            ReferencedTableKey = x.ReferencedToEntities.Find(cf => cf.TableName == entity.TableName).ReferencedTableKey
                        }));
                    }

                    // EntityDetails is a struct, so entity is a copy. Writing it back is needed to
                    // keep a ReferencedByEntities list that was created here; additions to an
                    // existing list already reach the shared list.
                    entityDetailsList[i] = entity;
                }
            }

            FillReferencedByProp(detailsList);
            FillReferencedByProp(detailsListA);

            string result = JsonConvert.SerializeObject(detailsList, Formatting.Indented);
            // Only _A tables that something references are written out.
            string resultA = JsonConvert.SerializeObject(detailsListA.Where(x => x.ReferencedByEntities.Count > 0), Formatting.Indented);

            string filePath = @"C:\Temp\EntToTables.json";
            string filePathA = @"C:\Temp\EntToTables_A.json";

            File.WriteAllText(filePath, result);
            File.WriteAllText(filePathA, resultA);
            #endregion
        }

        /// <summary>
        /// One node of the exported map. The forward references are only used to build the
        /// back-references and are kept out of the JSON.
        /// </summary>
        private struct EntityDetails
        {
            public string Name;

            public string ModuleName;

            public string LocalizedName;

            public string TableName;

            /// <summary>
            /// Without this attribute every node would also carry its forward references, and the
            /// JSON would hold both directions of each link.
            /// </summary>
            [JsonIgnore]
            public List<EntityDetails> ReferencedToEntities;

            public List<EntityDetails> ReferencedByEntities;

            public ReferencedTable ReferencedTableKey;

            public ReferencedTable ReferencedClassTableKey;

            public string Identyfier;

            public string Role;

            public bool IsHiddenForUser;
        }

        /// <summary>
        /// One foreign-key link: the referencing column, and the table and column it points to.
        /// </summary>
        private struct ReferencedTable
        {
            public string ColumnName;

            public string RefTable;

            public string RefColumn;
        }
    }
}
