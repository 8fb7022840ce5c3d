/*
 * Builds one NHibernate Configuration, once, and hands the same instance to every later caller.
 * The build runs under a lock object passed in by the caller, using double-checked locking on a
 * volatile field. CreateCfg loads the same XML file into two configurations. The returned one is
 * cfg. The other, exportingConfig, first receives the convention-compiled mapping so that
 * validators and security can be set up against it before cfg gets its filter definitions and
 * mapping. Per-assembly hbm.xml files and dialect-specific SQL scripts are then added. After the
 * build, the mapper's high-low script is attached and the mapper is released.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Castle.Core.Internal;
using Castle.Core.Logging;
using Castle.MicroKernel.Registration;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Cfg.Loquacious;
using NHibernate.Cfg.MappingSchema;
using NHibernate.Dialect;
using NHibernate.Engine;
using NHibernate.Envers.Configuration;
using NHibernate.Envers.Configuration.Fluent;
using NHibernate.Envers.Event;
using NHibernate.Event;
using NHibernate.Mapping;
using NHibernate.Mapping.ByCode;
using NHibernate.Transaction;
using NHibernate.Validator.Cfg;
using NHibernate.Validator.Engine;
using MiroLin.BL.DB;
using MiroLin.BL.DB.EventListeners;
using MiroLin.BL.DB.Interceptors;
using MiroLin.BL.Logging;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Security;
using MiroLin.BL.ShadowCopy;
using MiroLin.Tools;

namespace MiroLin.BL
{
    internal class ConfigurationFactory : IConfigurationFactory
    {
        /// <summary>
        /// The leading separator is needed because the file name is appended straight to a
        /// directory path with no separator.
        /// </summary>
        private static readonly string NHIB_CFG_FILE = Path.DirectorySeparatorChar + "Nhibernate.cfg.xml";
        /// <summary>
        /// The logger is created on first use rather than when the factory is constructed.
        /// </summary>
        private readonly Lazy<Castle.Core.Logging.ILogger> _log =
            new Lazy<Castle.Core.Logging.ILogger>(() => LogTools.GetLogger(typeof(ConfigurationFactory)));

        /// <summary>
        /// This and the metadata provider are Lazy, so the injected instances are only resolved
        /// when CreateCfg or a caller first reads the properties.
        /// </summary>
        private readonly Lazy<IValidator> _validator;
        private readonly Lazy<FluentConfiguration> _metaDataProvider;
        /// <summary>
        /// Set to true together with _cfg. The lock-free fast path returns only when both are set.
        /// </summary>
        private bool _cfgValidators;
        /// <summary>
        /// Volatile, so a thread reading it outside the lock sees a fully built configuration once
        /// the reference is non-null.
        /// </summary>
        private volatile Configuration _cfg;
        /// <summary>
        /// Lives only from CreateCfg to the end of the locked section in GetDetailedConfiguration.
        /// It is then set to null.
        /// </summary>
        private MappingConventionMapper _mapper;

        public IEnumerable<INhibFilterDefiner> NhibFilterDefiners { get; }

        public IValidator Validator
        {
            get { return _validator.Value; }
        }

        public FluentConfiguration MetaDataProvider
        {
            get { return _metaDataProvider.Value; }
        }


        public ConfigurationFactory(IEnumerable<INhibFilterDefiner> nhibFilterDefiners, Lazy<IValidator> nHibValidator,
            Lazy<FluentConfiguration> fluentConfiguration)
        {
            NhibFilterDefiners = nhibFilterDefiners;
            _validator = nHibValidator;
            _metaDataProvider = fluentConfiguration;
        }

        public Configuration Create(object instanceLock)
        {
            return GetDetailedConfiguration(instanceLock);
        }


        /// <summary>
        /// SessionFactory.GetSessionFactory calls here while already holding the same instanceLock.
        /// This works because C# monitors are reentrant.
        /// </summary>
        private Configuration GetDetailedConfiguration(object instanceLock)
        {
            if (_cfg != null && _cfgValidators)
            {
                return _cfg;
            }

            //double check locking with volatile referene and this cause proper construction
            lock (instanceLock)
            {
                if (_cfg != null)
                {
                    return _cfg;
                }

                var cfg = CreateCfg();
                // _mapper is assigned inside CreateCfg, so this call must come after it.
                var script = _mapper.CreateHighLowScript();
                if (script != null)
                {
                    cfg.AddAuxiliaryDatabaseObject(script);
                }

                _mapper = null;
                _cfgValidators = true;
                // _cfg is written last, as a volatile write, so the flags set before it are
                // visible to a thread that sees the reference.
                _cfg = cfg;
                return _cfg;
            }
        }


        private Configuration CreateCfg()
        {
            _log.Value.Info("Starting Nhib configuration initialization...");
            foreach (var moduleConfigure in IocContainer.GetAll<Modularity.IBLModuleConfigure>()) moduleConfigure.Configure(); // table prefixes, audit, revision listener of the modules
            var cfg = new Configuration();
            // Gets the same database settings and XML file as cfg. It is used only for validator
            // and security setup and is never returned.
            var exportingConfig = new Configuration();

            cfg.DataBaseIntegration(c =>
            {
                c.ConnectionString = string.Empty;
                // With AutoQuote, identifiers that match dialect keywords are quoted in generated
                // SQL.
                c.KeywordsAutoImport = Hbm2DDLKeyWords.AutoQuote;
            });

            exportingConfig.DataBaseIntegration(c =>
            {
                c.ConnectionString = string.Empty;
                c.KeywordsAutoImport = Hbm2DDLKeyWords.AutoQuote;
            });
            // Each interceptor wraps the next: DateTimeInterceptor is outermost and
            // AuditInterceptor, given null, is innermost.
            IInterceptor interceptor = new DateTimeInterceptor(
                new QueryInterceptor(new LazyLoadPropertyInterceptor(
                    new OptimisticConcurencyInterceptor(new AuditInterceptor(null)))));
            cfg.SetInterceptor(interceptor);

            // AppendListeners keeps NHibernate's default load and post-insert listeners and adds
            // these after them.
            cfg.AppendListeners(ListenerType.Load, new[] {new LoadListener()});
            cfg.AppendListeners(ListenerType.PostInsert, new[] {new PostInsertListener()});
            cfg.SetEnversProperty(ConfigurationKey.AuditTableSuffix, "_A");
            cfg.SetEnversProperty(ConfigurationKey.StoreDataAtDelete, true);
            cfg.SetEnversProperty(ConfigurationKey.RevisionOnCollectionChange, false);

            cfg.Properties["current_session_context_class"] = typeof(SessionContext).AssemblyQualifiedName;
            cfg.Properties["connection.provider"] = typeof(ContextConnectionProvider).AssemblyQualifiedName;
            cfg.Properties["sql_exception_converter"] = typeof(MsSqlExceptionConverter).AssemblyQualifiedName;
            cfg.Properties["transaction.factory_class"] = typeof(AdoNetTransactionFactory).FullName;

            // Joins the local directory of this assembly's CodeBase with NHIB_CFG_FILE, e.g. "<bin
            // dir>" + "\Nhibernate.cfg.xml".
            var file =
                string.Concat(
                    Path.GetDirectoryName(new Uri(typeof(ConfigurationFactory).Assembly.GetName().CodeBase).LocalPath),
                    NHIB_CFG_FILE);

            // The file is loaded after the properties set in code, so a property of the same name
            // in the file replaces them.
            cfg.Configure(file);
            exportingConfig.Configure(file);


            _log.Value.Info("Preparing conventional mapping...");
            _mapper = new MappingConventionMapper();
            _mapper.ConfigureMappings();
            var mappingsClasses = new List<Type>();

            // Assemblies are searched in the folder of this assembly (the bin folder of a site).
            var assemblies = Model.GetAssembliesToInspect().ToList();


            // && binds tighter than ||, so this keeps non-generic classes and also interfaces
            // marked with ClassIdAttribute.
            var types = assemblies.SelectMany(Model.AssemblyTypesToInspect)
                .Where(t => !t.IsInterface && !t.IsGenericType ||
                            t.IsInterface && TypeReflection.GetCustomAttribute<ClassIdAttribute>(t) != null)
                .OrderBy(t =>
                {
                    // The "ZZZZ" and "ZZZZZZ" prefixes push pseudo-components and components after
                    // ordinary types in the sort.
                    var typeCodePriority = MappingConvention.IsPsevdoComponent(t) ? "ZZZZ" :
                        MappingConvention.IsComponent(t) ? "ZZZZZZ" : "";
                    var attributeMapping = t.GetCustomAttribute<MappingGroupAttribute>(true);
                    if (attributeMapping != null)
                    {
                        var moduleCodes = typeCodePriority + attributeMapping.GroupName;
                        // Types whose full name contains "Base" get an extra "A", e.g.
                        // "CoreABaseDoc" sorts before "CoreDoc" in group "Core".
                        if (t.FullName.Contains("Base"))
                            moduleCodes += "A";
                        return moduleCodes + t.Name;
                    }

                    return typeCodePriority + t.Namespace + t.Name;
                }).ToList();
            var licenseModules = IocContainer.Get<IBaseModuleContainer>();
            // The registry receives the types already in their sorted order.
            ClassesByIdRegistry.Init(types, licenseModules.GetLicenseModules());
            mappingsClasses.AddRange(types);
            _mapper.AddMappings(mappingsClasses);
            _log.Value.Info("Compiling conventional mapping...");
            // The compiled mapping is added to both exportingConfig and cfg below.
            var mapping = _mapper.CompileMappingFor(mappingsClasses);
            _mapper.FinishMappingCompilation();

            AddCongifurationForAssemblies(assemblies, cfg);

            _log.Value.Info("Initializing validators ...");
            // Casts to the concrete Validator, so an injected IValidator of another type throws
            // InvalidCastException here. ToGenDDL must be set before the Initialize calls below.
            var validator = (Validator)Validator;
            validator.ToGenDDL = true;

            // exportingConfig gets the mapping before the filter loop, so the security setup that
            // runs against it precedes the filter definitions added to cfg.
            exportingConfig.AddMapping(mapping);
            ValidatorInitializer.Initialize(exportingConfig, validator.Engine);

            _log.Value.Info("Initializing NHib filters...");
            ShadowCopyNhibFilter.Configure();
            SecurityManager.ConfigureSecurityBy(exportingConfig);

            foreach (var filter in NhibFilterDefiners.SelectMany(fltDefs => fltDefs.GetFilters()))
            {
                //порядок важен, сначало настройка NHibFilter сущностей,
                //потом подключения в конфигурацию, чтобы все S_r_x параметры
                //были объявлены и отсутсвовали некоректные парамеиры
                cfg.AddFilterDefinition(filter);
            }
            SByNhibFilter.Clear();
            
            // cfg receives the mapping only after its filter definitions are in place.
            cfg.AddMapping(mapping);
            ValidatorInitializer.Initialize(cfg, validator.Engine);

            _log.Value.Info("Initializing envers (audit) ...");
            // Audit registration must precede IntegrateWithEnvers, which reads the fluent metadata
            // provider.
            MappingConvention.RegisterAudits();
            cfg.IntegrateWithEnvers(new AuditEventListenerEx(), MetaDataProvider);

            // Assigning these arrays replaces NHibernate's default save and save-or-update
            // listeners rather than adding to them, each with its own instance.
            cfg.EventListeners.SaveOrUpdateEventListeners = new ISaveOrUpdateEventListener[]
                {new DenormalizationSaveUpdateListener()};
            cfg.EventListeners.SaveEventListeners = new ISaveOrUpdateEventListener[]
                {new DenormalizationSaveUpdateListener()};



            cfg.LinqToHqlGeneratorsRegistry<LinqToHqlGeneratorsRegistry>();


            MappingConvention.RegisterDirtyStateCheck();

            _log.Value.Info("Configuration initialized ...");
            return cfg;
        }

        /// <summary>
        /// Adds hbm.xml files matching "&lt;simple name&gt;*.hbm.xml" for each assembly. It also
        /// gathers SQL scripts from a SQLScripts subfolder matching "*&lt;simple
        /// name&gt;*&lt;dialect suffix&gt;.sql". All scripts are sorted by path across assemblies
        /// and split into auxiliary database objects.
        /// </summary>
        private static void AddCongifurationForAssemblies(List<Assembly> assemblies, Configuration cfg)
        {
            // The dialect comes from cfg's properties, which already include the XML file. It must
            // implement IDialectEx or the cast throws.
            var dialect = (IDialectEx)NHibernate.Dialect.Dialect.GetDialect(cfg.Properties);
            var scriptsPath = Path.GetDirectoryName(
                                  new Uri(typeof(ConfigurationFactory).Assembly.GetName().CodeBase).LocalPath) ?? ".";
            scriptsPath += Path.DirectorySeparatorChar;
            var suffixedSqlScripts = new List<string>();
            foreach (var assembly in assemblies)
            {
                // Keeps the text before the first comma, e.g. "MiroLin.BL, Version=..." becomes
                // "MiroLin.BL".
                var asmName = assembly.FullName.Substring(0, assembly.FullName.IndexOf(','));


                var fileEnteties = Directory.GetFiles(scriptsPath, asmName + "*" + ".hbm.xml");
                foreach (var file in fileEnteties)
                {
                    cfg.AddXmlFile(file);
                }


                var scriptsDir = scriptsPath + "SQLScripts\\";
                if (Directory.Exists(scriptsDir))
                {
                    var files = Directory.GetFiles(scriptsDir,
                        "*" + asmName + "*" + dialect.GetDBSQLFileSuffix() + ".sql");
                    foreach (var file in files)
                    {
                        suffixedSqlScripts.Add(file);
                    }
                }
            }

            // Sorting the combined list makes script order depend on file paths, not on assembly
            // order.
            foreach (var file in suffixedSqlScripts.OrderBy(x => x))
            {
                var reader = File.OpenText(file);
                var content = reader.ReadToEnd();
                reader.Close();
                // "$/$" separates statements within a file. RemoveEmptyEntries drops empty pieces,
                // e.g. "A$/$$/$B" gives "A" and "B".
                var si = content.Split(new[] {"$/$"}, StringSplitOptions.RemoveEmptyEntries);
                foreach (var script in si)
                {
                    if (!string.IsNullOrEmpty(script))
                        cfg.AddAuxiliaryDatabaseObject(new SimpleAuxiliaryDatabaseObject(script, null));
                }
            }
        }
    }
}
