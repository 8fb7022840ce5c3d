using System;
using System.Reflection;

namespace MiroLin.Web.Modularity
{
    /// <summary>
    /// Атрибут, указывабщий данные о текущем модуле
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Assembly)]
    public sealed class ModuleDataAttribute : System.Attribute
    {
        #region Static Members

        /// <summary>
        /// Возвращает значение атрибута текущего контекста
        /// </summary>
        /// <param name="type">Тип, имя сборки которого будет проверяться</param>
        /// <returns></returns>
        public static ModuleDataAttribute GetCurrentModuleData(Type type)
        {
            // The assembly of this type is the one whose module attribute is read, so a null type
            // has nothing to look up.
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            // Returns null when the assembly carries no ModuleDataAttribute, and callers treat
            // that as "not a module".
            return type.Assembly.GetCustomAttribute<ModuleDataAttribute>();
        }

        /// <summary>
        /// Возвращает имя модуля, представленного DLL с именем сборки, лежащей в основе декларируемого типа
        /// </summary>
        /// <param name="type">Тип, имя сборки которого будет проверяться</param>
        /// <returns></returns>
        public static string GetCurrentModuleAreaName(Type type)
        {
            var attr = GetCurrentModuleData(type);

            // Null when the assembly has no module attribute, so callers can fall back to the
            // default, non-area view paths.
            return attr?.ModuleAreaName;
        }

        #endregion

        #region .ctor

        /// <summary>
        /// Kept private so the attribute can only be declared with both the area name and the DLL
        /// name.
        /// </summary>
        private ModuleDataAttribute()
        { }

        /// <summary>
        /// Создает объект атрибута с заданными именем области и имени модуля
        /// </summary>
        /// <param name="moduleAreaName">Имя области модуля</param>
        /// <param name="moduleName">Имя модуля</param>
        public ModuleDataAttribute(string moduleAreaName, string moduleName)
        {
            // ModuleName is derived from the area name: an area "Sales" gives the module name
            // "salesm".
            ModuleAreaName = moduleAreaName;
            ModuleDllName = moduleName;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Имя области (Area), которое являтся частью пути до файлов с кодом отображения
        /// </summary>
        public string ModuleAreaName { get; }

        /// <summary>
        /// Имя DLL модуля, в котором лежат файлы с кодом отображения
        /// </summary>
        public string ModuleDllName { get; }

        /// <summary>
        /// Имя модуля, которое является частью пути до файлов с кодом отображения
        /// </summary>
        public string ModuleName => ModuleAreaName.ToLowerInvariant() + "m";

        #endregion
    }
}
