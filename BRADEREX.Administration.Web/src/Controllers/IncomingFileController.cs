/*
 * Controller for incoming files that are to be imported. It lists, shows, edits and clones them
 * through its single-file upload base, and it adds actions to import one file, undo an import and
 * create many files at once. Import and UndoPost call FileImportHelper for the Main module and
 * report either the outcome or the caught exception's message in a partial dialog. Batch creation
 * is a two-step flow: the GET action builds the batch card from a new template, and the POST
 * action turns each uploaded request file into an attached file store plus an incoming file, then
 * redirects. The script setup methods push localized strings and the file-store field name into
 * window globals for the grid and card scripts.
 */
using System;
using MiroLin.Tools.ExtensionClasses;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Mvc;

using AutoMapper;
using AutoMapper.QueryableExtensions;

using BRADEREX.Administration.Web.Models.ExportImport;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Administration.Web.Controllers
{
	using ALRIMEX.Web.Main.Controllers.AttachmentController;
	using BRADEREX.Administration.Web.Models.Import;

	/// <summary>
	/// Контроллер для работы с файлами, которые должны быть импортированы.
	/// </summary>
	[PrincipalEntityController]
	public class IncomingFileController
			: BaseSingleFileUploadController<IncomingFileViewModel, IncomingFile, long, IncomingFileIndexModel,
					ConfiguredCardModel<IncomingFileViewModelConfigurator>, IncomingFileRights>
	{
		#region Fields

		/// <summary>
		/// Lazily resolved helper, read only by SetAttachmentTypesScript to get the attachment-type
		/// extension map.
		/// </summary>
		private readonly Lazy<IViewEntityWithAttachmentsHelper<IncomingFileViewModel>> _viewEntWithAttHelper;

		/// <summary>
		/// Cache for FileStoreIdFieldName; it stays null until that property is first read.
		/// </summary>
		private string _fileStoreIdFieldName;

		#endregion Fields

		#region Properties

		protected IViewEntityWithAttachmentsHelper<IncomingFileViewModel> ViewEntWithAttHelper => _viewEntWithAttHelper.Value;

		/// <summary>
		/// The field name for the FileStore.Id property path is computed on first access and then
		/// returned from the cache.
		/// </summary>
		public string FileStoreIdFieldName => _fileStoreIdFieldName ?? (_fileStoreIdFieldName = PropertyPathInfo.New<IncomingFile>(f => f.FileStore.Id).PropertyPath_AsFieldName);

		#endregion Properties

		#region CTOR

		/// <summary>
		/// Конструктор.
		/// </summary>
		public IncomingFileController(
				Lazy<IBaseEditControllerHelper<IncomingFile, IncomingFileViewModel, long>> controllerHelper,
				Lazy<IViewEntityWithAttachmentsHelper<IncomingFileViewModel>> viewEntWithAttHelper)
				: base(controllerHelper)
		{
			// The Lazy wrapper is stored without reading Value, so the helper is created only when
			// the batch-create card needs attachment types.
			_viewEntWithAttHelper = viewEntWithAttHelper;
		}

		#endregion CTOR

		#region Methods

		protected override void InitializeScriptsForIndex()
		{
			base.InitializeScriptsForIndex();
			// The grid gets the import localization strings and also receives the file-store field
			// name as window.fileStoreIdFieldName.
			JavascriptHelper.AddCustomGridScript(ViewData, "importIncomingFileGridScript", GetImportLocalizationScript());
			JavascriptHelper.AddCustomGridScript(ViewData, "incomingFileDownloadContent", "window.fileStoreIdFieldName=\"" + FileStoreIdFieldName + "\"");
		}

		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();
			// Details and edit register the same three scripts in the same order, so a change to
			// one should be mirrored in the other.
			JavascriptHelper.AddCardScript(ViewData, "bnkFileCard");
			JavascriptHelper.AddCustomCardScript(ViewData, "admIncomingFileCardScript", GetIncomingFileCardScript());
			JavascriptHelper.AddCustomCardScript(ViewData, "importIncomingFileCardScript", GetImportLocalizationScript());
		}

		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			JavascriptHelper.AddCardScript(ViewData, "bnkFileCard");
			JavascriptHelper.AddCustomCardScript(ViewData, "admIncomingFileCardScript", GetIncomingFileCardScript());
			JavascriptHelper.AddCustomCardScript(ViewData, "importIncomingFileCardScript", GetImportLocalizationScript());
		}

		/// <summary>
		/// Ensures window.locale.adm exists and then sets its two messages from resources, each
		/// inserted between double quotes as it stands. GetStringAndRelease returns the pooled
		/// builder to its pool.
		/// </summary>
		private static string GetIncomingFileCardScript()
		{
			var res = PooledStringBuilder.Get(512);
			res.Append("window.locale.adm = window.locale.adm || {};");
			res.Append("window.locale.adm.noAttachmentFile = \"").Append(SR.NoAttachmentFile).Append("\";");
			res.Append("window.locale.adm.noStructureSelected = \"").Append(SR.NoStructureSelected).Append("\";");
			return res.GetStringAndRelease();
		}

		/// <summary>
		/// Static and independent of controller state. It creates window.locale.import if it is
		/// absent and sets ten resource strings on it.
		/// </summary>
		public static string GetImportLocalizationScript()
		{
			var res = PooledStringBuilder.Get(512);
			res.Append("window.locale.import = window.locale.import || {};");
			res.Append("window.locale.import.import = \"").Append(SR.Import).Append("\";");
			res.Append("window.locale.import.importFiles = \"").Append(SR.ImportFiles).Append("\";");
			res.Append("window.locale.import.postTo = \"").Append(SR.PostTo).Append("\";");
			res.Append("window.locale.import.reconciliation = \"").Append(SR.Reconciliation).Append("\";");
			res.Append("window.locale.import.cash = \"").Append(SR.Cash).Append("\";");
			res.Append("window.locale.import.overrideBC = \"").Append(SR.OverrideBC).Append("\";");
			res.Append("window.locale.import.noModulesToPost = \"").Append(SR.NoModulesToPost).Append("\";");
			res.Append("window.locale.import.undoPostTo = \"").Append(SR.UndoPostingTo).Append("\";");
			res.Append("window.locale.import.noImportedStatements = \"").Append(SR.NoImportedStatements).Append("\";");
			res.Append("window.locale.import.runFilesImportDialog = \"").Append(SR.RunFilesImportDialog).Append("\";");
			return res.GetStringAndRelease();
		}

		/// <summary>
		/// Импорт.
		/// </summary>
		/// <param name="id">идентификатор файла, который будет импортирован.</param>
		[GridAction]
		[DisplayEntityName("ImportFile", typeof(SR))]
		[ActionTypeActivityLog(ActionType.OpenReadUpdate)]
		public ActionResult Import(long id)
		{
			// The log entry combines the resource text with a link to the referring page.
			Logger.LogMessage(SR.ImportFile + " on " + GetAHrefForReferer());
			IncomingFile incomingFile;
			try
			{
				// The helper imports into ModuleID.Main and returns the file, whose state is
				// inspected below.
				incomingFile = FileImportHelper.ImportFile(id, ModuleID.Main, false, null);
			}
			catch (Exception ex)
			{
				// Any exception becomes a dialog message, so a failed import is reported inside
				// the dialog rather than as an error response.
				return PartialDialogView(null, null, "File import error: " + ex.Message); 
			}
			// Only the Imported state counts as success here. Any other state, including
			// ImportedWithRejects, shows "File import failed:" followed by the file's
			// ErrorMessage, which may be empty.
			return PartialDialogView(null, null, incomingFile.FileState == IncomingFileState.Imported ? "File imported successfully" : "File import failed: " + incomingFile.ErrorMessage);
		}

		/// <summary>
		/// Отменить загрузку.
		/// </summary>
		/// <param name="id">идентификатор файла, который будет отменен.</param>
		[GridAction]
		[DisplayEntityName("UndoPosting", typeof(MiroLin.Tech.BL.SR))]
		[ActionTypeActivityLog(ActionType.OpenReadUpdate)]
		public ActionResult UndoPost(long id)
		{
			Logger.LogMessage(MiroLin.Tech.BL.SR.UndoPosting + " on " + GetAHrefForReferer());
			string result;
			try
			{
				// The single id is wrapped in an array for the batch-oriented helper, and its out
				// message is shown as returned.
				FileImportHelper.UndoImportFiles(new[] { id }, ModuleID.Main, out result);
			}
			catch (Exception ex)
			{
				return PartialDialogView(null, null, "File undo import error: " + ex.Message);
			}
			return PartialDialogView(null, null, result);
		}

		protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
		{
			// The entity may arrive wrapped with extenders; in that case its MasterEntity is the
			// one inspected.
			IEntityWithExtenders entityWithExtenders = entity as IEntityWithExtenders;
			IncomingFileViewModel mentity = (entityWithExtenders == null ? entity : entityWithExtenders.MasterEntity) as IncomingFileViewModel;
			// Files that are Imported or ImportedWithRejects get AvailabilityMode.Always for every
			// action name. A null entity, an entity that is not this view model, or any other
			// state falls back to the base rule. For example, a wrapped view model with FileState
			// Imported returns Always without consulting the base.
			if (mentity?.FileState == IncomingFileState.Imported || mentity?.FileState == IncomingFileState.ImportedWithRejects)
			{
				return AvailabilityMode.Always;
			}
			return base.GetActionsAvailability(entity, defaultAvailability, actionName);
		}

		/// <seealso cref="BaseController.IxnedorBaseController{TController}.FillActions" />
		protected override void FillActions(UserActionsModel model)
		{
			// The base actions are filled first, and then two actions specific to this controller
			// are added.
			if (model == null) throw new ArgumentNullException(nameof(model));
			base.FillActions(model);

			// Batch create appears in the batch-operations submenu and accepts a multiple-row
			// selection.
			model.AddSubmenuAction(() => BatchCreate(), ActionSelectionType.Multiple, SR.BatchOperations);
			// Download content is a single-selection toolbar action that targets
			// AttachmentsController.DownloadFile with a placeholder id. Its URL is used without
			// parameters, and the named client function handles the click.
			model.AddToolBarAction<AttachmentsController>(c => c.DownloadFile(0), ActionSelectionType.Single, false, null, null, default(ButtonType), ALRIMEX.Web.Main.SR.DownloadContent, false, true, int.MinValue + 1, int.MinValue + 5).SetClientFunction("braderex.moduleData[\"braderex.actions\"].onDownloadContentFromFile").SetUrlWithoutParams(true);
		}

		/// <summary>
		/// возвращает форму пакетного создания входящих файлов.
		/// </summary>
		[DisplayEntityName("BatchCreate", typeof(SR))]
		[ActionTypeActivityLog(ActionType.Create)]
		public ActionResult BatchCreate()
		{
			Logger.LogOpenMessage(GetAHrefForCurrentUrl(SR.BatchCreate));
			// The current method's metadata is passed to the card builder together with the
			// initializer and the template factory.
			var methodBase = MethodInfo.GetCurrentMethod();
			// The card is built from a fresh template with all extenders, using the batch
			// configurator and card name; InitializeBatchCreate sets the card's title and scripts.
			return CardCreateActionBuilder(
					methodBase,
					InitializeBatchCreate,
					() => IocContainer.Get<IRepository<IncomingFileBatchCreator, long>>().CreateNewTemplateWithAllExtenders(),
					vmConfiguratorType: typeof(IncomingFileBatchCreateViewModelConfigurator),
					cardName: "IncomingFileBatchCreatorCard");
		}

		/// <summary>
		/// создаёт входящие файлы из загруженных файлов.
		/// </summary>
		/// <param name="entity">параметры пакетного создания.</param>
		[HttpPost]
		[ActionTypeActivityLog(ActionType.Create)]
		public virtual ActionResult BatchCreate(EntityWithExtenders<IncomingFileBatchCreator, long> entity)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));
			Logger.LogSaveMessage("on " + GetAHrefForReferer(SR.BatchCreate));
			IRepository<IncomingFile, long> incFileRepo = IocContainer.Get<IRepository<IncomingFile, long>>();

			try
			{
				// Every posted file is handled in request order, and entries with a blank file
				// name, such as empty file inputs, are skipped.
				for (int i = 0; i < Request.Files.Count; i++)
				{
					var file = Request.Files[i];
					if (string.IsNullOrWhiteSpace(file.FileName))
						continue;

					DateTime? lastModifiedDateTime;
					// TryGetValue leaves lastModifiedDateTime null when the client sent no time
					// for this file name; the dictionary is keyed by the raw posted file name.
					entity.Entity.LastModifiedDateTime.TryGetValue(file.FileName, out lastModifiedDateTime);

					// Each file is saved in its own transaction rather than in one transaction for
					// the whole batch.
					ControllerHelper.DoInTransaction(() =>
							{
								// Path.GetFileName drops any client-side directory part, so only
								// the file name is stored; the size is the posted content length.
								var storeFile = new AttachedFileStore
								{
									AttacheDateTime = DateTimeHelper.UtcNow,
									IsDraft = false,
									Type = entity.Entity.Type,
									Role = null,
									Name = Path.GetFileName(file.FileName),
									FileSize = file.ContentLength,
									IsEncrypted = false,
									LastModifiedDateTime = lastModifiedDateTime
								};
								// The whole upload is read into a memory buffer of its exact
								// length before it is handed to SetContent.
								var fileContent = new byte[file.ContentLength];
								file.InputStream.ReadFully(fileContent);
								storeFile.SetContent(fileContent);

								IncomingFile fileToCreate =
										new IncomingFile
										{
											CreationDateTime = DateTimeHelper.UtcNow,
											ModificationDateTime = DateTimeHelper.UtcNow,
											ImportStructure = entity.Entity.ImportStructure,
											IsAllowedToDuplicate = entity.Entity.IsAllowedToDuplicate,
											FileStore = storeFile
										};
								// The file store is saved first: the incoming file's save does not
								// cascade to it.
								IocContainer.Get<IRepository<AttachedFileStore, long>>().Update(storeFile);
								// Every incoming file in the batch takes the import structure and
								// the duplicate flag chosen once on the batch card.
								incFileRepo.Update(fileToCreate);

							});
				}
			}
			catch (FileContentEncryptionException ex)
			{
				// Only this exception type is caught. It redisplays the batch card with the
				// message as a model-level error, while files committed in earlier iterations stay
				// saved. Other exceptions propagate.
				ModelState.AddModelError(string.Empty, ex.Message);
				return GetValidatedView<IncomingFileBatchCreator, ConfiguredCardModel<IncomingFileBatchCreateViewModelConfigurator>>(entity, "IncomingFileBatchCreatorCard", typeof(IncomingFileBatchCreateViewModelConfigurator));
			}

			// redirect на предыдущий список
			var url = Request.Params["RedirectUrl"];
			// The posted RedirectUrl is used only when IsRedirectAllowed accepts it; otherwise
			// GetRedirect supplies the target.
			if (url == null || !IsRedirectAllowed(url))
				url = GetRedirect();
			return RedirectTo(url);
		}

		private bool IsRedirectAllowed(string url)
		{
			if (Url.IsLocalUrl(url))
				return true;
			Uri target;
			return Request.Url != null
				&& Uri.TryCreate(url, UriKind.Absolute, out target)
				&& (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)
				&& string.Equals(target.Authority, Request.Url.Authority, StringComparison.OrdinalIgnoreCase);
		}

		private void InitializeBatchCreate()
		{
			ViewData["Title"] = SR.BatchCreate;
			// This adds nothing when no attachment types are configured.
			SetAttachmentTypesScript();
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.Append("window.locale.adm = window.locale.adm || {};");
			strBuilder.Append("window.locale.adm.noAttachmentFile = \"").Append(SR.NoAttachmentFile).Append("\";");
			JavascriptHelper.AddCustomCardScript(ViewData, "admBatchCreatorScript", strBuilder.ToString());
			JavascriptHelper.AddCardScript(ViewData, "incFileBatchCreatorCard");
		}

		protected void SetAttachmentTypesScript()
		{
			// An empty map ends the method here, so no fileupload script is registered.
			var atttuributes = ViewEntWithAttHelper.GetAttachmentTypeExtentions();
			if (atttuributes.Count == 0)
				return;
			// Builds a JavaScript array of pairs: keys K1 and K2 give [["K1", "v1"],["K2", "v2"]].
			// Values are HTML-encoded, but keys are inserted as they are.
			var extentions = PooledStringBuilder.Get(512);
			extentions.Append('[');
			foreach (var kvp in atttuributes)
				extentions.Append("[\"").Append(kvp.Key).Append("\", \"").Append(HttpUtility.HtmlEncode(kvp.Value)).Append("\"],");
			// Removes the comma after the last pair; the early return above guarantees that at
			// least one pair was written.
			extentions.Length--;
			extentions.Append(']');
			string value = extentions.GetStringAndRelease();
			var script = PooledStringBuilder.Get(512);
			// The array is placed under attachmentTypes in a new window.fileupload object.
			script.Append("window.fileupload = {").AddJsPropertyObj("attachmentTypes", value).Append("};");
			JavascriptHelper.AddCustomCardScript(ViewData, "fileuploadTypes", script.GetStringAndRelease());
		}

		/// <summary>
		/// The clone is reset so it looks like a newly uploaded file: state New, fresh timestamps,
		/// cleared log and error message, and all four counters set to zero. All other properties
		/// stay as the base clone returned them.
		/// </summary>
		protected override object GetEntityForClone(long id)
		{
			IncomingFile entityCloned = (IncomingFile) base.GetEntityForClone(id);

			entityCloned.FileState = IncomingFileState.New;
			entityCloned.CreationDateTime = DateTimeHelper.UtcNow;
			entityCloned.ModificationDateTime = DateTimeHelper.UtcNow;
			entityCloned.Log = null;
			// (No error code to reset: this version's IncomingFile keeps only ErrorMessage.)
			entityCloned.ErrorMessage = null;
			entityCloned.NumberOfEntitiesImported = 0;
			entityCloned.NumberOfEntitiesRejected = 0;
			entityCloned.NumberOfEntitiesUpdated = 0;
			entityCloned.NumberOfEntitiesIgnored = 0;

			return entityCloned;
		}
		#endregion Methods
	}
}
