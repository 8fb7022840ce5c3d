/*
 * Administers user-defined field definitions through the shared edit controller, adding hooks for
 * create, clone, save and delete. Create stores the "entity" query value in the session.
 * GetEntityForCreate then takes that value once, looks up the path of an existing definition with
 * that entity name, and presets the new definition's path and next order number. Each save and
 * delete clears the UDFManager definition store so later reads reload it, and delete also clears
 * both projection settings query caches first. GetUdfTypeRefEntityData returns JSON describing a
 * field type for the card script: its type and length, plus the extra data the editor needs for
 * numbers, references and templates.
 */
using AutoMapper;

using BRADEREX.Administration.Web.Models.UDFDef;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.UI.WebControls;

namespace BRADEREX.Administration.Web.Controllers
{
    public class UDFDefController : BaseEditController<UDFDef, Models.UDFDef.UDFDefVM, int, Models.UDFDef.UDFDefIndexModel, ConfiguredCardModel<UDFDefViewModelConfigurator>, UDFDefRights>
    {
        /// <summary>
        /// Only these data types get a Data payload from GetUdfTypeRefEntityData; every other type
        /// gets just its type name and length.
        /// </summary>
        private static readonly UDFDataType[] _tps_RefNum = { UDFDataType.Number, UDFDataType.Reference, UDFDataType.Template };

        public UDFDefController(Lazy<IBaseEditControllerHelper<UDFDef, Models.UDFDef.UDFDefVM, int>> controllerHelper)
            : base(controllerHelper)
        {


        }


        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            this.ViewData["GridScripts"] = new List<string> { "udfDefGrid" };
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            JavascriptHelper.AddCardScript(this.ViewData, "udfDefCard");
            JavascriptHelper.AddCardScript(this.ViewData, "customBoolToggle");
            JavascriptHelper.AddCardScript(this.ViewData, "slidingDate");


        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            JavascriptHelper.AddCardScript(this.ViewData, "udfDefCard");
            JavascriptHelper.AddCardScript(this.ViewData, "slidingDate");

        }

        #region Support methods

        /// <summary>
        /// Returns the entity path of the first stored definition whose Entity equals the name. It
        /// returns null when the name is blank, shorter than three characters, or matches no
        /// definition.
        /// </summary>
        private static String GetEnityPath(string entityName)
        {
            if (string.IsNullOrWhiteSpace(entityName) || entityName.Length < 3)
                return null;

            var repo = IocContainer.Get<IRepository<UDFDef, int>>();
            var edef = repo.Queryable.FirstOrDefault(item => item.Entity == entityName);
            if (edef == null)
                return null;

            return edef.EntityPath;
        }
        /// <summary>
        /// The order is read from UDFManager rather than the repository and set one above the
        /// highest Order among definitions with the same path. With no such definitions the order
        /// is 1, and with orders 1, 4 and 2 it becomes 5.
        /// </summary>
        private static void FillOrder(EntityWithExtenders<UDFDef, int> entity, String entityPath)
        {
            var all = UDFManager.Instance.GetDefs().Where((item) => item.EntityPath == entityPath).ToList();
            var maxOrder = 0;
            if (all.Count > 0)
                maxOrder = all.Max((item) => item.Order);

            entity.Entity.Order = maxOrder + 1;
        }


        #endregion
        #region  MVC-специфичные реализации

        /// <summary>
        /// The session value is read and cleared under one lock, so the entity name left by Create
        /// is used by at most one later create request.
        /// </summary>
        private string GetEntityName()
        {
            lock (MvcSession.SyncRoot)
            {
                var ret = MvcSession["udfDefEntity"] as string;
                MvcSession["udfDefEntity"] = null;
                return ret;
            }
        }


        /// <summary>
        /// Path and order are preset only when the base returns an EntityWithExtenders holding an
        /// entity and the session name resolves to a path; otherwise the base result comes back
        /// unchanged.
        /// </summary>
        protected override object GetEntityForCreate()
        {
            var ret = base.GetEntityForCreate();

            var ent = ret as EntityWithExtenders<UDFDef, int>;

            if (ent?.Entity == null) return ret;

            var entityPath = GetEnityPath(GetEntityName());

            if (entityPath == null)
                return ret;

            ent.Entity.EntityPath = entityPath;
            FillOrder(ent, entityPath);

            return ret;
        }


        [DisplayEntityName("Create", typeof(SR))]
        public override ActionResult Create()
        {

            // A blank or missing query value leaves the session untouched, so a value stored
            // earlier and not yet taken can still be used by this create.
            var udfEntityName = Request.QueryString["entity"];
            if (!string.IsNullOrWhiteSpace(udfEntityName))
                lock (MvcSession.SyncRoot)
                {
                    MvcSession["udfDefEntity"] = udfEntityName;
                }

            return base.Create();
        }

        [HttpPost]
        public override ActionResult Edit(int id, EntityWithExtenders<Models.UDFDef.UDFDefVM, int> entityWithExtenders)
        {
            return base.Edit(id, entityWithExtenders);
        }


