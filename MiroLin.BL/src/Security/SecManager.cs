using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NHibernate;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using MiroLin.Tools.JSON;

namespace MiroLin.BL.Security
{
    /// <summary>
    /// Управляет включением и выключением SBy фильтра
    /// </summary>
    /// <remarks>
    /// Обратитесь к IocContainer для разрешения экземпляра (не создавайте его сами)
    /// Требуется singleton
    /// </remarks>
    [Guid("44D69D9B-6F34-45A6-A769-2516439B7F43")]
    public abstract class SecurityManager : ISecurityManager
    {
        #region Fields
        /// <summary>
        /// Shared by every SecurityManager and every session, keyed by entity name and filled once
        /// by ConfigureSecurityBy.
        /// </summary>
        protected internal static readonly Dictionary<string, FltState> _sbyFilters = new Dictionary<string, FltState>();
        /// <summary>
        /// Static, so switching SBy off affects every instance.
        /// </summary>
        protected static bool _sByEnabled = true;
        private bool _sByApplied;
        private static readonly FakeSByActivator _nsbDoNothing = new FakeSByActivator();
        private class FakeSByActivator : IDisposable { public void Dispose() { } }
        #endregion Fields

        /// <summary>
        /// Конфигурация фильтров при инициализации
        /// </summary>
        protected SecurityManager()
        {
            SByApplied = false;
        }

        #region Свойства
        /// <summary>
        /// Включает или выключает SBy.
        /// При этом истинное состояние фильтров всегда SByApplied.
        /// Однако, если SByEnabled = false, то ведёт себя как SByApplied = false
        /// </summary>
        public bool SByEnabled
        {
            get { return _sByEnabled; }
            set
            {
                // The tree is rebuilt only when SBy goes from disabled to enabled.
                bool changed = value && !_sByEnabled;
                bool toggled = value != _sByEnabled;
                _sByEnabled = value;
                if (changed)
                {
                    // Здесь нужно перестроить дерево по новой, оно кэшируется
                    ReInitializeSBy();
                }
                if (toggled && SByApplied)
                {
                    ConfigureSByFiltersState();
                }
            }
        }

        /// <summary>
        /// Фактическое состояние фильтров SBy в текущем сеансе
        /// В идеале, всегда соответствует SByApplied
        /// </summary>
        public bool SByApplied
        {
            get { return _sByApplied; }
            set
            {
                // Session filters are touched only when the value actually changes, so repeating
                // the same value costs no session access.
                bool changed = _sByApplied != value;
                _sByApplied = value;
                if (changed)
                {
                    ConfigureSByFiltersState();
                }
            }
        }


        /// <summary>
        /// Включает или отключает SБy фильтр в зависимости от значения SByApplied
        /// Фильтр включается, проставляя ему параметр :SBy значением текущего токена
        /// </summary>
        protected void ConfigureSByFiltersState()
        {
            var sh = IocContainer.Get<INHibSessionHelper>();
            ConfigureSessionFilters(sh.NhibSession);
        }

        internal void ConfigureSessionFilters(ISession nhibSes)
        {
            // The token is fetched once for all filters. It stays 0 when SBy is not applied,
            // because then all filters are disabled.
            bool apply = SByApplied && SByEnabled;
            int token = apply ? GetTokenForCurrentContext() : 0;
            foreach (var sby in _sbyFilters)
            {
                if (apply)
                {
                    nhibSes.EnableFilter(sby.Value.Flt.FilterName).SetParameter(SByNhibFilter.SBY_FILTER_PARAM_NAME, token);
                }
                else
                {
                    nhibSes.DisableFilter(sby.Value.Flt.FilterName);
                }
            }
        }

