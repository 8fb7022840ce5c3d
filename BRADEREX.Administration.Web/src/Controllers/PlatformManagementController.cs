/*
 * Serves an administration card for platform settings, plus JSON endpoints that its client script
 * calls. The GET Index builds the card in create or edit mode, depending on whether the
 * file-attachment helper already holds an encrypted key. The POST Index changes the file-store key
 * password and then redirects to a checked local URL. The Set*Status actions switch services
 * through PlatformManagement.Instance and return a status label and the command for the next
 * toggle. ImportExcelFile keeps result bytes for one hour in a static, lock-guarded dictionary
 * under a random key, and GetExcelImportResult serves them as a download.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceProcess;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.PlatformManagement;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Config;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.ESignature.General;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Logging;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.UI;
using SR = BRADEREX.Administration.Web.SR;

namespace BRADEREX.Administration.Web.Controllers
{
    using PlatformManagement = global::MiroLin.Tech.BL.PlatformManagement.PlatformManagement;
    using PlatformManagementRights = global::MiroLin.Tech.BL.PlatformManagement.PlatformManagementRights;
    /// <summary>
    /// Edit controller for the PlatformManagement entity with int keys. Card actions are all turned
    /// off, and the service, cache, index, import and DocuSign operations are exposed as separate
    /// POST actions returning JSON.
    /// </summary>
    [ControllerTaskCategory(typeof(ConfigurationCategory), EntityUsage.AllPossible)]
    public class PlatformManagementController :
        BaseEditController<PlatformManagement, PlatformManagementVM, int, PlatformManagementIndexModel, ConfiguredCardModel<PlatformManagementViewModelConfigurator>, PlatformManagementRights>
    {
        /// <summary>
        /// The helper is passed lazily to the base class, so it is only resolved when the base
        /// first needs it.
        /// </summary>
        public PlatformManagementController(Lazy<IBaseEditControllerHelper<PlatformManagement, PlatformManagementVM, int>> controllerHelper)
            : base(controllerHelper)
        {
        }

        [MenuEntry]
        public override ActionResult Index(
            string filterId,
            string viewId,
            GridShowMode showMode                           = GridShowMode.Auto,
            int page                                        = 1,
            int pageSize                                    = -1,
            string filterValue                              = null,
            string filterPropertyPath                       = null,
            string filterOperator                           = null,
            bool filterEncoded                              = false,
            GridFilterModel filterModel                     = null,
            string filter                                   = null)
        {
            // Falls back to reflection when no CurrentMethod is set, so the builder always gets a
            // method to work with.
            MethodBase currentMethod = CurrentMethod ?? MethodBase.GetCurrentMethod();
            ViewData["RedirectUrl"] = GetRedirect();
            
            // The helper comes from the container and must be released in the finally block below,
            // whichever way the method exits.
            IFileAttachmentHelper attachmentHelper = IocContainer.Get<IFileAttachmentHelper>();
            try
            {
                // A null EncryptedKeyID means no file-store key exists yet, so the card opens for
                // insert with a Create title instead of Edit.
                var encryptedKeyIDIsNull = attachmentHelper.EncryptedKeyID == null;
                var fileStorageKey = AttachedFileStore.KEY.ToString();
                // Checks whether the stored key is still protected by the built-in store key. The
                // result seeds both default-password flags, so the form starts with "current is
                // default" and "new is default" in step.
                var isPasswordDefault = CryptoAPI.IsPasswordMatchingToKey(fileStorageKey, attachmentHelper.EncryptedKeyID);
                return CardCreateActionBuilder(currentMethod, () =>
                    {
                        this.Initialize(encryptedKeyIDIsNull);
                    },
                    () =>
                    {
                        // A new template is built even in edit mode; only the two password flags
                        // are filled from the current key state.
                        var newEntity = this.CreateNewTemplateWithExtenders(false);
                        newEntity.Entity.CryptoAPIPassword_IsCurrentPasswordDefault = isPasswordDefault;
                        newEntity.Entity.CryptoAPIPassword_IsDefaultPassword = isPasswordDefault;
                        return newEntity;
                    }, isForInsert: encryptedKeyIDIsNull);
            }
            finally
            {
                IocContainer.Release(attachmentHelper);
            }
        }

        [HttpPost]
        [ActionTypeActivityLog(ActionType.Save)]
        public ActionResult Index(EntityWithExtenders<PlatformManagementVM, int> entity)
        {
            // A null bound entity is rejected at once, before anything is logged or resolved.
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            
            Logger.LogSaveMessage(GetAHrefForReferer());

            ActionResult result = null;

            // The redirect target comes from the posted form and is only used if
            // IsLocalRedirectUrl accepts it. Otherwise the administration module's home page is
            // used.
            string url = Request.Params["RedirectUrl"];
            if (!IsLocalRedirectUrl(url))
            {
                url = ControllerTools.GetControllerActionLink<HomeController>(a => a.Index(null, null), new Dictionary<string, string> { { "module", "administrationm" } });
            }

            ViewData["RedirectUrl"] = url;
            
            IFileAttachmentHelper attachmentHelper = IocContainer.Get<IFileAttachmentHelper>();
            try
            {
                result = DoActionWithExceptionsHandling(() =>
                {
                    // Read inside the delegate, so the key state is taken at save time rather than
                    // when the card was rendered.
                    var encryptedKeyIDIsNull = attachmentHelper.EncryptedKeyID == null;

                    if (!ModelState.IsValid)
                    {
                        // An invalid form re-renders the card with its errors and never touches
                        // the key.
                        return GetValidatedView(entity, encryptedKeyIDIsNull);
                    }
                        
                    string fileStorageKey = AttachedFileStore.KEY.ToString();
                    // With no existing key there is no old password, so an empty string is sent.
                    // For example, on a first save with "default" ticked, old is "" and new is the
                    // built-in store key.
                    string oldPassword = "";
                    if (!encryptedKeyIDIsNull)
                    {
                        // When a key exists, the old password is the built-in store key if the
                        // user marked the current password as default. Otherwise it is the typed
                        // old password. For example, current default with a custom new password
                        // sends fileStorageKey and CryptoAPIPassword_NewPassword.
                        oldPassword = entity.Entity.CryptoAPIPassword_IsCurrentPasswordDefault   
                            ? fileStorageKey
                            : entity.Entity.CryptoAPIPassword_OldPassword;
                    }
                        
                    string newPassword = entity.Entity.CryptoAPIPassword_IsDefaultPassword
                        ? fileStorageKey
                        : entity.Entity.CryptoAPIPassword_NewPassword;
                    string errorMessage;
                    // A rejected key change is raised as an exception carrying the helper's
                    // message, so the surrounding handler reports it instead of redirecting.
                    if (!attachmentHelper.TryCreateFileStoreKey(oldPassword, newPassword, null, out errorMessage))
                    {
                        throw new Exception(errorMessage);
                    }

                    // This returns the captured outer result, which is still null at this point. A
                    // successful save therefore gives null, and the final line turns that into a
                    // redirect to the checked URL.
                    return result;
                }, entity);
            }
            finally
            {
                IocContainer.Release(attachmentHelper);
            }
                    

            return result ?? RedirectTo(url);
        }

        protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
        {
            // No card action is offered, whatever the entity or action: the card's Save button is not
            // an action (this version's availability has no Save bit).
            return 0;
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            // The three card scripts are added after the base scripts, so they load with the
            // standard edit-card scripts already present.
            JavascriptHelper.AddCardScript(ViewData, "jqueryForm");
            JavascriptHelper.AddCardScript(ViewData, "cryptoAPIPassword");
            JavascriptHelper.AddCardScript(ViewData, "platformManagement");

            // Publishes localized labels as global script variables. They match the status strings
            // the Set*Status and SetFormCacheStatus actions return, so the client can compare or
            // show them directly.
            var platformMgmScript =
                $"window.platformMgmRunning = \"{SR.Running}\";" +
                $"window.platformMgmStopped = \"{SR.Stopped}\";" +
                $"platformMgmInaccessible = \"{SR.Inaccessible}\";" +
                $"window.platformMgmStop = \"{MiroLin.Tech.BL.SR.Stop}\";" +
                $"window.platformMgmStart = \"{MiroLin.Tech.BL.SR.Start}\";" +
                $"window.platformMgmRefresh = \"{SR.Refresh}\";" +
                $"window.formCacheStatusEmpty = \"{SR.Empty}\";" +
                $"window.formCacheStatusNotEmpty = \"{SR.NotEmpty}\";";

            JavascriptHelper.AddCustomCardScript(ViewData, "platformManagementCardScript", platformMgmScript);
        }

        #region Helpers

        private bool IsLocalRedirectUrl(string url)
        {
            // Null or empty means nothing to follow, and the caller falls back to the home link.
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            if (Url.IsLocalUrl(url))
            {
                return true;
            }

            Uri target;
            // Request.Url is checked for null before its host and port are read, so a missing
            // request URL gives false rather than an exception.
            return Uri.TryCreate(url, UriKind.Absolute, out target)
                   && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)
                   && Request.Url != null
                   && string.Equals(target.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase)
                   && target.Port == Request.Url.Port;
        }
        
        /// <summary>
        /// Maps a toggle command to the new on/off state and to the command the next toggle should
        /// send. StartPending gives true with StopPending next, and StopPending gives false with
        /// StartPending next.
        /// </summary>
        private static bool HandleServiceStatusCommand(ServiceControllerStatus command, out ServiceControllerStatus resultCommand)
        {
            switch (command)
            {
                case ServiceControllerStatus.StartPending:
                    resultCommand = ServiceControllerStatus.StopPending;
                    return true;
                case ServiceControllerStatus.StopPending:
                    resultCommand = ServiceControllerStatus.StartPending;
                    return false;
                default:
                    // Any other command, ContinuePending included, throws. The callers catch this
                    // and return it as error JSON.
                    throw new NotImplementedException();
            }
        }
        
        [HttpPost]
        public ActionResult SetBatchTaskExecutorStatus(ServiceControllerStatus command)
        {
            try
            {
                // ContinuePending is used as a refresh: the stored status is left unchanged and
                // only read back.
                if (command != ServiceControllerStatus.ContinuePending)
                {
                    // Stores 1 for started and 0 for stopped. The discarded out value is not
                    // needed, because the reply code is derived from the stored status below.
                    PlatformManagement.Instance.BatchTaskExecutorStatus = HandleServiceStatusCommand(command, out _) ? 1 : 0;
                }

                //Сбрасываем все кешированные SessionFacatory, потому что сервис мог перезапуститься
                IocContainer.Get<INhibSessionFactory>().ResetSessionFactories();
                // The status is read back after the write, so the reply shows what the platform
                // reports, not what was requested. Below 0 means inaccessible, above 0 running,
                // and 0 stopped.
                float status = PlatformManagement.Instance.BatchTaskExecutorStatus;
                // The code sent back is the next command: running gives StopPending, stopped gives
                // StartPending, and inaccessible gives ContinuePending, which only refreshes.
                var statusEnum = status < 0 ? ServiceControllerStatus.ContinuePending : status > 0 ? ServiceControllerStatus.StopPending : ServiceControllerStatus.StartPending;
                var localizedStatus = status < 0 ? SR.Inaccessible : status > 0 ? SR.Running : SR.Stopped;
                return Json(new
                            {
                                result = "ok",
                                status = localizedStatus,
                                code = statusEnum.ToStringEnum()
                            });
            }
            catch (Exception e)
            {
                // Failures come back as JSON with the exception's type name and message instead of
                // an error page.
                return Json(new
                            {
                                type = e.GetType().Name,
                                message = e.Message
                            });
            }
        }
        
        [HttpPost]
        public ActionResult SetOdataServiceStatus(ServiceControllerStatus command)
        {
            try
            {
                // Unlike the batch and Redis actions, ContinuePending is not filtered out here. It
                // reaches the mapper, throws, and comes back as error JSON.
                var newState = HandleServiceStatusCommand(command, out var nextCommand);
                PlatformManagement.Instance.OdataServiceStatus = newState;

                // The status is re-read from the instance after being set. It is reported as the
                // plain enum name Running or Stopped, not a localized label.
                var statusEnum = PlatformManagement.Instance.OdataServiceStatus     
                    ? ServiceControllerStatus.Running
                    : ServiceControllerStatus.Stopped;
                // The code is the mapper's next command, not a value derived from the stored
                // status.
                return Json(new
                            {
                                result = "ok",
                                status = statusEnum.ToString(),
                                code = nextCommand
                            });
            }
            catch (Exception e)
            {
                return Json(new
                            {
                                type = e.GetType().Name,
                                message = e.Message
                            });
            }
        }

        [HttpPost]
        public ActionResult SetRedisServiceStatus(ServiceControllerStatus command)
        {
            try
            {
                // Same flow as SetBatchTaskExecutorStatus: ContinuePending only refreshes, and the
                // status is read back after session factories are reset.
                if (command != ServiceControllerStatus.ContinuePending)
                {
                    PlatformManagement.Instance.RedisServiceStatus = HandleServiceStatusCommand(command, out var _) ? 1 : 0;
                }

                //Сбрасываем все кешированные SessionFacatory, потому что сервис мог перезапуститься
                IocContainer.Get<INhibSessionFactory>().ResetSessionFactories();
                float status = PlatformManagement.Instance.RedisServiceStatus;
                // Same mapping as for the batch executor: below 0 inaccessible, above 0 running
                // with StopPending next, and 0 stopped with StartPending next.
                var statusEnum = status < 0 ? ServiceControllerStatus.ContinuePending : status > 0 ? ServiceControllerStatus.StopPending : ServiceControllerStatus.StartPending;
                var localizedStatus = status < 0 ? SR.Inaccessible : status > 0 ? SR.Running : SR.Stopped;
                return Json(new
                            {
                                result = "ok",
                                status = localizedStatus,
                                code = statusEnum.ToStringEnum()
                            });
            }
            catch (Exception e)
            {
                return Json(new
                            {
                                type = e.GetType().Name,
                                message = e.Message
                            });
            }
        }

        [HttpPost]
        public ActionResult SetFormCacheStatus()
        {
            // Clears the form cache, then reports whether it is actually empty afterwards instead
            // of assuming it is.
            PlatformManagementVM.ClearFormCache();
            return Json(new
                        {
                            result = "ok",
                            status = PlatformManagementVM.IsFormCacheEmpty ? SR.Empty : SR.NotEmpty
                        });
        }

        [HttpGet]
        public FileResult GetExcelImportResult(string key)
        {
            // Every access to the shared result store goes under this lock, because it is static
            // and shared by all requests.
            lock (_excelImportResultsLock)
            {
                // Drops entries older than one hour by building a new dictionary, so an expired
                // key is not found even if no import has run since.
                _excelImportResults =
                    _excelImportResults.Where(kvp => DateTimeHelper.UtcNow - kvp.Value.First().Key <= TimeSpan.FromHours(1))
                                       .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                // A null key makes ContainsKey throw ArgumentNullException. An unknown or expired
                // key falls through to KeyNotFoundException.
                if (_excelImportResults.ContainsKey(key))
                {
                    var value = _excelImportResults[key];
                    // Each entry holds exactly one date/content pair, added by ImportExcelFile, so
                    // First() returns that pair.
                    var date = value.First().Key;
                    var content = value.First().Value;
                    // The file name embeds the UTC import time formatted with the current
                    // culture's default DateTime format.
                    return File(content, "application/octet-stream",
                        "ImportResult_" + date.ToString() + ".xlsx");
                }
            }

            throw new KeyNotFoundException(SR.NoFileFound);
        }

        /// <summary>
        /// Maps a random key to a one-entry dictionary of import time and result bytes. It is not
        /// readonly because GetExcelImportResult replaces it when pruning.
        /// </summary>
        private static Dictionary<string, Dictionary<DateTime, byte[]>> _excelImportResults =
            new Dictionary<string, Dictionary<DateTime, byte[]>>();

        private static readonly object _excelImportResultsLock = new object();

        [HttpPost]
        public ActionResult ImportExcelFile(HttpPostedFileBase file)
        {
            lock (_excelImportResultsLock)
            {
                // ToList takes a snapshot of the expired entries before removing them, so the
                // dictionary is not changed while it is being enumerated.
                _excelImportResults.Where(kvp => DateTimeHelper.UtcNow - kvp.Value.First().Key > TimeSpan.FromHours(1))
                                   .ToList().ForEach(kvp => _excelImportResults.Remove(kvp.Key));
            }

            // A missing upload returns an empty result, but only after the store has been pruned.
            if (file == null)
            {
                return new EmptyResult();
            }

            try
            {
                var platformMgm = PlatformManagement.Instance;
                // The stream from the import is copied into a byte array so the stream can be
                // closed and the bytes kept for a later download.
                Stream result = platformMgm.ImportExcelFile(file.InputStream);
                var content = new byte[result.Length];
                // Rewinds first, because the import may leave the stream positioned at its end.
                result.Position = 0;
                result.Read(content, 0, (int)result.Length);
                result.Close();
                // A GUID without hyphens gives a 32-character hex key that goes straight into the
                // query string.
                var key = System.Guid.NewGuid().ToString().Replace("-", "");
                lock (_excelImportResultsLock)
                {
                    _excelImportResults.Add(key, new Dictionary<DateTime, byte[]>() { { DateTimeHelper.UtcNow, content } });
                }
                // The link is built relative to the current action, with the key appended, and
                // returned as an HTML anchor for the client to insert.
                string link = $"../{ControllerTools.GetActionLink<PlatformManagementController>(a => a.GetExcelImportResult(null))}?key=" + key;
                return Json(new
                            {
                                result = "imported",
                                message = $"<a href=\"{link}\" title=\"{SR.ViewResult}\">{SR.ViewResult}</a>"
                            });
            }
            catch (Exception e)
            {
                return Json(new
                            {
                                type = e.GetType().Name,
                                message = e.Message,
                            });
            }
        }

        [HttpPost]
        public ActionResult RecreateSearchIndex()
        {
            try
            {
                var timer = Stopwatch.StartNew();

                // The index is recreated first and then filled with the tasks from the registered
                // controller handlers. Populating before recreating would lose the new entries.
                FullTextHelper.ReCreateIndex();
                var tasks = GuiTaskHelper.GetTasksToIndex(IocContainerExt.GetControllerHandlers());
                FullTextHelper.PopulateIndex(tasks);

                timer.Stop();

                return Json(new { result = "ok" });
            }
            catch (Exception e)
            {
                return Json(new
                            {
                                type = e.GetType().Name,
                                message = e.Message
                            });
            }
        }

        [HttpPost]
        public ActionResult SyncAppSystemDataWithDB()
        {
            try
            {
                // A thin wrapper: any failure is returned as error JSON with the exception's type
                // name.
                PlatformManagement.SyncAppSystemDataWithDB();
                return Json(new { result = "ok" });
            }
            catch (Exception e)
            {
                return Json(new
                            {
                                type = e.GetType().Name,
                                message = e.Message
                            });
            }
        }

        [HttpPost]
        public ActionResult ResetBalancesWaterMarks()
        {
            try
            {
                // Same wrapper pattern as the sync action: success is "ok", and any exception
                // becomes type and message.
                PlatformManagement.ResetBalancesWaterMarks();
                return Json(new
                            {
                                result = "ok"
                            });
            }
            catch (Exception e)
            {
                return Json(new
                            {
                                type = e.GetType().Name,
                                message = e.Message
                            });
            }
        }

        [HttpPost]
        public ActionResult DSignConsentCheckTokenUpdate()
        {
            // The DocuSign implementation is resolved by name outside the try block, so a
            // resolution failure is not turned into JSON.
            IESignature eSignature = IocContainer.Get<IESignature>("DocuSignESignature");

            try
            {
                // Only the four caught exception types become error JSON with type "error". Any
                // other exception propagates to the framework.
                eSignature.UpdateJWTToken();
                return Json(new
                            {
                                result = "ok",
                                data = new
                                       {
                                           checkResultLabel = SR.CheckResult,
                                           checkResult = SR.DSignConsentOkTokenUpdated
                                       }
                            });
            }
            catch (ValidationException ex)
            {
                return Json(new
                            {
                                type = "error",
                                message = ex.Message
                            });
            }
            catch (ConsentRequiredException ex)
            {
                return Json(new
                            {
                                type = "error",
                                message = ex.Message
                            });
            }
            catch (ESignApiException ex)
            {
                return Json(new
                            {
                                type = "error",
                                message = ex.Message
                            });
            }
            catch (BLException ex)
            {
                return Json(new
                            {
                                type = "error",
                                message = ex.Message
                            });
            }
        }

        [HttpPost]
        public ActionResult DSignGrantConsent()
        {
            // Refuses with HTTP 400 when DocuSign is disabled for the tenants, before any
            // e-signature service is resolved.
            if (!MiroLin.Tech.BL.Config.ConfigProvider.TenantsConfig.DocuSign.IsEnabled)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest, SR.DSignNotAvailable);
            }

            IESignature eSignature = IocContainer.Get<IESignature>("DocuSignESignature");
            try
            {
                // Passing the request scheme makes Url.Action return an absolute callback URL,
                // which is handed to the service to build the consent URI.
                var uri = eSignature.GetAuthorizationUri(Url.Action("DSignGrantConsentCallback", null, null, Request.Url.Scheme), null);

                return Json(new
                            {
                                result = "ok",
                                authUri = uri
                            });
            }
            catch (ValidationException ex)
            {
                return Json(new
                            {
                                type = "error",
                                message = ex.Message
                            });
            }
        }

        /// <summary>
        /// Target of the consent redirect. It tries to refresh the token and records any failure
        /// under a key specific to the error kind.
        /// </summary>
        public ActionResult DSignGrantConsentCallback()
        {
            IESignature eSignature = IocContainer.Get<IESignature>("DocuSignESignature");
            bool allOk = true;
            try
            {
                eSignature.UpdateJWTToken();
            }
            catch (ValidationException ex)
            {
                ModelState.AddModelError("dSignConfig", ex.Message);
                // Errors are copied into ViewBag so the re-rendered card can show them.
                ViewBag.ModelState = GetErrorsFromModelState();
                allOk = false;
            }
            catch (ConsentRequiredException ex)
            {
                ModelState.AddModelError("dSignConsent", ex.Message);
                ViewBag.ModelState = GetErrorsFromModelState();
                allOk = false;
            }
            catch (ESignApiException ex)
            {
                ModelState.AddModelError("dSignApiError", ex.Message);
                ViewBag.ModelState = GetErrorsFromModelState();
                allOk = false;
            }
            catch (BLException ex)
            {
                ModelState.AddModelError("dSignBLError", ex.Message);
                ViewBag.ModelState = GetErrorsFromModelState();
                allOk = false;
            }

            // On failure, the GET Index is called directly with default arguments, so the card
            // renders with the collected errors. On success the browser is redirected to Index.
            return !allOk ? Index(null, null) : RedirectToAction("Index");
        }

        /// <summary>
        /// The flag says whether a key exists yet: true gives the Create title, false the Edit
        /// title. The edit scripts are then registered.
        /// </summary>
        private void Initialize(bool isForCreate) 
        {
            ViewData["Title"] = isForCreate ? ALRIMEX.Web.Main.SR.Create : ALRIMEX.Web.Main.SR.Edit;
            this.InitializeScriptsForEdit();
        }

        ActionResult GetValidatedView(EntityWithExtenders<PlatformManagementVM, int> entityWithExtenders, bool isForCreate)
        {
            // Collects, for each invalid field with errors, its key and its first error message,
            // for the re-rendered card to show.
            List<object> modelStateValues = ModelState.Where(pair => !ModelState.IsValidField(pair.Key) && (pair.Value.Errors?.Any() ?? false)).Select(error => new { key = error.Key, value = error.Value.Errors[0].ErrorMessage}).Cast<object>().ToList();
            // Keeps any title already set and only falls back to Create or Edit when none is
            // present.
            ViewData["Title"] = ViewData["Title"] ?? (isForCreate ? ALRIMEX.Web.Main.SR.Create : ALRIMEX.Web.Main.SR.Edit);
            this.ViewData["ModelState"] = modelStateValues;
            ViewData["CardWithoutLayout"] = true;
            this.ViewData["RedirectUrl"] = this.GetRedirect();
            var viewModel = this.CreateCardViewModel<ConfiguredCardModel<PlatformManagementViewModelConfigurator>>(isForCreate);
            // Re-renders the card without layout, using the submitted entity so the user's input
            // is kept.
            return this.View(viewModel.GetCardName(), entityWithExtenders);
        }
        #endregion
    }
}
