/*
 * Adds structure-driven export and import to a generic entity grid controller. The two dialog
 * actions list the active structures whose EntityPath matches the entity's class id, keeping those
 * usable for the chosen direction, and the client posts the chosen id back as structId. Export
 * first collects entities, either the checked ids or the grid's saved filter. It passes them with
 * the loaded structure to FileImportHelper and returns a text file, or a 500 carrying the result
 * text. Import stores the first uploaded file as an attachment, wraps it in an IncomingFile and
 * starts a batch task. FillActions and ConfigSecurityRepo expose these actions in menus and bind
 * them to functional rights.
 */
namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
   	using System;
   	using MiroLin.Tools.ExtensionClasses;
   	using System.Collections;
   	using System.Collections.Generic;
   	using System.Diagnostics.CodeAnalysis;
   	using System.IO;
   	using System.Linq;
   	using System.Linq.Expressions;
   	using System.Web;
   	using System.Web.Helpers;
   	using System.Web.Mvc;
   	using AutoMapper;
   	using FluentSecurity;
   	using Kendo.Mvc;
   	using Kendo.Mvc.Extensions;
   	using Kendo.Mvc.UI;
   	using MiroLin.BL;
   	using MiroLin.BL.Localization;
   	using MiroLin.Tech.BL;
   	using MiroLin.Tech.BL.Attachments;
   	using MiroLin.Tech.BL.BatchTasks;
   	using MiroLin.Tech.BL.EntityProjectionSettings;
   	using MiroLin.Tech.BL.ExportImport;
   	using MiroLin.Tech.BL.Logging.UserActivity;
   	using MiroLin.Tech.BL.Security;
   	using MiroLin.Tech.BL.Security.Rights;
   	using MiroLin.Tech.BL.Users;
   	using MiroLin.Tools;
   	using MiroLin.Web;
   	using MiroLin.Web.ActionFilters;
   	using MiroLin.Web.Controllers;
   	using MiroLin.Web.Controllers.Tools;
   	using MiroLin.Web.FunctionalRights;
   	using MiroLin.Web.Logging;
   	using MiroLin.Web.Models;
   	using MiroLin.Web.Models.CardModel;
   	using Main.Controllers.ReadOnlyController;
   	using Main.Models;
   	using Main.Models.FilterGridModel;
   	using Main.Models.ReadOnlyModel;
   	using NHibernate;
   	using SR = ALRIMEX.Web.Main.SR;

    /// <summary>
    /// TFRContainer must carry read rights and structure import/export rights, because
    /// ConfigSecurityRepo demands ReadRight together with RunExportRight or RunImportRight from it.
    /// </summary>
    public class StructureImportExportController<TEntity, TId, TFRContainer, TModel, TCardModel> : BaseImportExportController<TEntity, TId, TFRContainer, TModel, TCardModel>
    where TEntity : MiroLin.BL.Entity<TId>, new()
    where TId : IEquatable<TId>
    where TFRContainer : FunctionalRightsContainer, IReadRights, IStructureImportExportRights
    where TModel: BaseReadOnlyModel<TEntity, TId>
    where TCardModel : DefaultCardModel, new()
    {
        public StructureImportExportController(Lazy<IBaseGridControllerHelper<TEntity, TId>> gridControllerHelper) : base(gridControllerHelper)
        {   
        }

        /// <summary>
        /// Worker shared by both export actions: a null ids array selects the saved-filter branch,
        /// and any non-null array, even an empty one, selects the In-filter branch.
        /// </summary>
        protected virtual ActionResult ExportByStruct(TId[] ids, string filterId, string viewId, long structId, bool createOutFile)
        {
            // The global structure export right is checked before any data is read; the
            // entity-level export check follows.
            if (!IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted<StructureRights>(SimpleRight<RunExportRight>.Inst.GetType(), (object)null, true).Granted)
                throw new NoFunctionalRightException(SR.NoRightsForStructureExport);

            ImportRightsCheckHelper.CheckExportRights(EntityType, true);

            // EntityType is a runtime Type, so the repository is resolved by closing the open
            // generic, e.g. an entity with long ids yields IRepositoryExtended<thatEntity, long>.
            var repo = (IRepositoryExtended)IocContainer.Get(typeof(IRepositoryExtended<,>).MakeGenericType(EntityType, typeof(TId)));

            IEnumerable entities;
            if (ids != null)
            {
                var filter = new EntityFilterParameters();
                // Ids are joined into one comma list and parsed as TId by the In filter, e.g. {3,
                // 7, 9} becomes "3,7,9".
                filter.AddFilter(new PropertyPathInfo(EntityType), MiroLin.BL.FilterOperator.In, String.Join(",", ids), typeof(TId));
                entities = repo.GetByFilter(filter);
            }
            else
            {
                // The predefined grid filter for filterId is merged with the task-settings filter
                // stored under the same id, so the export covers the same rows the grid shows.
                var filter = BaseGridModel.Instance<TModel>(SavedConfigSuffix, ContextDependentFilters).GetPredefinedFilter(GridShowMode.Grid, true, filterId, null).MergeFilters(GridControllerHelper.LoadTaskSettingsFilter(filterId));
                entities = repo.GetByFilter(filter);
            }

            var structure = IocContainer.Get<IRepository<Structure, long>>().Get(structId, EagerLoadingMode.CascadeDetails);
            string fileName, resultString;
            // The helper returns the file bytes, or null on failure, and sets the file name and a
            // result text through out parameters.
            var data = FileImportHelper.ExportEntities(entities, structure, createOutFile, null, out fileName, out resultString, (HeavyJob)null);
            // The log entry reads "all" for the filter branch or "N selected", e.g. "3 selected"
            // for three ids, plus the structure code and the result text.
            Logger.LogMessage(string.Format("Export {0} to File by {1} on {2}, result: {3}", ids == null ? "all" : ids.Length.ToStringInvariant() + " selected", structure.Code, GetAHrefForReferer(), resultString));

            // Null bytes are the failure signal; the result text then becomes the body of a 500
            // response.
            if (data != null)
            {
                Response.ContentType = "text/plain";
                return File(data, "text/plain", fileName);
            }

            Response.StatusCode = 500;
            return Content(resultString);
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [ReadOnlyContext]
	  	public virtual ActionResult GetExportByStructDialog()
	  	{
	  		// The class id string is what Structure.EntityPath holds for structures that belong to
	  		// this entity type.
	  		var cid = ClassesByIdRegistry.GetIdByTypeAsStr(EntityType);
		    // Import-only structures are excluded, so both export-only and two-way structures
		    // remain.
		    var structures = IocContainer.Get<IRepository<Structure, long>>().Queryable.Where(s => s.EntityPath == cid && s.UsedIn != StructureUsageType.Import && s.Active);
		    
            var actionsAndMessage = new MultiActionsSelectorModel
            {
                Message = SR.ChooseStructForExport,
                Actions = structures.ToDictionary(s => (object)s.Id, s => s.Code + (string.IsNullOrEmpty(s.Description) ? "" : " (" + s.Description + ")")),
                ActionName = "ExportByStruct",
                ActionIdName = "structId"
            };
            return PartialView("StructExportDialog", actionsAndMessage);
	  	}

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [DisplayEntityName("ExportAllByStruct", typeof(SR))]
        [ActionTypeActivityLog(ActionType.DataExport)]
        [ReadOnlyContext]
        public virtual ActionResult ExportLedgerByStruct(string filterId, string viewId, long structId, bool createOutFile)
        {
            // Passing null ids makes ExportByStruct export everything matched by filterId.
            return ExportByStruct(null, filterId, viewId, structId, createOutFile);
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [DisplayEntityName("ExportCheckedByStruct", typeof(SR))]
        [ActionTypeActivityLog(ActionType.DataExport)]
        [ReadOnlyContext]
        public virtual ActionResult ExportCheckedByStruct(TId[] ids, long structId, bool createOutFile)
        {
            // Only the ids are used here; filter and view ids are passed as null.
            return ExportByStruct(ids, null, null, structId, createOutFile);
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [ReadOnlyContext]
        public virtual ActionResult GetImportByStructDialog()
        {
            var cid = ClassesByIdRegistry.GetIdByTypeAsStr(EntityType);
            // Mirror of the export dialog: export-only structures are left out.
            var structures = IocContainer.Get<IRepository<Structure, long>>().Queryable.Where(s => s.EntityPath == cid && s.UsedIn != StructureUsageType.Export && s.Active);

            var actionsAndMessage = new MultiActionsSelectorModel
                                    {
                                        Message = SR.ChooseStructForImport,
                                        Actions = structures.ToDictionary(s => (object) s.Id, s => HttpUtility.JavaScriptStringEncode(s.Code + (string.IsNullOrEmpty(s.Description) ? "" : " (" + s.Description + ")"))),
                                        ActionName = "ImportByStruct",
                                        ActionIdName = "structId",
                                    };
            return PartialDialogView("ImportByStructureDialog", actionsAndMessage);
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [ActionTypeActivityLog(ActionType.DataExport)]
        public virtual ActionResult ImportByStruct(IEnumerable<HttpPostedFileBase> files, long structId, object DeleteCondition = null, ImportActionEnum importStrategy = ImportActionEnum.None, ImportActionEnum detailsImportStrategy = ImportActionEnum.None)
        {
            try
            {
                // A null or empty upload throws here; the catch below turns it into a warning
                // redirect like every other failure.
                if (files == null || !files.Any())
                    throw new ArgumentNullException("files");

                var importStruct = IocContainer.Get<IRepository<Structure, long>>().Get(structId, EagerLoadingMode.CascadeDetails);
                if (importStruct == null)
                    throw new BLException("Structure not found.");

                // Only the first uploaded file is imported; any further files are ignored.
                var file = files.First();
                // The buffer is sized from ContentLength and filled completely; the stream is then
                // rewound so any later reader starts at the first byte.
                byte[] buffer = new byte[file.ContentLength];
                file.InputStream.ReadFully(buffer);
                file.InputStream.Seek(0, SeekOrigin.Begin);

                // The attachment type is found by name; FirstOrDefault leaves Type null if no row
                // has that name.
                var fileType = IocContainer.Get<IRepository<AttachmentType, short>>().Queryable.FirstOrDefault(att => att.Name == "IMPORT_FILE");
                var fileStore = new AttachedFileStore
                                {
                                    AttacheDateTime = DateTimeHelper.UtcNow,
                                    Description = "",
                                    Name = file.FileName,
                                    FileSize = file.ContentLength,
                                    Type = fileType
                                };

                fileStore.SetContentWithoutEncryption(buffer);
                // The file store is saved before the IncomingFile that references it.
                IocContainer.Get<IRepository<AttachedFileStore, long>>().Update(fileStore);
                var attachment = new IncomingFile
                                 {
                                     ImportStructure = importStruct,
                                     IsAllowedToDuplicate = true,
                                     FileStore = fileStore
                                 };
                // attachment.Id is read for the task parameters only after this Update call.
                IocContainer.Get<IRepository<IncomingFile, long>>().Update(attachment);

                

                // The handler is created only to serialize the parameters in its own format; the
                // task itself is started by the type's full name.
                var handlerType = typeof (RunSingleFileImportHandler);
                var handler = Activator.CreateInstance(handlerType) as RunSingleFileImportHandler;
                // The task gets the IncomingFile id, the current user and the CHECKING module as
                // its target.
                var importParams = new FileImportParameters()
                {
                    OverrideBC = false,
                    PostTo = ModuleID.CHECKING,
                    Id = attachment.Id,
                    User = IocContainer.Get<IUserSession>().CurrentUser.Entity
                };

                return MasterController.RunBatchTaskWithParams(handlerType.FullName, handler.SerializeParamsTyped(importParams));
            }
            catch (Exception e)
            {
                TempData["warning"] = e.Message;
                TempData["warningUrl"] = new Dictionary<string, string> { { Url.Action("Index", ControllerName), SR.Return } };
                return RedirectToAction("Index");
            }
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [DisplayEntityName("ShowImportRejects", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Read)]
        [ReadOnlyContext]
        public virtual ActionResult ShowImportRejects()
        {
            // The first type that extends ImportReject is preferred; ImportReject itself is used
            // when none exists.
            var rejectEntityType = MappingConvention.GetExtendesTypes(typeof(ImportReject)).FirstOrDefault() ?? typeof(ImportReject);
            // The filter path is the reject class id, "#", an optional "Master." prefix for an
            // extender, then "UsedStructure.EntityPath". For example, an extender with class id R
            // gives "R#Master.UsedStructure.EntityPath".
            var rejectEntityPath = ClassesByIdRegistry.GetIdByTypeAsStr(rejectEntityType) + "#" + (MappingConvention.IsExtender(rejectEntityType) ? "Master." : "") + "UsedStructure.EntityPath";
            // The reject grid opens filtered by that path and compared against this entity's class
            // id, so only rejects from this entity's structures show.
            return RedirectToAction("Index", ControllerTools.GetEntityControllerName(rejectEntityType), new { area = ControllerTools.GetEntityAreaName(rejectEntityType), filterId = rejectEntityPath, id = ClassesByIdRegistry.GetIdByTypeAsStr(EntityType) });
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [DisplayEntityName("ShowExportImportStructs", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Read)]
        [ReadOnlyContext]
        public virtual ActionResult ShowExportImportStructs()
        {
            // Same pattern for the Structure grid, filtered on EntityPath equal to this entity's
            // class id.
            return RedirectToAction("Index", ControllerTools.GetEntityControllerName(typeof(Structure)), new { area = ControllerTools.GetEntityAreaName(typeof(Structure)), filterId = new PropertyPathInfo((Expression<Func<Structure, string>>)(u => u.EntityPath)), id = ClassesByIdRegistry.GetIdByTypeAsStr(EntityType) });
        }

        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            base.FillActions(model);

            string errorMessage;
            // The error message is discarded; the export actions are simply not added when export
            // structures are unavailable.
            if (StructureHelper.IsExportStructuresAvailable(EntityType, out errorMessage))
            {
                // The arguments in these lambdas only identify the target action; the client
                // function opens the dialog that supplies the real values.
                model.AddSubmenuAction(() => ExportLedgerByStruct(null, null, 0, false), ActionSelectionType.None, MiroLin.Web.SR.More).SetClientFunction("braderex.moduleData[\"braderex.actions\"].onStructExport").SetDisplayText(() => SR.ExportAllByStruct).SetSubGroupName(() => MiroLin.Tech.BL.SR.StructuredSubGroup).SetUsePostMethod();
                model.AddSubmenuAction(() => ExportCheckedByStruct(null, 0, false), ActionSelectionType.Multiple, MiroLin.Web.SR.More).SetShowInActionBar(true).SetClientFunction("braderex.moduleData[\"braderex.actions\"].onStructExport").SetDisplayText(() => SR.ExportCheckedByStruct).SetSubGroupName(() => MiroLin.Tech.BL.SR.StructuredSubGroup).SetUsePostMethod();
            }

            if (StructureHelper.IsImportStructuresAvailable(EntityType))
            {
                // The cast -1 values are placeholders in the action-identifying expression, like
                // the null and zero arguments.
                model.AddSubmenuAction(() => ImportByStruct(null, 0, null, (ImportActionEnum) (-1), (ImportActionEnum) (-1)), ActionSelectionType.None, MiroLin.Web.SR.More).SetClientFunction("braderex.moduleData[\"braderex.actions\"].onStructImport").SetDisplayText(() => SR.ImportByStruct).SetSubGroupName(() => MiroLin.Tech.BL.SR.StructuredSubGroup).SetUsePostMethod();
                model.AddSubmenuAction(() => ShowImportRejects(), ActionSelectionType.None, MiroLin.Web.SR.More).SetIsGoToCard(true).SetDisplayText(() => SR.ShowImportRejects).SetSubGroupName(() => MiroLin.Tech.BL.SR.StructuredSubGroup);
            }

            // The structure list link needs a class id, so it is added only for entity types
            // registered in ClassesByIdRegistry.
            if (ClassesByIdRegistry.IdByType.ContainsKey(EntityType))
                model.AddSubmenuAction(() => ShowExportImportStructs(), ActionSelectionType.None, MiroLin.Web.SR.More).SetIsGoToCard(true).SetDisplayText(() => SR.ShowExportImportStructs).SetSubGroupName(() => SR.StructuredAuxiliarySubGroup);
        }

        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            if (configurator == null)
                throw new ArgumentNullException("configurator");

            // These expressions are not run; they only name the controller actions the policies
            // attach to.
            Expression<Func<StructureImportExportController<TEntity, TId, TFRContainer, TModel, TCardModel>, object>>[] resourcesExport =
            {
                x => x.ExportCheckedByStruct(null, 0, false),
                x => x.ExportLedgerByStruct(null, null, 0, false)
            };

            foreach (var res in resourcesExport)
                RequireFunctionalRightPolicyExtensions.RequireFunctionalRight<TFRContainer>(configurator.For(GetType(), res), typeof(ReadRight), typeof(RunExportRight));


            Expression<Func<StructureImportExportController<TEntity, TId, TFRContainer, TModel, TCardModel>, object>>[] resourcesImport =
            {
                x => x.ImportByStruct(null, 0, null, ImportActionEnum.None, ImportActionEnum.None), 
                x => x.ShowImportRejects()
            };
            foreach (var res in resourcesImport)
                RequireFunctionalRightPolicyExtensions.RequireFunctionalRight<TFRContainer>(configurator.For(GetType(), res), typeof(ReadRight), typeof(RunImportRight));

            // Base policies are applied after the structure-specific ones.
            base.ConfigSecurityRepo(configurator);
        }
    }
}