        /// <summary>
        /// Включить возможность временного выполнения запросов без SB фильтров.
        /// После окончания игнорирования безсовости (конец тела using) состояние фильтров восстанавливается
        /// В начале выполнения ExecWithoutSBy состояние фильтров не меняется!
        /// Вы должны сами убедится в корректном первоначальном состоянии через SByApplied
        /// </summary>
        public IDisposable ExecWitoutSBy
        {
            // Each call resolves an activator and disables every SBy filter at once, which is why
            // it is a property. It must be disposed to restore the filters.
            get
            {
                var ip = IocContainer.Get<NoSByFiltersActivator>();
                ip.Init(this, null, SByApplied && SByEnabled);
                return ip;
            }
        }
        /// <summary>
        /// Оставить действие SBy-фильтров только для запросов определённных сущностей
        /// Для запросов остальных сущностей SBy-фильтры отключаются
        /// T - сущность, к выполнению запросов по которой будут применятся SBy-фильтры 
        /// 
        /// В начале и конце выполнения ExecWithSByFilteredOnlyByType состояние SByApplied не контролируется
        /// Вы должны сами убедится в корректном его состоянии в начале и восстановить по окончани
        /// </summary>
        public IDisposable ExecWithSByFilteredOnlyByType<T>() where T : IEntity
        {
            return ExecWithSByFilteredOnlyByType(typeof(T));
        }
        /// <summary>
        /// Оставить действие SBy-фильтров только для запросов определённных сущностей
        /// Для запросов остальных сущностей SBy-фильтры отключаются
        /// t - сущность, к выполнению запросов по которой будут применятся SBy-фильтры 
        /// 
        /// В начале и конце выполнения ExecWithSByFilteredOnlyByType состояние SByApplied не контролируется
        /// Вы должны сами убедится в корректном его состоянии в начале и восстановить по окончани
        /// </summary>
        public IDisposable ExecWithSByFilteredOnlyByType(Type t)
        {
            // If SBy is not applied or enabled, or no type is given, nothing is narrowed and a Dispose that
            // does nothing is returned.
            if (!SByApplied || !SByEnabled || t == null)
            {
                return _nsbDoNothing;
            }

            IReadOnlyCollection<Type> tps;
            // For a joined subclass its base types are also kept enabled, because the filter may
            // sit on any class in the hierarchy. The loop stops at the first type that is not a
            // joined subclass.
            if (MappingConvention.IsJoinedSubClass(t))
            {
                var listTypes = new List<Type>(4) {t};   
                // add hierarchy
                do
                {
                    t = t.BaseType;
                    listTypes.Add(t);
                } while (MappingConvention.IsJoinedSubClass(t));
                tps = listTypes;
            }
            else
            {
                tps = new[] { t };
            }
            
            
            var ip = IocContainer.Get<NoSByFiltersActivator>();
            ip.Init(this, tps, SByApplied);
            return ip;
        }

        #endregion Свойства

        #region Interface ISecurityManager

        /// <summary>
        /// Call this method to reinitialize the tree
        /// </summary>
        public abstract void ReInitializeSBy();

        /// <summary>
        /// Получение текущего токена
        /// </summary>
        /// <returns></returns>
        public abstract int GetTokenForCurrentContext();

        #endregion Interface ISecurityManager

        /// <summary>
        /// Конфигурация SBy-фильтров для всех сущностей метаданных
        /// </summary>
        public static void ConfigureSecurityBy(NHibernate.Cfg.Configuration cfg)
        {
            // Security links must be set before ConfigureSBy reads SecuredBy and Role.
            SearchSecuredEntities();
            foreach (var md in EntityMetaDataManager.InstByTp.Values)
            {
                SByNhibFilter.ConfigureSBy(md, cfg);
            }
            // Mappers are only needed while filters are attached, so they are released afterwards.
            ReleaseMappersInMD();

            foreach (var f in SByNhibFilter._sbyFilters)
            {
                _sbyFilters.Add(f.Key, new FltState { Flt = f.Value });
            }
        }

        private static void ReleaseMappersInMD()
        {
            foreach (var md in EntityMetaDataManager.InstByTp.Values)
            {
                md.Mapper = null;
            }
        }

        private static void SearchSecuredEntities()
        {
            foreach (var md in EntityMetaDataManager.Inst.Keys)
            {
                // An entity "X" is secured by a metadata entry named "XSBy". Entries ending in
                // "SByDef" are marked as definitions.
                if (EntityMetaDataManager.Inst.TryGetValue(md + "SBy", out var r))
                {
                    EntityMetaDataManager.Inst[md].SecuredBy = r;
                    r.Role = EntityRole.SecurityEfective;
                }
                if (md.EndsWith("SByDef", StringComparison.InvariantCulture))
                    EntityMetaDataManager.Inst[md].Role = EntityRole.SecurityDef;
            }
        }
    }

    /// <summary>
    /// Используется для хранения статического списка фильтров
    /// </summary>
    public class FltState
    {
        public NHibernate.Engine.FilterDefinition Flt { get; set; }
    }
    /// <summary>
    /// Инициализация и конфигурирование SBy-фильтров у сесии NHibernate
    /// </summary>
    public class SBySessionCfg : ISessionConfigurerNhib
    {
        /// <summary>
        /// Конфигурирование SBy-фильтров у сесии NHibernate
        /// </summary>
        public void Configure(ISession ses)
        {
            if (ses == null)
                throw new ArgumentNullException(nameof(ses));

            var sm = (SecurityManager)IocContainer.Get<ISecurityManager>();
            // Each new session gets the filter state of the singleton manager.
            sm.ConfigureSessionFilters(ses);
        }
    }
}
