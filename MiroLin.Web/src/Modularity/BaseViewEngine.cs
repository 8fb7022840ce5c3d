using System;
using System.Web.Mvc;

namespace MiroLin.Web.Modularity
{
    /// <summary>
    /// Представляет базовый класс ViewEngine, который может быть перегружен и зарегистрирован в системе
    /// </summary>
    public abstract class BaseViewEngine : RazorViewEngine
    {
        #region .ctor

        /// <summary>
        ///  Создает новый экземпляр объекта BaseViewEngine со стандартной фабрикой Виртуальных файлов и Активатора View Page.
        /// </summary>
        protected BaseViewEngine()
            : this((IViewPageActivator)null)
        { }

        /// <summary>
        /// Создает новый экземпляр объекта BaseViewEngine с набором других BaseViewEngine 
        /// со стандартной фабрикой Виртуальных файлов и Активатора View Page.
        /// </summary>
        /// <param name="engines">BaseViewEngine'ы, с которыми заполнятся текущие пути расположения файлов View Engine'а</param>
        protected BaseViewEngine(BaseViewEngine[] engines)
            : this((IViewPageActivator)null)
        {
            // Each given engine's location formats are merged into this one, so a single engine
            // searches the paths of all dependent modules.
            if (engines == null)
                throw new ArgumentNullException(nameof(engines));

            foreach (var ve in engines)
            {
                // Runs after the default and own-module paths are set, so merged paths come after
                // this engine's own.
                Register(ve);
            }
        }

        /// <summary> 
        ///  Создает новый экземпляр объекта BaseViewEngine со стандартной фабрикой Виртуальных файлов и Активатора View Page.
        /// </summary>
        /// <param name="viewPageActivator">Фаблика создающая View Page из заанного контекста контроллера и Type'а</param>
        protected BaseViewEngine(IViewPageActivator viewPageActivator) : base(viewPageActivator)
        {
            // Default non-area paths are set first. Area paths are added only when the concrete
            // engine's assembly has a module attribute.
            Initialize();
            var current = ModuleDataAttribute.GetCurrentModuleData(GetType());
            if (current == null)
                return;

            Initialize(current.ModuleAreaName, current.ModuleDllName);
        }

        /// <summary>
        /// Uses the given names instead of reading the assembly attribute, so it works for engines
        /// whose assembly has none.
        /// </summary>
        protected BaseViewEngine(string moduleAreaName, string moduleName)
        {
            Initialize();
            Initialize(moduleAreaName, moduleName);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Метод инициализации конфигурации ViewEngine'а
        /// </summary>
        /// <param name="moduleAreaName"></param>
        /// <param name="moduleName"></param>
        private void Initialize(string moduleAreaName, string moduleName)
        {
            // Module files live under "~/Modules/<moduleName>"; with "sales" the master path is
            // "~/Modules/sales/Views/Sales/{1}/{0}.cshtml" for area "Sales".
            string path = ViewEngineHelper.GetModulePath(moduleName);
            AreaMasterLocationFormats = ViewEngineHelper.GetModuleMasterViewPaths(path, moduleAreaName);
            AreaViewLocationFormats = ViewEngineHelper.GetModuleViewPaths(path, moduleAreaName);
            // Partial views use the same list as full views, which includes the Widgets folder.
            AreaPartialViewLocationFormats = ViewEngineHelper.GetModuleViewPaths(path, moduleAreaName);
        }

        /// <summary>
        /// Метод инициализации настройки путей расположения файлов MVC по умолчанию в конструкторе
        /// </summary>
        private void Initialize()
        {
            // Overwrites the base Razor lists so that only .cshtml files in these folders are
            // searched.
            MasterLocationFormats = ViewEngineHelper.GetDefaultMasterLocationFormats();
            ViewLocationFormats = ViewEngineHelper.GetDefaultLocationFormats();
            PartialViewLocationFormats = ViewEngineHelper.GetDefaultLocationFormats();
            FileExtensions = ViewEngineHelper.GetFileExtensions();
        }

        /// <summary>
        /// Регистрирует конфигурацию ViewEngine, представленного в качестве параметра, в текущем ViewEngine'е
        /// </summary>
        /// <param name="ve">ViewEngine, содержащий конфигурационные данные, которые необходимо зарегистрировать</param>
        protected void Register(BaseViewEngine ve)
        {
            if (ve == null)
                throw new ArgumentNullException(nameof(ve));

            // Merging keeps this engine's paths first, so on a clash its own templates take
            // priority over those of registered engines.
            MasterLocationFormats = ViewEngineHelper.UnionPaths(MasterLocationFormats, ve.MasterLocationFormats);
            ViewLocationFormats = ViewEngineHelper.UnionPaths(ViewLocationFormats, ve.ViewLocationFormats);
            PartialViewLocationFormats = ViewEngineHelper.UnionPaths(PartialViewLocationFormats, ve.PartialViewLocationFormats);

            AreaMasterLocationFormats = ViewEngineHelper.UnionPaths(AreaMasterLocationFormats, ve.AreaMasterLocationFormats);
            AreaViewLocationFormats = ViewEngineHelper.UnionPaths(AreaViewLocationFormats, ve.AreaViewLocationFormats);
            AreaPartialViewLocationFormats = ViewEngineHelper.UnionPaths(AreaPartialViewLocationFormats, ve.AreaPartialViewLocationFormats);

            // Runs after the paths are merged, so an override sees the combined lists.
            RegisterAdditionalConfiguration(ve);
        }

        /// <summary>
        /// Метод, который переопределяется в ViewEngine'е и вызывается для дополнительной конфигурации ViewEngine'а
        /// </summary>
        /// <param name="ve">ViewEngine</param>
        protected virtual void RegisterAdditionalConfiguration(BaseViewEngine ve)
        {

        }

        /// <summary>
        /// Возвращает путь к PartialView и данные, относительно которых будет построен PartialView
        /// </summary>
        /// <param name="controllerContext"></param>
        /// <param name="partialViewName"></param>
        /// <param name="useCache"></param>
        /// <returns></returns>
        public override ViewEngineResult FindPartialView(ControllerContext controllerContext, string partialViewName, bool useCache)
        {
            // Lets a caller pick the area with the "{Area}View" syntax before the normal Razor
            // lookup.
            return ViewEngineHelper.FindPartialView(base.FindPartialView, controllerContext, partialViewName, useCache);
        }
        #endregion
    }
}