        /// <summary>
        /// Both projection settings query caches are cleared before the base delete runs, and the
        /// definition store after it, so the next read of definitions reloads them.
        /// </summary>
        public override ActionResult Delete(int[] ids)
        {
            var projRepo = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>();
            var vrepo = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>();

            projRepo.ClearProjectionSettingsQueryCache();
            vrepo.ClearProjectionSettingsQueryCache();

            var result = base.Delete(ids);
            UDFManager.Instance.ClearUdfDefStore();
            return result;
        }

        /// <summary>The definitions are read again after a save, so that the owner's card shows the saved field.</summary>
        protected override void CreateEntity(EntityWithExtenders<UDFDef, int> entity)
        {
            base.CreateEntity(entity);
            UDFManager.Instance.ClearUdfDefStore();
        }

        /// <summary>
        /// The store is cleared only after the base edit returns, so if the edit throws, the store
        /// is left as it was.
        /// </summary>
        protected override void EditEntityInTransaction(int id, EntityWithExtenders<UDFDef, int> entityWithExtenders)
        {
            base.EditEntityInTransaction(id, entityWithExtenders);
            UDFManager.Instance.ClearUdfDefStore();
        }


        /// <summary>
        /// A clone keeps its source's path but gets the next order within that path, so it sorts
        /// after every existing definition there.
        /// </summary>
        protected override object GetEntityForClone(int id)
        {
            var ret = base.GetEntityForClone(id);

            if (ret is EntityWithExtenders<UDFDef, int> ent && ent.Entity != null)
                FillOrder(ent, ent.Entity.EntityPath);

            return ret;
        }
        /// <summary>
        /// An unknown or zero id returns an empty UdfData: Type is null, Length is 0 and Data is
        /// null.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Get)]
        public JsonResult GetUdfTypeRefEntityData(long udfTypeId = 0)
        {
            var ret = new UdfData();
            var udfTp = IocContainer.Get<IRepository<UDFType, long>>().Get(udfTypeId);
            if (udfTp == null)
                return Json(ret);

            ret.Type = udfTp.DType.ToStringEnum();
            ret.Length = udfTp.Length;
            if (!_tps_RefNum.Contains(udfTp.DType))
                return Json(ret);

            // For numbers, Data carries the decimal count and the current user's culture name
            // instead of lookup settings.
            if (udfTp.DType == UDFDataType.Number)
            {
                ret.Data = new { len = udfTp.Decimals, cult = PerUsageOperationCache.CurrentUserCultureInfo.Name };
                return Json(ret);
            }

            var refEntity = udfTp.EntityType;
            var willFcs = new List<object>();

            var filters = new List<ConfigurationFilterItem>();

            // Templates always look up TicketTemplate instead of the type's own entity. WillFcs
            // carries a filter item binding Entity_ClassId to the template ClassId, and Filters
            // limit the results to Utilization mode.
            if (udfTp.DType == UDFDataType.Template)
            {
                refEntity = typeof(TicketTemplate);
                var classIdFct =
                    new
                    {
                        cornerBracket = false,
                        roundBracket = false,
                        isOptional = false,
                        andOr = FiltersJoinOperator.AND.ToStringEnum(),
                        ordinalNumber = 0,
                        fieldName = "Entity_ClassId",
                        valueFieldNames = new[] { (string)PropertyPathInfo.New<TicketTemplate>(x => x.ClassId) }
                    };

                willFcs.Add(classIdFct);

                //ticket templates ref only with  Mode = Utilization
                filters.Add(new ConfigurationFilterItem(PropertyPathInfo.New<TicketTemplate>(x => x.Mode),
                    TicketMode.Utilization.ToStringEnumVal()));
            }

            // Both paths start at the entity itself. The code path moves to the Code property only
            // when the entity type has a public property named Code; otherwise search and code use
            // the same path.
            var pathInfo = new PropertyPathInfo(refEntity);
            var pathInfoCoded = new PropertyPathInfo(refEntity);

            if (refEntity.GetProperty("Code") != null)
                pathInfoCoded = new PropertyPathInfo(refEntity, "Code");


            // The four links point to lookup actions under the controller path formed from the
            // referenced entity's full type name.
            ret.Data = new
            {
                codeFieldPath = pathInfoCoded,
                codeFieldPathAsFieldName = pathInfoCoded.PropertyPath_AsFieldName,
                searchViewFieldPath = pathInfo,
                searchViewFieldPathAsFieldName = pathInfo.PropertyPath_AsFieldName,
                ConfigurationLookup = ControllerTools.GetLink(refEntity.FullName, "/", "ConfigurationLookup"),
                GetFilterLookupIdsList = ControllerTools.GetLink(refEntity.FullName, "/", "GetFilterLookupIdsList"),
                LoadSingleLookup = ControllerTools.GetLink(refEntity.FullName, "/", "LoadSingleLookup"),
                GetFilterLookupValuesList = ControllerTools.GetLink(refEntity.FullName, "/", "GetFilterLookupValuesList"),
                WillFcs = willFcs,
                Filters = filters,

            };
            return Json(ret);
        }

        /// <summary>
        /// JSON shape returned by GetUdfTypeRefEntityData: Type is the data type as a string,
        /// Length is the type's length, and Data is the type-specific payload or null.
        /// </summary>
        public class UdfData
        {
            public String Type { get; set; }
            public int Length { get; set; }
            public object Data { get; set; }
        }

        #endregion
    }
}
