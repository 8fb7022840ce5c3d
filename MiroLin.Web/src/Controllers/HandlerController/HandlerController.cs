/*
 * Serves data for client widgets to authenticated users. It provides property tree lists for an
 * entity type looked up by its Guid, parameter descriptions for a property path, sliding-date
 * evaluation, a calendar drop-down list and a tree filtered by the User type. Type ids are
 * resolved through ClassesByIdRegistry and tree building is delegated to ViewHelper; the export
 * and import tree actions share one private method and differ only in tree type. Access is gated
 * by the class Authorize attribute, by FRSecurity on most actions and by the FluentSecurity rule
 * in ConfigSecurity.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using FluentSecurity;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Extenders;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.DateAndTime;

namespace MiroLin.Web.Controllers.HandlerController
{
    /// <summary>
    /// Класс HandlerController.
    /// </summary>
    [Authorize]
    public class HandlerController : IxnedorBaseController
    {
        /// <summary>
        /// Метод GetTreeListData.
        /// </summary>
        /// <param name="request">Запрос источника данных.</param>
        /// <param name="typeId">ID типа.</param>
        /// <param name="treeType">Тип дерева (поля, с групировками и пр.).</param>
        /// <param name="selectedNodes">Выделенные узлы.</param>
        /// <param name="showRequired">Показывать ли поля обязательные для заполнения.</param>
        /// <returns>JsonResult.</returns>
        [FRSecurity]
        public JsonResult GetTreeListData([DataSourceRequest] DataSourceRequest request, Guid typeId, TreeType treeType, string[] selectedNodes, bool showRequired = false, bool
            expand = false)
        {
            Type type = ClassesByIdRegistry.GetTypeById(typeId);

            // An unknown type id returns an empty JSON object instead of an error.
            if (type == null)
            {
                return Json(new object());
            }

            // The node id is read from the raw request parameters rather than from a bound
            // argument, and it is null when the request does not carry it.
            string id = this.Request.Params["id"];

            return Json(ViewHelper.GetTreeListData(type, treeType, id, request, selectedNodes, showRequired));
        }

        /// <summary>
        /// Метод GetEntityPropertiesTreeForExport.
        /// </summary>
        /// <param name="typeId">Тип.</param>
        /// <param name="selectedNodes">Выделенные узлы.</param>
        /// <returns>JsonResult.</returns>
        public JsonResult GetEntityPropertiesTreeForExport([DataSourceRequest] DataSourceRequest request, Guid typeId, string[] selectedNodes, string
            id, bool showRequired = false, bool expandAll = false)
        {
            // Export trees have no lookup option; only the import action can switch to
            // ImportWithLookups.
            return BaseGetEntityPropertiesTree(request, TreeType.Export, typeId, id, selectedNodes, showRequired, expandAll);
        }

        public JsonResult GetEntityPropertiesTreeForImport([DataSourceRequest] DataSourceRequest request, Guid typeId, string[] selectedNodes, string id, bool showRequired = false, bool includeLookups = false, bool expandAll = false)
        {
            return BaseGetEntityPropertiesTree(request, includeLookups ? TreeType.ImportWithLookups : TreeType.Import, typeId, id, selectedNodes, showRequired, expandAll);
        }

        private JsonResult BaseGetEntityPropertiesTree(DataSourceRequest request, TreeType category,
            Guid typeId, string id, string[] selectedNodes, bool showRequired, bool expandAll = false)
        {
            // The resolved type is passed on without a null check, and these calls also forward
            // expandAll and a final true flag that GetTreeListData does not pass.
            Type type = ClassesByIdRegistry.GetTypeById(typeId);
            return Json(ViewHelper.GetTreeListData(type, category, id, request, selectedNodes, showRequired,
                expandAll, true));
        }

        /// <summary>
        /// Метод GetParamData.
        /// </summary>
        /// <param name="propertyPath">Строка пути до свойства.</param>
        /// <param name="paramType">Тип параметра.</param>
        /// <returns>ActionResult.</returns>
        [FRSecurity]
        public ActionResult GetParamData(string propertyPath, string paramType)
        {
            // An empty JSON object is the answer when neither the path nor the type is given.
            string strResult = "{}";
            var paramViewItem = new ParamViewItem
            {
                PropertyPath = propertyPath,
                PrmType = paramType
            };

            // Either value alone is enough to request a parameter description.
            if (!String.IsNullOrEmpty(paramViewItem.PropertyPath) || !String.IsNullOrEmpty(paramViewItem.PrmType))
            {
                strResult = ParamViewItemHelper.GetParamItemJson(paramViewItem, this.ControllerContext);
            }

            return Content(strResult, "application/json");
        }

        [FRSecurity, HttpGet]
        public ActionResult GetParamDataByPath(string propertyPath)
        {
            // The parameter type is derived from the path itself, as the assembly-qualified name
            // of the property's type.
            var propertyPathInfo = new PropertyPathInfo(propertyPath);
            var strResult = ParamViewItemHelper.GetParamItemJson(new ParamViewItem
            {
                PrmType = propertyPathInfo.PropertyType.AssemblyQualifiedName,
                PropertyPath = propertyPath
            }, this.ControllerContext);

            return Content(strResult, "application/json");
        }

        /// <summary>
        /// Возвращает вычисленное по формуле (задающей скользящую дату) значение. Дата возвращается в формате, указанном в dateFormat
        /// </summary>
        /// <param name="formula">Формула скользящей даты.</param>
        /// <param name="dateFormat">Формат даты.</param>
        /// <returns>Дата в заданном формате.</returns>
        [HttpGet, ReadOnlyContext]
        public string GetSlidingDate(string formula, string dateFormat)
        {
            // Dates inside the formula are parsed with the caller's dateFormat, and the computed
            // date is formatted back with the same format and the culture from Cult.Cur.
            return
                SlidingDateCalculator.CalculateDate(formula, arg =>
                {
                    try
                    {
                        // A null provider makes ParseExact use the current culture's format
                        // information.
                        return DateTime.ParseExact(arg, dateFormat, null);
                    }
                    catch
                    {
                        // The bare catch turns any unparsable, null or empty value, or a null
                        // format, into DateTime.MinValue instead of failing the request.
                        return DateTime.MinValue;
                    }
                }).ToString(dateFormat, Cult.Cur());
        }

        [FRSecurity, HttpGet,ReadOnlyContext]
        public ActionResult GetCalendarsForDropDown()
        {
            // The calendar repository is resolved from the IoC container on each call.
            var repo = IocContainer.Get<IRepositoryExtended<Calendar, int>>();
            // Each calendar becomes a Text/Value pair, its code as the text and its id as the
            // value, for a drop-down.
            return Json(repo.GetAll().Select(c => new { Text = c.Code, Value = c.Id }));
        }

        /// <summary>
        /// Метод GetUserTreeListData.
        /// </summary>
        /// <param name="classid">Id класса.</param>
        /// <returns>JsonResult.</returns>
        [FRSecurity, HttpGet, ReadOnlyContext]
        public JsonResult GetUserTreeListData(string classid)
        {
            // Asks ViewHelper for tree data filtered by the User type for the given class id, then
            // reshapes it into drop-down tree form.
            return Json(ViewHelper.ConvertToDropDownTree(ViewHelper.GetTreeListDataByPropertyType(classid, typeof (User))));
        }

        /// <summary>
        ///     Конфигурирует правила безопасности.
        /// </summary>
        /// <param name="configurator">Конфигуратор правил</param>
        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException("configurator");
            }

            // A null configurator throws; this rule denies anonymous access to every action of
            // this controller.
            configurator.For<HandlerController>().DenyAnonymousAccess();
        }
    }
}
