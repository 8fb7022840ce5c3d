using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Mvc;

namespace MiroLin.Web.Modularity
{
    /// <summary>
    /// Реализует часто используемые способы получения коллекции определенных элементов
    /// </summary>
    public static class ViewEngineHelper
    {
        #region Static Methods

        /// <summary>
        /// Объединяет элементы из строкового массива
        /// </summary>
        /// <param name="source">Исходный элемент</param>
        /// <param name="newOnes">Данные из объединения</param>
        /// <returns></returns>
        public static string[] UnionPaths(string[] source, params string[] newOnes)
        {
            // An empty or null source is replaced by newOnes. Otherwise existing entries keep
            // their order and duplicates are dropped: {"a","b"} with {"b","c"} gives
            // {"a","b","c"}.
            return source != null && source.Length > 0
            ? source.Union(newOnes).Distinct().ToArray()
            : newOnes;
        }

        /// <summary>
        /// Возвращает путь до файлов, находящихся лежащих в заданном модуле
        /// </summary>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public static string GetModulePath(string moduleName) => "~/Modules/" + moduleName;

        /// <summary>
        /// Возвращает путь до файлов, находящихся лежащих в заданной области
        /// </summary>
        /// <param name="moduleAreaName"></param>
        /// <returns></returns>
        public static string GetAreaPath(string moduleAreaName) => "~/Areas/" + moduleAreaName;

        /// <summary>
        /// Возвращает массив возможных расширений линий кода отображения
        /// </summary>
        /// <returns></returns>
        public static string[] GetFileExtensions() => new[] { "cshtml" };

        /// <summary>
        /// Возвращает массив основных файлов, лежащих в основе ViewEngine в по умолчанию
        /// </summary>
        /// <returns></returns>
        public static string[] GetDefaultMasterLocationFormats()
            => new[] { "~/Views/{1}/{0}.cshtml",
                "~/Views/Shared/{0}.cshtml"
            };

        /// <summary>
        /// Возвращает массив основных и расширенных файлов, лежащих в основе ViewEngine в по умолчанию
        /// </summary>
        /// <returns></returns>
        public static string[] GetDefaultLocationFormats()
            => GetDefaultMasterLocationFormats().Union(new[] { "~/Views/Widgets/{0}.cshtml",
                "~/bin/Views/{1}/{0}.cshtml",
                "~/bin/Views/Widgets/{0}.cshtml"
            })
            .ToArray();

        /// <summary>
        /// Возвращает массив основных файлов, лежащих в основе ViewEngine для области
        /// </summary>
        /// <param name="path">Путь, в котором будет пласироваться поиск файлов</param>
        /// <param name="moduleAreaName">Имя области</param>
        /// <returns></returns>
        public static string[] GetModuleMasterViewPaths(string path, string moduleAreaName)
            => new[] { path + "/Views/" + moduleAreaName + "/{1}/{0}.cshtml",
            path + "/Views/" + moduleAreaName + "/Shared/{0}.cshtml"
        };

        /// <summary>
        /// Возвращает массив основных и расширенных файлов, лежащих в основе ViewEngine для области
        /// </summary>
        /// <param name="path">Путь, в котором будет пласироваться поиск файлов</param>
        /// <param name="moduleAreaName">Имя области</param>
        /// <returns></returns>
        public static string[] GetModuleViewPaths(string path, string moduleAreaName)
            => GetModuleMasterViewPaths(path, moduleAreaName).Union(new []
                {
                    path + "/Views/Widgets/{0}.cshtml"
                })
            .ToArray();

        /// <summary>
        /// Возвращает массив основных файлов, лежащих в основе ViewEngine для виртуального модуля
        /// </summary>
        /// <param name="moduleAreaName"></param>
        /// <returns></returns>
        public static string[] GetMasterModuleVirtualViewPaths(string moduleAreaName)
            => new[] { "~/Areas/" + moduleAreaName + "/Views/" + moduleAreaName + "/{1}/{0}.cshtml",
            "~/Areas/" + moduleAreaName + "/Views/" + moduleAreaName + "/Shared/{0}.cshtml"
        };

        /// <summary>
        /// Возвращает массив основных и расширенных файлов, лежащих в основе ViewEngine для виртуального модуля
        /// </summary>
        /// <param name="moduleAreaName"></param>
        /// <returns></returns>
        public static string[] GetModuleVirtualViewPaths(string moduleAreaName)
            => GetMasterModuleVirtualViewPaths(moduleAreaName).Union(
                new[]{"~/Areas/" + moduleAreaName + "/Views/Widgets/{0}.cshtml"})
            .ToArray();

        #endregion

        /// <summary>
        /// Метод получения PartialView, превращающий
        /// стиль вызова PartialView из string.Format("{{{0}}}{1}", ModuleAreaName, viewName)
        /// в viewName с соответствующим определением параметра area
        /// </summary>
        /// <param name="baseFindPartialView">
        /// Метод поиска PartialView,
        /// который будет вызван после определения параметра area и check syntax
        /// </param>
        /// <param name="controllerContext"></param>
        /// <param name="partialViewName"></param>
        /// <param name="useCache"></param>
        /// <returns>Возвращает результат найденного PartialView вместе с переопределенным параметром area</returns>
        public static ViewEngineResult FindPartialView(
        Func<ControllerContext, string, bool, ViewEngineResult>
            baseFindPartialView, ControllerContext controllerContext, string partialViewName, bool useCache)
        {
            if (baseFindPartialView == null)
                throw new ArgumentNullException(nameof(baseFindPartialView));
            if (controllerContext == null)
                throw new ArgumentNullException(nameof(controllerContext));

            // The area is written in braces before the view name, as in "{Sales}Grid".
            var regex = new Regex("{(.*)}(.*)");
            var match = regex.Match(partialViewName);

            if (match.Groups.Count != 3)
                return baseFindPartialView(controllerContext, partialViewName, useCache);

            // For "{Sales}Grid" this gives area "Sales" and view name "Grid".
            var area = match.Groups[1].Value;
            partialViewName = match.Groups[2].Value;

            // The area data token is set on the current route data before the lookup, so the
            // engine searches the area location formats for that area. The change stays on the
            // context after this call.
            if (!controllerContext.RouteData.DataTokens.TryGetValue("area", out object areaValue))
                controllerContext.RouteData.DataTokens.Add("area", area);
            else
                controllerContext.RouteData.DataTokens["area"] = area;

            return baseFindPartialView(controllerContext, partialViewName, useCache);
        }
    }
}
