/*
 * Serves the list, create, edit and detail screens for import structures, plus JSON endpoints used
 * by the structure editor. Create applies defaults from GetEntityForCreate, then takes the entity
 * path from the query string. TestImport saves a posted structure inside a transaction, runs a
 * test reimport of supplied row data against it, and rolls the transaction back on every path. The
 * lookup, calculator, condition and parameter actions read registered components from the IoC
 * container and serialize their descriptions. _ListUnsaved reads filter and view ids from request
 * parameters before delegating to _List.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web.Logging;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using MiroLin.Web.Modularity;
using BRADEREX.Administration.Web.Models;
using BRADEREX.Administration.Web.Models.ExportImport;
using Castle.Core.Internal;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;

namespace BRADEREX.Administration.Web.Controllers
{
    /// <summary>
    /// Контроллёр структур импорта
    /// </summary>
    public class StructureController : BaseEditController<Structure, Structure, long, StructureIndexModel,
        ConfiguredCardModel<StructureViewModelConfigurator>, StructureRights>
    {
        public StructureController(Lazy<IBaseEditControllerHelper<Structure, Structure, long>> controllerHelper) : base(controllerHelper) { }

        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            // Assigning to the key replaces any list the base stored under GridScripts, so the
            // index grid gets only converterGrid.
            ViewData["GridScripts"] = new List<string> { "converterGrid" };
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();

            MiroLin.Web.JavascriptHelper.AddCardScript(ViewData, "structureCard");
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();

            // Details uses the same card script as edit.
            MiroLin.Web.JavascriptHelper.AddCardScript(ViewData, "structureCard");
        }

        [MiroLin.Web.Logging.ActionTypeActivityLog(MiroLin.Tech.BL.Logging.UserActivity.ActionType.Create)]
        public override ActionResult Create()
        {
            // The logged link is built from the localized controller name plus "/Create".
            Logger.LogOpenMessage(GetAHrefForCurrentUrl(this.GetControllerLocalizedName() + "/Create"));

            // When CurrentMethod is not set, reflection supplies this Create method instead.
            var method = CurrentMethod ?? System.Reflection.MethodBase.GetCurrentMethod();
            return CardCreateActionBuilder(method, InitializeCreate, () =>
            {
                // This call already applies the defaults set in GetEntityForCreate.
                var ent = GetEntityForCreate();
                var eArch = (ent as EntityWithExtenders<Structure, long>);
                if (eArch != null && eArch.Entity != null)
                {
                    // The query value may list several comma-separated paths, and only the last
                    // non-empty one is kept. For example, "Orders,Order.Lines," gives
                    // "Order.Lines". Whitespace-only or missing values leave the path unchanged.
                    if (!string.IsNullOrWhiteSpace(Request.QueryString[_propNameEntityPath]))
                        eArch.Entity.EntityPath = Request.QueryString[_propNameEntityPath].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Last();
                }
                return ent;
            });
        }

        protected override object GetEntityForCreate()
        {
            var ent = base.GetEntityForCreate();
            EntityWithExtenders<Structure, long> ew = ent as EntityWithExtenders<Structure, long>;
            if (ew != null && ew.Entity != null)
            {
                // Defaults are a pipe delimiter, variable-length rows and import usage. They are
                // set only when the base returned a wrapper holding an entity.
                ew.Entity.DefaultDelimiter = "|";
                ew.Entity.DefaultRowType = StructureRowType.Variable;
                ew.Entity.UsedIn = StructureUsageType.Import;
            }
            
            return ent;
        }

        /// <summary>
        /// This is the query-string key read by Create. It matches the card's property path for
        /// EntityPath.
        /// </summary>
        private static readonly string _propNameEntityPath = "Entity.EntityPath";

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        public ActionResult TestImport(Structure entity, string rowData)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            // rowData arrives as Base64 of UTF-8 text, for example "YWJj" becomes "abc", and null
            // decodes to an empty string. Malformed Base64 throws FormatException here, before the
            // try, so no transaction is opened or rolled back.
            rowData = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(rowData ?? string.Empty));
            try
            {
                // If we are dealing with uploaded structure, we generate unique code for it anyway
                var sessionHelper = IocContainer.Get<ISessionHelper>();
                // The finally block rolls this transaction back on every exit, including the
                // successful return. Nothing saved or imported during the test persists.
                sessionHelper.BeginTransaction();

                entity.Code = Guid.NewGuid().ToString();
                // Resetting Id to the default 0 means the posted id is not used for the test save.
                entity.Id = default(long);

                try
                {
                    // The using block disposes the returned helper whenever the block exits,
                    // including through the return inside it.
                    using (XEyeDisablerHelper.TemporaryDisableTicketsCreation())
                    {
                        IocContainer.Get<IRepository<Structure, long>>().Update(entity);
                        ((ISesWrapper) IocContainer.Get<ISessionHelper>()).Flush();
                        // A throwaway reject carries the test structure to the reimport helper,
                        // with Id long.MinValue and revision 0. No other fields are set.
                        var reject = new EntityWithExtenders<ImportReject, long>
                        {
                            Entity = new ImportReject {UsedStructure = entity, Id = long.MinValue, UsedStructRev = 0}
                        };
                        // The helper is called with test: true, and its result is serialized as
                        // the response as is.
                        var importResultTest = RejectsReimportHelper.Reimport(reject, rowData, test: true);
                        return Json(importResultTest);
                    }
                }
                catch (ValidationException exception)
                {
                    // Warnings maps the first error's property name to its message for each
                    // invalid entity. ToDictionary throws if two entities report the same first
                    // property name, and First throws if an entry has no errors. Data echoes the
                    // entity with its generated code.
                    return
                        Json(new
                        {
                            Result = "nok",
                            Warnings = exception.InvalidEntities.ToDictionary(i => i.Value.First().PropertyName, i => i.Value.First().Message),
                            Data = entity
                        });
                }
                catch (Exception exception)
                {
                    // Any other failure is reported as "nok" with only the exception message as a
                    // warning.
                    return Json(new
                    {
                        Result = "nok",
                        Warnings = new List<string> {exception.Message},
                        Data = entity
                    });
                }
            }
            finally
            {
                IocContainer.Get<ISessionHelper>().RollbackTransaction();
            }
        }

        [HttpGet]
        public ActionResult GetCalculators(PropertyPathInfo pInfo)
        {
            // The list stays empty when no import helper exists for the root entity type. A null
            // pInfo passes a null type to GetImportHelperFor.
            var items = new List<FieldCalculator>();
            var impSvc = ImportHelper.GetImportHelperFor(pInfo?.RootEntityType);
            if (impSvc != null)
                items.AddRange(
                    from calc in impSvc.GetAvailableCalculatorsForField(pInfo)
                    select calc as FieldCalculator);
            return Content(JSON.ToJson(items, true, true, 10, false, true, true), "application/json");
        }

        [HttpGet]
        public ActionResult GetConditions(string entityTypeId)
        {
            // An empty or null id returns no content rather than an empty JSON array.
            if (string.IsNullOrEmpty(entityTypeId))
                return new EmptyResult();

            var entityType = ClassesByIdRegistry.GetTypeById(entityTypeId);
            // Each condition is projected to its Code as Name and its Id.
            var items = from item in EntityConditionMethods.GetEntityConditionList(entityType, false, false)
                        select new {Name = item.Code, Id = item.Id};

            return Content(JSON.ToJson(items, true, true, 10, false, true, true), "application/json");
        }

        [HttpGet]
        public ActionResult GetLookups(string entity)
        {
            var lookupItems = new List<LookupItem>();
            // The entity argument is a property path string, which gives both the root entity type
            // and the target property type.
            var pInfo = new PropertyPathInfo(entity);
            // Candidates are calculators registered for the root entity type, plus lookups that
            // map object[] to the property's type.
            var calculators = IocContainer.GetAssignableHandlers(typeof (IImportCalculator<>).MakeGenericType(pInfo.RootEntityType));
            var lookups = IocContainer.GetAssignableHandlers(typeof (IImportLookup<,>).MakeGenericType(typeof (object[]), pInfo.PropertyType));
            // Union yields a handler listed in both sets only once.
            foreach (var item in calculators.Union(lookups))
            {
                var id = item.ComponentModel.ComponentName.Name;
                // Each candidate is resolved again by its component name as IImportLookup.
                // Calculators are recognized by also implementing IImportCalculator.
                var importLookup = IocContainer.Get<IImportLookup>(item.ComponentModel.ComponentName.Name);
                var calc = importLookup as IImportCalculator;
                var isCalc = calc != null;
                if (isCalc)
                {
                    var applicableFields = calc.GetApplicableFields();
                    // A calculator is skipped only when it declares applicable fields and none of
                    // them matches the requested path. An empty list makes it apply to any field.
                    // For example, applicable fields ["Order.Date"] with request "Order.Amount"
                    // skips it.
                    if (applicableFields.Count > 0 && applicableFields.All(t => new PropertyPathInfo(t) != entity))
                        continue;
                }
                var parameters = importLookup.GetParameters();
                // Each parameter becomes a view item holding its key, assembly-qualified type
                // name, description and default value.
                var pItems = (from param in parameters
                              select new ParamViewItem
                              {
                                  Name = param.Key,
                                  PrmType = param.Value.Type.AssemblyQualifiedName,
                                  Text = param.Value.Description,
                                  Default = param.Value.DefaultValue
                              }).ToList();
                var localizedName = LocalizationHelper.GetEntityCaption(importLookup.GetType());
                var lookupItem = new LookupItem
                {
                    Name = id,
                    Path = pInfo.ToString(),
                    Params = ParamViewItemHelper.GetParamItemsJson(pItems, ControllerContext),
                    LocalizedName = localizedName,
                    IsRequired = importLookup.IsRequired,
                    Hint = importLookup.Description
                };
                // Calculator dependent fields keep their own root-based paths. Lookup dependent
                // fields are prefixed with the requested property's root path plus "." and the
                // field's path from its root.
                if (isCalc)
                    lookupItem.DependentFields = importLookup.UsedEntityFields.Select(t => new LookupDependentField(new PropertyPathInfo(t.Name).PropertyPathWithRoot,
                        LocalizationHelper.GetPropertyCaption(new PropertyPathInfo(t.Name)), t.IsOptional)).ToArray();
                else
                {
                    lookupItem.DependentFields =
                        importLookup.UsedEntityFields.Select(
                            t =>
                                new LookupDependentField(pInfo.PropertyPathWithRoot + "." + new PropertyPathInfo(t.Name).PropertyPathFromRoot,
                                    LocalizationHelper.GetPropertyCaption(new PropertyPathInfo(t.Name)), t.IsOptional))
                            .ToArray();
                    // Only lookups report generated fields. Calculators keep the empty array set
                    // by the LookupItem constructor.
                    lookupItem.GeneratedFields =
                        importLookup.GeneratedFields.Select(t => new LookupGeneratedField(t.Name, LocalizationHelper.GetPropertyCaption(new PropertyPathInfo(t.Name), true))).ToArray();
                }
                lookupItems.Add(lookupItem);
            }
            return Content(JSON.ToJson(lookupItems, true, true, 10, false, true, true), "application/json");
        }

        [HttpPost]
        public ActionResult GetParamsByLookupName(string lookupName)
        {
            var paramItems = new List<ParamViewItem>();
            // A null or empty name skips resolution and serializes an empty parameter list.
            // Otherwise the lookup is resolved by component name, and parameters are mapped as in
            // GetLookups.
            if (!string.IsNullOrEmpty(lookupName))
                paramItems = IocContainer.Get<IImportLookup>(lookupName).GetParameters().Select(x => new ParamViewItem
                {
                    Name = x.Key,
                    PrmType = x.Value.Type.AssemblyQualifiedName,
                    Text = x.Value.Description,
                    Default = x.Value.DefaultValue
                }).ToList();

            var json = ParamViewItemHelper.GetParamItemsJson(paramItems, ControllerContext);
            return Content(json, "application/json");
        }

        /// <summary>
        /// Этот метод нужен, для возможности определения кастомных фильтров для сущностей не имеющих Id, и переопределения SearchByIds
        /// чтобы ХП могла учитывать дополнительные параметры переданные в контроллер через возможность Request.Params[“whateverKeyYouWant”]
        /// </summary>
        /// <param name="request">Данные грида</param>
        /// <param name="page">Страница выбора</param>
        /// <param name="pageSize">Элементов на странице</param>
        /// <param name="filterId">Id “фильтра сущности” в который будут переданы данные запроса</param>
        /// <returns>Контент результата линкKendo.Mvc.UI.DataSourceResult</returns>
        [GridAction(EnableCustomBinding = true)]
        [AcceptVerbs(HttpVerbs.Post)]
        public override ContentResult _ListUnsaved([DataSourceRequest] DataSourceRequest request, int page, int pageSize, GridConfigurationModel gridConfigModel,
            short groupingLevel = 0, string filterId = null)
        {
            // An explicit filterId argument wins. The request parameter is used only when the
            // argument is null or empty.
            if (filterId.IsNullOrEmpty() && Request.Params.AllKeys.Contains("filterId"))
                filterId = Request.Params["filterId"];

            string viewId = null;
            if (Request.Params.AllKeys.Contains("viewId"))
                viewId = Request.Params["viewId"];

            // Only the grid request, filterId and viewId are passed on to _List.
            return _List(request, filterId, viewId);
        }
    }

    /// <summary>
    /// Holds one entry of the GetLookups JSON response. The constructor sets both field arrays to
    /// empty arrays, so unset ones serialize as empty rather than null.
    /// </summary>
    internal sealed class LookupItem
    {
        public LookupItem()
        {
            DependentFields = Array.Empty<LookupDependentField>();
            GeneratedFields = Array.Empty<LookupGeneratedField>();
        }

        public bool IsRequired { get; set; }
        public string LocalizedName { get; set; }
        public string Name { get; set; }
        public string Hint { get; set; }
        public string Path { get; set; }
        public string Params { get; set; }
        public LookupDependentField[] DependentFields { get; set; }
        public LookupGeneratedField[] GeneratedFields { get; set; }
    }
}
