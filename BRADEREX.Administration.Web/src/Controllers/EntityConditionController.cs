/*
 * Backs the entity condition editor on edit and details cards by registering the "entityCondition"
 * card script and a window.entityCondition object with the link to GetEntityControllerAndArea, the
 * name of the lookup action and the advanced condition types. GetEntityControllerAndArea turns a
 * class id into the area, controller and partial view action that load the filter, and here these
 * always point back at this controller's GetCardFilterForInterface. That action builds a filter
 * configuration model for the resolved type and points its tree list at
 * GetTreeListDataForInterface with the same class id. Each step resolves the class id to a type
 * through ClassesByIdRegistry.
 */
using BRADEREX.Administration.Web.Models.Condition;
using MiroLin.BL;
using MiroLin.Web;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tools;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using Kendo.Mvc.UI;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Administration.Web.Controllers
{
    public class EntityConditionController : BaseEditController<EntityCondition, EntityConditionVM, int, EntityConditionIndexModel, ConfiguredCardModel<EntityConditionVMConfigurator>, EntityConditionRights>
    {
        public EntityConditionController(Lazy<IBaseEditControllerHelper<EntityCondition, EntityConditionVM, int>> controllerHelper) : base(controllerHelper)
        {
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            InitializeScriptsForComponent();
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            InitializeScriptsForComponent();
        }

        /// <summary>
        /// Runs after the base edit or details scripts, so the condition script and its context
        /// object come in addition to whatever the base card registers.
        /// </summary>
        private void InitializeScriptsForComponent()
        {
            JavascriptHelper.AddCardScript(ViewData, "entityCondition");

            // The pooled builder starts at 512 characters and goes back to the pool inside
            // GetStringAndRelease, so it must not be touched after that call.
            var sb = PooledStringBuilder.Get(512);
            // Each property needs its own explicit ',' append, so adding a property without a
            // separator produces an invalid object literal; lookupActionName carries only the
            // action name, not a link.
            sb.AppendLine("window.entityCondition = {")
                .AddJsProperty("entityControllerAndAreaActionUrl", ControllerTools.GetControllerActionLink(GetType(), nameof(GetEntityControllerAndArea)))
                .Append(',')
                .AddJsProperty("lookupActionName", nameof(GetFilterLookupValuesList))
                .Append(',')
                .AddEnumJsObject<EntityConditionAdvancedType>("advancedCondsTypes")
                .Append("};");
            JavascriptHelper.AddCustomCardScript(ViewData, "entityConditionContext", PooledStringBuilder.GetStringAndRelease(sb));
        }

        [ReadOnlyContext]
        [HttpGet]
        public JsonResult GetEntityControllerAndArea(string classId)
        {
            // The result is dereferenced through IsInterface just below.
            var type = ClassesByIdRegistry.GetTypeById(classId);
            string area, controllerName;
            string entityTypeName = null;

            string actionName;
            // Both branches return this controller's area and name and the same action with
            // classId in the query string, and only a non-interface type also sends its full name
            // as EntityTypeName, which stays null for interfaces.
            if (!type.IsInterface)
            {
                // A concrete class gets the area and controller of its own lookup controller, and
                // the class's full name is sent as EntityTypeName.
                // (the lookup controllers have no card filter action here: the editor of any class comes from this one)
                area = ControllerArea;
                controllerName = ControllerName;
                actionName = nameof(GetCardFilterForInterface) + "?classId=" + classId;
                entityTypeName = type.FullName;
            }
            else
            {
                area = ControllerArea;
                controllerName = ControllerName;
                actionName = nameof(GetCardFilterForInterface) + "?classId=" + classId;
            }

            // The client reads these exact property names, so renaming them changes the response
            // contract.
            return Json(new
            {
                Area = area,
                Controller = controllerName,
                PartialViewAction = actionName,
                EntityTypeName = entityTypeName
            });
        }

        [ReadOnlyContext]
        public ActionResult GetCardFilterForInterface(HashSet<EntityFilterParameter> filters, string classId, EntityConditionAdvancedType advancedConditionType = EntityConditionAdvancedType.None)
        {
            var type = ClassesByIdRegistry.GetTypeById(classId);
            var entityFilter = new EntityFilterParameters { Filters = filters };

            // A new helper is made per request with the chosen advanced type, and Init must run
            // before GetConfigurationModel; the third Init argument is passed as null.
            EntityConditionFilterHelper configurationHelper = new EntityConditionFilterHelper(advancedConditionType);
            configurationHelper.Init(entityFilter, type, null);

            var filterModel = configurationHelper.GetConfigurationModel(ControllerContext);
            // An empty JavaScript function, so changing a filter value on the card triggers no
            // client action.
            filterModel.FilterValueChangedHandler = "function(){}";
            // Tree list requests return to GetTreeListDataForInterface on this controller carrying
            // the same classId, so the tree is built for the same type as the filter.
            filterModel.TreeListDataPath = new RouteValueDictionary
            {
                { "Area", ControllerArea },
                { "Controller", ControllerName },
                { "Action", nameof(GetTreeListDataForInterface) },
                { "classId", classId }
            };

            return PartialView("_CardFilterContainer", filterModel);
        }

        public JsonResult GetTreeListDataForInterface([DataSourceRequest] DataSourceRequest request, TreeType treeType, string[] selectedNodes, string classId)
        {
            var entityType = ClassesByIdRegistry.GetTypeById(classId);
            // The node id is read from the raw request parameters (query string, form, cookies or
            // server variables) instead of being bound as an argument, and it is null when absent.
            var id = Request.Params["id"];

            return Json(ViewHelper.GetTreeListData(entityType, treeType, id, request, selectedNodes, false));
        }
    }
}
