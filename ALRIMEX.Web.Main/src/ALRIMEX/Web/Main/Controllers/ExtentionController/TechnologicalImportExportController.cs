/*
 * Serves technological export and import for one entity type. It exports to Excel by grid filter,
 * by property filter or by selected keys, and all of these routes end in ExportEntitiesToExcel. It
 * exports to JSON for one entity, for checked keys or for the whole repository, and imports
 * uploaded JSON files against a previewed details model. Repositories are resolved at runtime from
 * the IoC container, closed over EntityType and TId. FillActions adds the matching toolbar
 * entries, some of them only when a setting or the per-type configuration allows them.
 * ConfigSecurityRepo requires the read right plus the technological export right, or plus the
 * technological import right for ImportEntitiesJSON.
 */
using System;
using MiroLin.Tools.ExtensionClasses;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.Mvc;
using FluentSecurity;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.BL.ImportExport;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;

namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
	/// <summary>
	/// Base export/import controller for using in technological processes, import-export from json.
	/// </summary>
	public class TechnologicalImportExportController<TEntity, TId, TFRContainer, TModel, TCardModel>
		: BaseImportExportController<TEntity, TId, TFRContainer, TModel, TCardModel>, ITechExportController<TId>
		where TEntity : Entity<TId>, new()
		where TId : IEquatable<TId>
		where TFRContainer : FunctionalRightsContainer, IReadRights, ITechnologicalImportExportRights
		where TModel : Models.ReadOnlyModel.BaseReadOnlyModel<TEntity, TId>
		where TCardModel : MiroLin.Web.Models.CardModel.DefaultCardModel, new()
	{
		public TechnologicalImportExportController(Lazy<IBaseGridControllerHelper<TEntity, TId>> gridControllerHelper)
			: base(gridControllerHelper)
		{
		}

		[AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
		[DisplayEntityName("ExportAllExcel", typeof (SR))]
		[ActionTypeActivityLog(ActionType.ExportToExcel)]
		[ReadOnlyContext]
		public virtual ActionResult ExportEntitiesToExcelByFilter([DataSourceRequest] DataSourceRequest request,
			GridFilterModel filterModel, string filterId, string viewId, ExcelSettings excelSettings)
		{
			// The three arguments are checked before anything is logged or exported, so a missing
			// grid request, filter model or settings object fails with ArgumentNullException
			// instead of a later null dereference.
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}
			if (filterModel == null)
			{
				throw new ArgumentNullException(nameof(filterModel));
			}
			if (excelSettings == null)
			{
				throw new ArgumentNullException(nameof(excelSettings));
			}

			Logger.LogMessage("Export to Excel Content management on " + GetAHrefForReferer(null));
			EntityViewParameters entityViewParameters;
			EntityFilterParameters entityFilterParameters;

			// GetExcelModel resolves the filter and view chosen in the grid and returns them
			// through the out parameters, so it has to run before their codes can be logged below.
			GridExcelModel<TId> excelModel = GetExcelModel(request, filterModel, filterId, viewId,
				out entityViewParameters, out entityFilterParameters, excelSettings);

			Logger.LogFilter(entityFilterParameters.Code);
			Logger.LogView(entityViewParameters.Code);

			// Only the keys of the filtered grid rows are passed on, and the entities are loaded
			// again by key. If GridDataIds is null, the null array makes
			// ExportEntitiesToExcelByIds throw ArgumentNullException.
			return ExportEntitiesToExcelByIds(excelModel.GridDataIds?.ToArray(), excelSettings);
		}


		[AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
		[ReadOnlyContext]
		public virtual ActionResult GetImportDetailsDialog(Dictionary<string, string> importedEntities)
		{
			// With no entities there is nothing to show in the dialog, so the shared empty result
			// is returned.
			if (importedEntities == null || importedEntities.Count == 0)
				return _emptyActResult;

			// Values that arrive as the literal text "undefined" are turned into null, so the
			// details model sees no value rather than that word.
			importedEntities = importedEntities.ToDictionary(kvp => kvp.Key,
				kvp => kvp.Value == "undefined" ? null : kvp.Value);

			var importDetailsModel = new JsonImportDetailsModel(EntityType, importedEntities);

			return View("_ImportDetailsDialog", importDetailsModel);
		}

		/// <summary>
		/// Import entity to data base from JSON
		/// </summary>
		/// <param name="files">Opened JSON files</param>
		[AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
		[DisplayEntityName("ImportFromJson", typeof (SR))]
		public virtual ActionResult ImportEntitiesJSON(IEnumerable<HttpPostedFileBase> files, string importModelJSON)
		{
			try
			{
				Logger.LogMessage(SR.ImportFromJson + " on " + GetAHrefForReferer(null));

				// The details model carries the per-item import choices (such as ActionForEntity)
				// from the preview, and it is filled with results as each file is imported.
				var jsonImportDetailsModel = JSON.DeserializeObject<JsonImportDetailsModel>(importModelJSON);
				// Uploads are read from Request.Files by form key, not from the files parameter,
				// which is never read.
				foreach (string file in Request.Files)
				{
					var postedFile = Request.Files[file];
					// The buffer is sized to ContentLength and filled completely before decoding,
					// so the JSON text is always decoded as UTF-8 from the whole upload.
					var bytes = new byte[postedFile.ContentLength];
					postedFile.InputStream.ReadFully(bytes);
					var content = Encoding.UTF8.GetString(bytes);
					// Each file gets its own import context, which is handed to MasterController
					// after that file's import.
					var importContext = new ImportContext();

					try
					{
						JSONImportExportHelper.ImportEntitiesJSON(EntityType, content, jsonImportDetailsModel, importContext);
					}
					catch (Exception e)
					{
						// With no Items there is no place to record the error, so a failure in
						// this file is rethrown and reported for the whole request.
						if (jsonImportDetailsModel?.Items == null)
						{
							/*
							 * в jsonImportDetailsModel не только Items из конфигурации, но и свойства из превью дальнейшего импорта, например, ActionForEntity.
							 * Когда items не определен, непонятно, в какие items писать ошибку.
							 * 
							 */
							throw;
						}
						else
						{
							// A failure is copied onto every item that was not set to Ignore. Each
							// item is marked Failed and gets a line with the exception type, its
							// message and any inner message, so the other files in the loop are
							// still imported.
							jsonImportDetailsModel.Items
								.Values.Where(i => i.ActionForEntity != ImportActionEnum.Ignore).ForEach(i =>
								{
									i.ImportResult = JsonImportResult.Failed;
									i.ImportErrorMessages.Add(Environment.NewLine + e.GetType().Name + ": " + e.Message + " " +
														 e.InnerException?.Message);
								});
						}
					} finally
					{
						// This runs after every file, whether the import succeeded, was recorded
						// as failed or was rethrown, so the after-import step always sees that
						// file's context.
						MasterController.AfterImportFromJson(importContext);
					}
					
					
					
				}
				// The same details model is returned, now holding the import results and error
				// messages of every file.
				return Json(jsonImportDetailsModel);
			}
			catch (Exception exception)
			{
				// Any exception that escapes, including one rethrown above, becomes a 500 response
				// whose body is the exception message followed directly by the inner message, with
				// no separator.
				Response.StatusCode = 500;
				StringBuilder resultMessage = new StringBuilder();
				resultMessage.Append(exception.Message);
				resultMessage.Append(exception.InnerException?.Message);
				return Content(resultMessage.ToString());
			}
		}

		[AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
		[ActionTypeActivityLog(ActionType.ExportToExcel)]
		[ReadOnlyContext]
		public virtual ActionResult ExportEntityToJSON()
		{
			// The key comes from the request parameters, not from an action argument. Without it,
			// the empty result is returned.
			if (!string.IsNullOrEmpty(Request.Params["entityToExportId"]))
			{
				// Convert.ChangeType turns the text into TId, so TId must be a type it can produce
				// from a string, such as int, long or string.
				TId entityId = (TId)Convert.ChangeType(Request.Params["entityToExportId"], typeof(TId));
				// The extended repository is resolved through the non-generic interface, because
				// the closed generic type is only known at runtime.
				var entity = ((IRepositoryExtended)IocContainer.Get(typeof(IRepositoryExtended<,>).MakeGenericType(EntityType, typeof(TId))))
					.Get(entityId);

				Response.ContentType = "application/json";
				
				string serialized = "";
				if (entity != null)
				{
					// A public ToJson method declared on the runtime entity type is called through
					// reflection instead of the export of checked records, so an entity type can
					// shape its own output.
					var customJsonClassMethodInfo = entity.GetType().GetMethod("ToJson");
					// ToJson is invoked with no arguments, so it must be parameterless. If no such
					// method exists, only this one key is exported, in the same way as checked
					// records.
					serialized = customJsonClassMethodInfo != null ? customJsonClassMethodInfo.Invoke(entity, null).ToString() : JSONImportExportHelper.ExportEntitiesJSON(EntityType, new[] { entityId });
				}

				return new ContentResult()
				{
					Content = serialized,
					ContentType = "application/json",
					ContentEncoding = Encoding.UTF8
				};
			}

			// An entity that is not found still gives a JSON response, with empty content.
			return _emptyActResult;
		}

		/// <summary>
		/// Export entities whose value at the given property path matches the filter value to Excel
		/// </summary>
		[AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
		[DisplayEntityName("ExportAllJSON", typeof (SR))]
		[ActionTypeActivityLog(ActionType.ExportToExcel)]
		[ReadOnlyContext]
		public virtual ActionResult ExportEntitiesToExcelByFilterProperty(string filterRootEntity, string filterPropertyPath, string filterAddValue, string filterValue, ExcelSettings excelSettings)
		{
			Logger.LogMessage("Export to Excel on " + GetAHrefForReferer(null));

			var container =
				(IRepositoryExtended)
					IocContainer.Get(typeof(IRepositoryExtended<,>).MakeGenericType(EntityType, typeof(TId)));

			Response.ContentType = "application/json";

			var filter = new EntityFilterParameters();
			// The property path starts at filterRootEntity and follows filterPropertyPath, with
			// filterAddValue as its extra part.
			var compDateIds = new PropertyPathInfo(filterRootEntity, filterPropertyPath, filterAddValue);

			// Contains matches entities whose value at that path contains filterValue, and the
			// value is read as TId.
			filter.AddFilter(compDateIds, FilterOperator.Contains, filterValue, typeof(TId));
			// Every match is loaded into memory before the workbook is built.
			List<IEntity> entities = container.GetByFilter(filter).Cast<IEntity>().ToList();
			return ExportEntitiesToExcel(entities, excelSettings);
		}

		/// <summary>
		/// Export given entities to Excel
		/// </summary>
		[ActionTypeActivityLog(ActionType.ExportToExcel)]
		[ReadOnlyContext]
		public virtual ActionResult ExportEntitiesToExcel(IReadOnlyList<IEntity> entities, ExcelSettings excelSettings)
		{
			if (excelSettings == null)
			{
				throw new ArgumentNullException(nameof(excelSettings));
			}

			Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
			// The code suffix is used only when exactly one entity is exported and TEntity
			// implements IEntityWithCode. For example, a single entity with Code "A1" whose
			// caption is "Orders" gives "Orders-A1.xlsx", while two entities give "Orders.xlsx".
			var entityCodeSuffix = entities != null && entities.Count == 1 && typeof(TEntity).GetInterfaces().Contains(typeof(IEntityWithCode))
				? "-" + ((IEntityWithCode)entities[0]).Code
				: "";
			// A non-empty ExcelName in the settings replaces the caption and the code suffix
			// completely.
			var entityCaption = string.IsNullOrEmpty(excelSettings.ExcelName)
				? LocalizationHelper.GetEntityCaption(typeof (TEntity)) + entityCodeSuffix
				: excelSettings.ExcelName;

			var fileName = entityCaption + ".xlsx";
			var stream = ExcelImportHelper.ExportDataToExcel(entities.AsReadOnlyCollection(), excelSettings, EntityType);
			// The stream is rewound to the start, so File sends the workbook from its first byte
			// and not from wherever writing left the position.
			stream.Seek(0, SeekOrigin.Begin);
			return File(stream, Response.ContentType, fileName);
		}

		[ReadOnlyContext]
		[AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
		[DisplayEntityName("ExportCheckedJSON", typeof (SR))]
		[ActionTypeActivityLog(ActionType.ExportToExcel)]
		public virtual ActionResult ExportChecked(TId[] ids)
		{
			Logger.LogMessage(SR.ExportCheckedJSON + " on " + GetAHrefForReferer(null));

			string serializedJsonResult;
			string entityAdditionalName = "";
			try
			{
				// Keys can come from model binding or, failing that, from a comma-separated "ids"
				// parameter. For example, "3,7" with a long TId becomes [3, 7].
				if (ids == null || !ids.Any())
				{
					if (!string.IsNullOrEmpty(Request.Params["ids"]))
					{
						ids = Request.Params["ids"].Split(',').Select(i => (TId)Convert.ChangeType(i, typeof(TId))).ToArray();
					}
					// If neither source gives any keys, nothing is exported and the empty result
					// is returned.
					if (ids == null || !ids.Any())
						return _emptyActResult;
				}

				Logger.LogMessage("Export " + ids.Length.ToStringInvariant() + " selected to JSON");
				
				Response.ContentType = "application/json";
				// The storage collects the entities written during export, so the entity code for
				// the file name can be read afterwards without another query.
				JSONStorage jsonStorage = new JSONStorage();
				serializedJsonResult = JSONImportExportHelper.ExportEntitiesJSON(EntityType, ids, jsonStorage);
				
				// Only the collection of EntityType is counted, not entities of other types in the
				// storage, and a code suffix is added only when exactly one of them was exported.
				entityAdditionalName = jsonStorage.GetContainerCollection(EntityType).Count == 1 
				                       && EntityType.GetInterfaces().Contains(typeof(IEntityWithCode))
					? "-" + (jsonStorage.GetContainerCollection(EntityType).FirstOrDefault() as IEntityWithCode)?.Code
					: "";
			} catch(Exception e) {
                // On any failure, the exception message becomes the content of the downloaded
                // file, so the response is still a JSON file download.
                serializedJsonResult = e.Message;
			}

            // The file name is the localized caption, plus the code suffix when one applies, plus
            // ".json".
            return File(Encoding.UTF8.GetBytes(serializedJsonResult), "application/json", LocalizationHelper.GetEntityCaption(EntityType) + entityAdditionalName + ".json");
        }

		/// <summary>
		/// Export checked to Excel
		/// </summary>
		[AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
		[DisplayEntityName("ExportCheckedExcel", typeof (SR))]
		[ActionTypeActivityLog(ActionType.ExportToExcel)]
		[ReadOnlyContext]
		public virtual ActionResult ExportEntitiesToExcelByIds(TId[] ids, ExcelSettings excelSettings)
		{
			// Unlike ExportChecked, an empty array is not rejected here; only null is.
			if (ids == null)
			{
				throw new ArgumentNullException(nameof(ids));
			}

			Logger.LogMessage("Export " + ids.Length.ToStringInvariant() + " selected items to Excel on " + GetAHrefForReferer(null));
			var container = ((IRepositoryExtended)IocContainer.Get(typeof(IRepositoryExtended<,>).MakeGenericType(EntityType, typeof(TId))));
			var filter = new EntityFilterParameters();
			// The keys are joined into one comma-separated value, so [3, 7] becomes "3,7". The
			// Contains filter on the entity's own path then matches those keys.
			filter.AddFilter(new PropertyPathInfo(EntityType), FilterOperator.Contains, string.Join(",", ids), typeof(TId));
			List<IEntity> entities = container.GetByFilter(filter).Cast<IEntity>().ToList();
			return ExportEntitiesToExcel(entities, excelSettings);
		}

		/// <summary>
		/// Export Ledger without filter
		/// </summary>
		/// <returns>FileContentResult</returns>
		[AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
		[DisplayEntityName("ExportAllJSON", typeof (SR))]
		[ActionTypeActivityLog(ActionType.ExportToExcel)]
		[ReadOnlyContext]
		public virtual ActionResult ExportLedger(long filterId = 0, long viewId = 0)
		{
			Logger.LogMessage("Export to JSON on " + GetAHrefForReferer(null));

			// The plain repository is used here, and all of its entities are loaded just to
			// collect their keys.
			var container = (IRepository)IocContainer.Get(typeof(IRepository<,>).MakeGenericType(EntityType, typeof(TId)));

			// Every record written as the export of checked records writes it (its references by their keys), not its whole graph.
			var ids = container.GetAll().Cast<IEntity>().Select(e => e.Id).ToList();

			Response.ContentType = "application/json";
			// The file name is the localized entity caption, with no code suffix, even when only
			// one entity exists.
			string exportedFileName = LocalizationHelper.GetEntityCaption(typeof(TEntity)) + ".json";
			return File(Encoding.UTF8.GetBytes(JSONImportExportHelper.ExportEntitiesJSON(EntityType, ids)), Response.ContentType, exportedFileName);
		}

		protected override void FillActions(UserActionsModel model)
		{
			// The model is checked first, and the base actions are added before the ones below.
			if (model == null)
				throw new ArgumentNullException(nameof(model));

			base.FillActions(model);
			
			// The JSON export entry appears when either the global setting or this entity type's
			// export configuration allows it.
			bool viewingJsonImpExpButtons = IocContainer.Get<ShowJSONImpExpSetting>().Value;
			bool isExportAllowedFromConfig = JSONExportImportConfigurationHelper.IsExportAvailable(EntityType);
			
			if (viewingJsonImpExpButtons || isExportAllowedFromConfig)
			{
				model.AddSubmenuAction(() => ExportChecked(null), ActionSelectionType.Multiple, MiroLin.Web.SR.FileExportImport,
						false, false, null, true, int.MaxValue - 1010, int.MinValue + 2, int.MinValue, null,
						ControllerNamespace, ControllerName, ButtonType.Secondary, null, null, false)
					.SetClientFunction("braderex.moduleData[\"braderex.actions\"].onExportToJSON")
					.SetDialogTitle(() => SR.ExportCheckedByStruct)
					.SetDialogText(() => SR.ExportCheckedDialogText)
					.SetDialogButton(() => SR.Export)
					.SetDialogButton(() => SR.Cancel, false)
					.SetDialogChoosing()
					.SetSubGroupName(() => SR.JsonSubGroup)
					.SetShowInActionBar(true)
					.SetDisplayText(() => SR.ExportCheckedJSON)
					.SetUsePostMethod();
			}
			
			// If the type is not registered, TryGetValue leaves the default tuple, whose Item1 is
			// Guid.Empty, so no import entry is offered.
			ClassesByIdRegistry.IdByType.TryGetValue(EntityType, out var entityTypeIdItem);
			if (entityTypeIdItem.Item1 != Guid.Empty)
			{				
				// The import entry works like the export one: either the global setting or this
				// type's import configuration enables it.
				if (IocContainer.Get<ShowJSONImpExpSetting>().Value || JSONExportImportConfigurationHelper.IsImportAvailable(EntityType))
				{
					// The type id is also set as an HTML attribute on the action, next to the
					// route values below, which carry the same id and a localized title.
					var dict = new Dictionary<string, string>
					{
						{"entityTypeId", entityTypeIdItem.Item1.ToString()}
					};

					model.AddSubmenuAction(() => ImportEntitiesJSON(null, null), ActionSelectionType.None, MiroLin.Web.SR.FileExportImport,
							false, false, null, true, int.MaxValue - 1005, int.MinValue + 2, int.MinValue, null,
							null, null, ButtonType.Tetriary,
							new
							{
								entityTypeId = ClassesByIdRegistry.GetIdByTypeAsGuid(EntityType),
								title = SR.ImportFromJson + " " + LocalizationHelper.GetEntityCaption(EntityType)
							}, null, false)
						.SetSubGroupName(() => SR.JsonSubGroup)
						.SetActionHtmlAttributes(dict)
						.SetClientFunction("braderex.moduleData[\"braderex.actions\"].onImportJSON");
				}
			}
			
			
			// The Excel export of all filtered rows is always added, with no setting check. Its
			// selection type is NonSingle.
			model.AddSubmenuAction(() => ExportEntitiesToExcelByFilter(null, null, null, null, null),
					ActionSelectionType.NonSingle, MiroLin.Web.SR.FileExportImport,
					false, false, null, true, int.MaxValue - 1008, int.MinValue + 2, int.MinValue + 1, null,
					ControllerNamespace, ControllerName, ButtonType.Secondary, null, null, false)
					.SetClientFunction("braderex.moduleData[\"braderex.actions\"].onExportToExcel")
					.SetDialogTitle(() => SR.ExportAllByStruct)
					.SetDialogText(() => SR.ExportAllDialogText)
					.SetDialogButton(() => SR.Export)
					.SetDialogButton(() => SR.Cancel, false)
					.SetDialogChoosing()
					.SetSubGroupName(() => SR.ExcelSubGroup)
					.SetDisplayText(() => SR.ExportAllExcel)
					.SetUsePostMethod()
					.SetActionHtmlAttributes(new Dictionary<string, string>
					{
						["show-additional-settings"] = "false"
					});
			
			// The Excel export of checked rows is always added too. Both Excel entries mark
			// "show-additional-settings" as false.
			model.AddSubmenuAction(() => ExportEntitiesToExcelByIds(null, null),
					ActionSelectionType.Multiple, MiroLin.Web.SR.FileExportImport,
					false, false, null, true, int.MaxValue - 1007, int.MinValue + 2, int.MinValue + 1, null,
					ControllerNamespace, ControllerName, ButtonType.Secondary, null, null, false)
					.SetClientFunction("braderex.moduleData[\"braderex.actions\"].onExportToExcel")
					.SetDialogTitle(() => SR.ExportCheckedByStruct)
					.SetDialogText(() => SR.ExportCheckedDialogText)
					.SetDialogButton(() => SR.Export)
					.SetDialogButton(() => SR.Cancel, false)
					.SetDialogChoosing()
					.SetSubGroupName(() => SR.ExcelSubGroup)
					.SetShowInActionBar(true)
					.SetDisplayText(() => SR.ExportCheckedExcel)
					.SetUsePostMethod()
					.SetActionHtmlAttributes(new Dictionary<string, string>
					{
						["show-additional-settings"] = "false"
					});
		}


		public override void ConfigSecurityRepo(ConfigurationExpression configurator)
		{
			// The configurator is checked before any rule is added to it.
			if (configurator == null)
			{
				throw new ArgumentNullException(nameof(configurator));
			}
			// Each export action, including the helper ExportEntitiesToExcel, needs the read right
			// plus the technological export right.
			foreach (var action in new Expression<Func<TechnologicalImportExportController<TEntity, TId, TFRContainer, TModel, TCardModel>, object>>[]
			{
				x => x.ExportChecked(null),
				x => x.ExportEntitiesToExcel(null, null),
				x => x.ExportEntitiesToExcelByFilter(null, null, null, null, null),
				x => x.ExportEntitiesToExcelByFilterProperty(null, null, null, null, null),
				x => x.ExportEntitiesToExcelByIds(null, null),
				x => x.ExportEntityToJSON(),
				x => x.ExportLedger(0, 0)
			})
			{
				configurator.For(GetType(), action).RequireFunctionalRight<TFRContainer>(typeof(ReadRight), typeof(RunTechnologicalExportRight));
			}
			foreach (var action in new Expression<Func<TechnologicalImportExportController<TEntity, TId, TFRContainer, TModel, TCardModel>, object>>[]
			{
				x => x.ImportEntitiesJSON(null, null)
			})
			{
				// Importing needs the read right plus the technological import right, not the
				// export right.
				configurator.For(GetType(), action).RequireFunctionalRight<TFRContainer>(typeof(ReadRight), typeof(RunTechnologicalImportRight));
			}
			// The base rules are added after these, so the base controller's actions are
			// configured as well.
			base.ConfigSecurityRepo(configurator);
		}
	}
}
