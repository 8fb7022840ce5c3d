using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using RazorGenerator.Mvc;

namespace MiroLin.Web.Modularity
{
    /// <summary>
    /// Представляет базовый класс Precompiled ViewEngine, который может быть перегружен и зарегистрирован в системе
    /// </summary>
    public class BasePrecompiledViewEngine : CompositePrecompiledMvcEngine
    {
        #region  Static Members

        /// <summary>
        /// This assembly's own precompiled views are always added, so shared views compiled here
        /// are found by every module.
        /// </summary>
        private static readonly Type[] _defaultTypesOfAssemblies = { typeof(BasePrecompiledViewEngine) };

        /// <summary>
        /// Преобразует данные ViewEngine и другие данные чтобы получить рад объектов с которыми
        /// может работать базовый конструктор PrecompiledViewEngine
        /// </summary>
        /// <param name="self">Type текущей сборки</param>
        /// <param name="data">PrecompiledViewEngine, которые являются зависимостями данного модуля</param>
        /// <returns></returns>
        private static PrecompiledViewAssembly[] ToPrecompiledViewAssembly(Type self, params BasePrecompiledViewEngine[] data)
        {
            if (self == null)
                throw new ArgumentNullException(nameof(self));
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            List<PrecompiledViewAssembly> ves = new List<PrecompiledViewAssembly>();

            // Each dependency contributes its assembly, mapped under "~/Areas/<area>" when it has
            // a module attribute, or at the root when it has none.
            foreach (var ve in data)
            {
                var type = ve.GetType();
                var moduleDataAttribute = ModuleDataAttribute.GetCurrentModuleData(type);
                var path = moduleDataAttribute == null ? null : ViewEngineHelper.GetAreaPath(moduleDataAttribute.ModuleAreaName);

                ves.Add(new PrecompiledViewAssembly(type.Assembly, path));
            }

            // Core views are added after the dependencies but before the module itself.
            foreach (var type in _defaultTypesOfAssemblies)
                ves.Add(new PrecompiledViewAssembly(type.Assembly, null));

            // The module's own assembly is added last, with its area path if it has a module
            // attribute.
            var moduleData = ModuleDataAttribute.GetCurrentModuleData(self);
            var areaPath = moduleData == null ? null : ViewEngineHelper.GetAreaPath(moduleData.ModuleAreaName);
            ves.Add(new PrecompiledViewAssembly(self.Assembly, areaPath));


            return ves.ToArray();
        }

        #endregion

        #region .ctor

        /// <summary>
        /// Создает пустой PrecompiledViewEngine
        /// </summary>
        public BasePrecompiledViewEngine() : base()
        {
            // Defaults are set first. Area paths are only set when the concrete type's assembly
            // declares a module.
            Initialize();

            var current = ModuleDataAttribute.GetCurrentModuleData(GetType());
            if (current == null)
                return;

            Initialize(current.ModuleAreaName);
        }

        /// <summary>
        /// типизированный конструктор PrecompiledViewEngine
        /// </summary>
        /// <param name="self">Тип из сборки данного модуля</param>
        /// <param name="dependencies">PrecompiledViewEngine'ы, которые являются зависимостями данного модуля</param>
        public BasePrecompiledViewEngine(Type self, params BasePrecompiledViewEngine[] dependencies)
            : this(ToPrecompiledViewAssembly(self, dependencies))
        {
            // Dependencies' path lists are merged after the base engine has already been built
            // from their assemblies.
            if (dependencies == null)
                throw new ArgumentNullException(nameof(dependencies));

            foreach (var ve in dependencies)
            {
                Register(ve);
            }
        }

        public BasePrecompiledViewEngine(params PrecompiledViewAssembly[] viewAssemblies) : this(viewAssemblies, null) { }

        public BasePrecompiledViewEngine(IEnumerable<PrecompiledViewAssembly> viewAssemblies, IViewPageActivator viewPageActivator) : base(viewAssemblies, viewPageActivator)
        {
            var current = ModuleDataAttribute.GetCurrentModuleData(GetType());
            if (current == null)
                return;

            Initialize(current.ModuleAreaName);

            Initialize();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Метод инициализации конфигурации Precompiled ViewEngine'а
        /// </summary>
        /// <param name="moduleAreaName"></param>
        private void Initialize(string moduleAreaName)
        {
            // Precompiled views are addressed by virtual paths under "~/Areas/<area>", matching
            // the path each assembly was mapped to.
            AreaMasterLocationFormats = ViewEngineHelper.GetMasterModuleVirtualViewPaths(moduleAreaName);
            AreaViewLocationFormats = ViewEngineHelper.GetModuleVirtualViewPaths(moduleAreaName);
            AreaPartialViewLocationFormats = ViewEngineHelper.GetModuleVirtualViewPaths(moduleAreaName);
        }

        /// <summary>
        /// Метод инициализации настройки путей расположения файлов MVC по умолчанию в конструкторе
        /// </summary>
        private void Initialize()
        {
            MasterLocationFormats = ViewEngineHelper.GetDefaultMasterLocationFormats();
            ViewLocationFormats = ViewEngineHelper.GetDefaultLocationFormats();
            PartialViewLocationFormats = ViewEngineHelper.GetDefaultLocationFormats();
            FileExtensions = ViewEngineHelper.GetFileExtensions();
        }

        /// <summary>
        /// Регистрирует конфигурацию ViewEngine, представленного в качестве параметра, в текущем ViewEngine'е
        /// </summary>
        /// <param name="ve">ViewEngine, содержащий конфигурационные данные, которые необходимо зарегистрировать</param>
        public void Register(BasePrecompiledViewEngine ve)
        {
            if (ve == null)
                throw new ArgumentNullException(nameof(ve));

            // Existing entries stay first, so this engine's paths take priority over the
            // registered ones.
            MasterLocationFormats = ViewEngineHelper.UnionPaths(MasterLocationFormats, ve.MasterLocationFormats);
            ViewLocationFormats = ViewEngineHelper.UnionPaths(ViewLocationFormats, ve.ViewLocationFormats);
            PartialViewLocationFormats = ViewEngineHelper.UnionPaths(PartialViewLocationFormats, ve.PartialViewLocationFormats);

            AreaMasterLocationFormats = ViewEngineHelper.UnionPaths(AreaMasterLocationFormats, ve.AreaMasterLocationFormats);
            AreaViewLocationFormats = ViewEngineHelper.UnionPaths(AreaViewLocationFormats, ve.AreaViewLocationFormats);
            AreaPartialViewLocationFormats = ViewEngineHelper.UnionPaths(AreaPartialViewLocationFormats, ve.AreaPartialViewLocationFormats);

            RegisterAdditionalConfiguration(ve);
        }

        /// <summary>
        /// Метод, который переопределяется в ViewEngine'е и вызывается для дополнительной конфигурации Precompiled ViewEngine'а
        /// </summary>
        /// <param name="ve">PrecompiledViewEngine</param>
        protected virtual void RegisterAdditionalConfiguration(BasePrecompiledViewEngine ve)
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
            => ViewEngineHelper.FindPartialView(base.FindPartialView, controllerContext, partialViewName, useCache);

        #endregion
    }
}
