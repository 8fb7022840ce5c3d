/*
 * Serves a web interface for letters that carry file attachments, built on a generic
 * entity-with-attachments controller and parameterised by grid model and functional-rights
 * container. Nearly all letter work is delegated to a lazily created helper: building view
 * templates, rendering HTML templates, turning HTML into EvoPdf documents, loading and saving
 * letters. Actions cover editing with a fallback view when validation fails, details, a company
 * logo image, template-choice dialogs, an HTML designer preview, PDF printing of one or many
 * letters, and bulk field changes that skip locked letters. ConfigSecurity maps each action to a
 * create, read, update or delete right and shuts off creation entirely, which also makes both
 * Create actions answer 405.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Reporting;
using BRADEREX.AccAuthorization.Web.Models;
using BRADEREX.AccAuthorization.Web.Models.Letters;
using EvoPdf;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.Tech.BL.ExportImport.PDF;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Models;
using MiroLin.Web.Modularity;
using MiroLin.Web.Request;
using FluentSecurity;
using MiroLin.BL.XEye;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using BRADEREX.AccAuthorization.BL;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    /// <summary>
    /// Презентер контроллера модельных писем
    /// </summary>
    public abstract class AccAuthLetterController<TGridModel, TFRContainer>
        : EntityWithAttachmentsController<AccAuthLetter, AccAuthLetterVM, long, TGridModel, AccAuthLetterCardModel, AccAuthLetterFileStore, TFRContainer>
        where TGridModel : AccAuthLetterIndexModel
        where TFRContainer : FunctionalRightsContainer, ICRUDRights
    {
        #region Constructor "Закрытый"
        /// <summary>
        /// Конструктор
        /// </summary> 
        protected AccAuthLetterController(Lazy<IEntityWithAttachmentsControllerHelper<AccAuthLetter, AccAuthLetterVM, long, AccAuthLetterFileStore>> controllerHelper,
           Lazy<IAccAuthLetterControllerHelper> helper) : base(controllerHelper)
        {
            // Kept lazy so the helper is only built when an action actually uses it; Dispose
            // relies on the same field.
            _helper = helper;
        }

        #endregion
        #region Обработчики событий, реализация IDisposable

        /// <summary>Обработчик события уничтожения объекта (реализация IDisposable)</summary>
        /// <param name="disposing">Флаг явного уничтожения</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Done before base disposal, and only on explicit disposal, so the helper is
                // released through LazyHelper while the base controller is still intact.
                LazyHelper.DisposeIfInited(ref _helper);
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Защищенные методы "FluentSecurity Configuration"

        /// <summary>Конфигурация прав доступа для всего FR-контроллера на уровне функциональных прав (FR)</summary>
        /// <param name="configurator">Выражение конфигурации</param>
        private void ConfigSecurityFR(ConfigurationExpression configurator)
        {
            // Each group of lambdas names controller actions by signature; the null and 0
            // arguments only select the overload and are never executed.
            Expression<Func<AccAuthLetterController<TGridModel, TFRContainer>, object>>[] expressions =
            {
                x => x.Create(),
                x => x.Create(null),
                x => x.SaveAndEdit(null)
            };
            foreach (var expression in expressions)
            {
                // Create actions require CreateRight of the container type; ConfigSecurity later
                // additionally denies them to every user.
                configurator.For(GetType(), expression).RequireFunctionalRight<TFRContainer>(typeof(CreateRight));
            }

            expressions = new Expression<Func<AccAuthLetterController<TGridModel, TFRContainer>, object>>[]
            {
                x => x.Edit(0),
                x => x.Edit(0, null),
                x => x.ChangeByBatch(null)
            };
            foreach (var expression in expressions)
            {
                // Both Edit overloads and batch change require UpdateRight.
                configurator.For(GetType(), expression).RequireFunctionalRight<TFRContainer>(typeof(UpdateRight));
            }

            expressions = new Expression<Func<AccAuthLetterController<TGridModel, TFRContainer>, object>>[]
            {
                x => x.Delete(null),
                x => x.DeleteSingle(0),
                x => x.DeleteAll(null, null, null, null)
            };
            foreach (var expression in expressions)
            {
                // Single, list and all-rows deletion all require DeleteRight.
                configurator.For(GetType(), expression).RequireFunctionalRight<TFRContainer>(typeof(DeleteRight));
            }
        }
        #endregion
        #region Защищенные методы "Взаимодействия с базовым контроллером"

        /// <summary>
        /// Создание нового экземпляра сущности
        /// </summary>
        public override ActionResult Create()
        {
            // Letters cannot be created from this controller; the GET form always fails with HTTP
            // 405.
            throw new HttpException((int)HttpStatusCode.MethodNotAllowed, SR.MethodNotAllowed);
        }

        /// <summary>
        /// Создание нового экземпляра сущности
        /// </summary>
        [HttpPost]
        public override ActionResult Create(EntityWithExtenders<AccAuthLetterVM, long> entity)
        {
            // The POST form is blocked the same way, so only existing letters reach Edit.
            throw new HttpException((int)HttpStatusCode.MethodNotAllowed, SR.MethodNotAllowed);
        }
        #endregion
        #region Методы "Помощники"
        private object GetEntity(long id)
        {
            // Wraps the stored entity into the letter view template; GetEntityForEdit and
            // therefore GetEntityForDetails both go through here.
            return Helper.GetLetterViewTemplate(GetEntityById(id));
        }
        #endregion
        #region Защищенные методы "Формирование интерфейса"

        /// <summary>Инициализация представления для Details</summary>
        protected override void InitializeDetails()
        {
            base.InitializeDetails();
            ViewData["Title"] = SR.LetterDetails;
        }

        /// <summary>Инициализация представления для Edit</summary>
        protected override void InitializeEdit()
        {
            base.InitializeEdit();
            ViewData["Title"] = SR.EditLetter;
        }

        /// <summary>
        /// Вызов метода Details для создания необходимых Popen-ов (карточка сущности)
        /// </summary>
        /// <param name="id">Идентификатор карточки сущности</param>
        /// <returns>Объект детализированного представления для модели</returns>
        protected override object GetEntityForDetails(long id)
        {
            // Details reuse the edit preparation, so the read-only card gets the same template and
            // attachment data as the edit card.
            return GetEntityForEdit(id);
        }

        /// <summary>
        /// Вызов метода Edit для создания необходимых Popen-ов (карточка сущности)
        /// </summary>
        /// <param name="id">Идентификатор карточки сущности</param>
        /// <returns>Возвращает объект представления для модели</returns>
        protected override object GetEntityForEdit(long id)
        {
            var entity = GetEntity(id);
            // Attachment data is attached to the same object that becomes the view model, so the
            // card shows the letter's files.
            SetAttachmentData(entity);
            return entity;
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Вывод обновленного электронного письма при ошибке на сервере
        /// </summary>
        /// <param name="id">Идентификатор электронного письма, у которого произошла ошибка при сохранении</param>
        /// <param name="entityWithExtenders">Электронное письмо с ошибками</param>
        /// <returns>Обновленное электронное письмо требующее корректного заполнения</returns>
        [HttpPost]
        public override ActionResult Edit(long id, EntityWithExtenders<AccAuthLetterVM, long> entityWithExtenders)
        {
            // Проверяем валидность
            if (ModelState.IsValid)
            {
                // A valid post is saved by the base Edit; only invalid input falls through to the
                // rebuild below.
                return base.Edit(id, entityWithExtenders);
            }
            // The redirect URL is preserved so the redisplayed form can still return the user
            // where they came from.
            ViewData["RedirectUrl"] = GetRedirect();
            // The template is rebuilt from the posted data, not reloaded from storage, so the
            // user's unsaved input and the model errors stay visible.
            var entity = Helper.GetLetterViewTemplate(entityWithExtenders);
            return GetValidatedView(entity);
        }

        /// <summary>Вывод логотипа компании документа</summary>
        public ActionResult CompanyLogo(long id)
        {
            // The id is an attachment file id, not a letter id.
            var currentFile = WithAttachmentControllerHelper.GetFileBy(id);
            var buffer = currentFile?.GetContentPrepared();
            if (buffer == null)
            {
                // A missing file or missing content yields a null result, so no image body is
                // sent.
                return null;
            }
            // The MIME subtype comes from the text after the last dot: a file named logo.png gives
            // image/png; a name without a dot gives the whole name as subtype.
            string[] formats = currentFile.Name.Split('.');
            return File(buffer, "image/" + formats.Last());          
        }

        /// <summary>
        /// Отобразить ЭП для МП
        /// </summary>       
        [GridAction]
        [DisplayEntityName("ShowLetterCr", typeof(SR))]
        public ActionResult ShowLetterCr(List<long> ids, string templateName)
        {
            // Only the first selected letter is used; an empty list gives id 0.
            var id = ids.FirstOrDefault();
            var authorisations = GetEntityById(id).Entity.Authorisations;
            // The letter's authorisations feed a report helper with the chosen template, and the
            // report is produced in PDF form under the BYACCOUNT key.
            var report = new LetterToBankModelHelper(authorisations.AsReadOnlyCollection(), templateName)
                .GetReportStream("BYACCOUNT", OutputFormat.Pdf);            
            return File(report, "application/pdf");
        }

        /// <summary>
        /// Отобразить шаблон документа
        /// </summary>
        [GridAction]
        public ActionResult ShowLetter(List<long> ids, string templateName, bool addAttachments, bool useRuleTemplate)
        {
            // Only the first id is shown; the full list is accepted because grid actions pass
            // selections as lists.
            var id = ids.FirstOrDefault();
            var redirectUrl = GetRedirect();
            var entity = Helper.GetLetterEntity(id);
            // The current method is passed to TryDoAction and to the denial handler so
            // availability checks and messages refer to this action.
            var currentMethod = MethodBase.GetCurrentMethod();
            // TryDoAction gets the letter entity and the call arguments; the first lambda builds
            // the result when the action may proceed, the second turns a denied availability value
            // into the error result, and whichever ran is returned through actionResult.
            TryDoAction(currentMethod, entity, new object[] { id, templateName, addAttachments, useRuleTemplate }, x =>
            {
                try
                {
                    // The designer view receives the rendered HTML, the attachment flag and the
                    // letter id as an anonymous model, so the page can later post back to
                    // PdfGeneration.
                    return View("ShowLetterInDesigner", new { HtmlLetter = Helper.GetLetterTemplate(id, templateName, useRuleTemplate), SaveToAttachment = addAttachments, IdLetter = id });
                }
                catch (FunctionalHoleException e)
                {
                    // A FunctionalHoleException while rendering becomes a card error for this
                    // letter instead of the designer view.
                    return ProcessCardError(id, e.Message, false);
                }
            },
            denyedAvailability => OnExceptionAction(id, currentMethod, denyedAvailability, redirectUrl),
            out var actionResult);

            return actionResult;
        }

        /// <summary>
        /// Печать по правилу
        /// </summary>       
        [GridAction]
        public ActionResult TemplateFromRuleToPdf(List<long> ids, bool addAttachments)
        {
            // Rule-based printing is ordinary PDF printing with an empty template name and
            // useRuleTemplate set, so the template comes from the letter's rule.
            return TemplateToPdf(ids, string.Empty, addAttachments, true);
        }

        /// <summary>
        /// Печать документа
        /// </summary> 
        [GridAction]
        public ActionResult TemplateToPdf(List<long> ids, string templateName, bool addAttachments, bool useRuleTemplate)
        {
            // One combined document collects every letter; each per-letter document is also kept
            // in a list so all can be closed afterwards.
            Document document = new EvoPdf.Document();
            // The license key is applied before any content is added to the combined document.
            EvoPfdExtentions.SetLicenseKey(document);

            List<EvoPdf.Document> doc = new List<EvoPdf.Document>();
            string htmlFile;
            try
            {
                // A null id list skips rendering and returns the empty combined document as a PDF.
                if (ids != null)
                {
                    foreach (var item in ids)
                    {
                        try
                        {
                            htmlFile = Helper.GetLetterTemplate(item, templateName, useRuleTemplate);
                        }
                        catch (FunctionalHoleException e)
                        {
                            // Any letter whose template fails to render stops the whole batch and
                            // returns an error card for that letter; the finally block still
                            // closes everything built so far.
                            return ProcessCardError(item, e.Message, false);
                        }
                        

                        // Relative URLs in the HTML are resolved against the internal application
                        // URL, and attachment ids are resolved to files through the attachment
                        // helper, so images and attached files can be embedded.
                        Document resultHtmlDocument =
                            Helper.PdfFileGeneration(htmlFile, item, addAttachments,
                                url => new Uri(new Uri(RequestHelper.GetSXAInternalUrl()), url),
                                i => WithAttachmentControllerHelper.GetFileBy(i));

                        // Recorded before appending so the document is closed in finally even if
                        // appending fails.
                        doc.Add(resultHtmlDocument);
                        // Letters are appended in the order of the ids list, giving one PDF with
                        // one section per letter.
                        document.AppendDocument(resultHtmlDocument);
                    }
                }

                // Saved to a byte buffer before the finally block closes the documents.
                var resultDocBuffer = document.Save();

                return File(resultDocBuffer, "application/pdf");
            }
            finally
            {
                foreach (var pdfDoc in doc)
                {
                    // Per-letter documents are closed first, then the combined one that references
                    // their content.
                    pdfDoc.Close();
                }

                document.Close();
            }
        }

        /// <summary>Выбор типа печати</summary>
        [GridAction]
        [DisplayEntityName("ShowLetter", typeof(SR))]
        public ActionResult ShowTemplateTypes(long id)
        {
            // A single-letter dialog whose choices lead to the ShowLetter preview; compared with
            // the PDF dialog it passes false and an empty string instead of true and the rule
            // action name.
            var model = Helper.GetLetterTemplatesModel(new List<long> {id}, "ShowLetter", false, "");
            return PartialDialogView("ShowTemplateTypes", model);
        }

        /// <summary>
        /// Выбор типа печати
        /// </summary>       
        [GridAction]
        [DisplayEntityName("ConvertLetterToPDF", typeof(SR))]
        public ActionResult ShowTemplateToPdfSingle(long id)
        {
            // Wraps one id in a list so single and multiple selection share the same PDF dialog.
            return ShowTemplateToPdf(new List<long> { id });
        }

        /// <summary>
        /// Выбор типа печати
        /// </summary>       
        [GridAction]
        [DisplayEntityName("ConvertLetterToPDF", typeof(SR))]
        public ActionResult ShowTemplateToPdf(List<long> ids)
        {
            // Choices lead to TemplateToPdf, with TemplateFromRuleToPdf given as the rule-based
            // alternative.
            var model = Helper.GetLetterTemplatesModel(ids, "TemplateToPdf", true, "TemplateFromRuleToPdf");
            return PartialDialogView("ShowTemplateTypes", model);
        }

        /// <summary>
        /// Отобразить диалог по выбору шаблона для ЭП по БО
        /// </summary>       
        [GridAction]
        [DisplayEntityName("ShowLetterCr", typeof(SR))]
        public ActionResult ShowTemplateCr(List<long> ids)
        {
            // Unlike the other template dialogs this one is returned as a plain partial view
            // rather than a dialog view.
            var model = Helper.GetLetterTemplatesModelCr(ids);         
            return PartialView("ShowTemplateTypes", model);
        }


        #endregion
        #region Protected methods

        /// <summary>Заполнение списка доступных действий</summary>
        /// <param name="model">Модель списка действий</param>
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
            {
                // A null model is rejected before any actions are added.
                throw new ArgumentNullException(nameof(model));
            }

            // Configuration actions are added first and extension actions last, around the
            // letter-specific toolbar entries.
            FillConfigurationActions(model);

            // Details and Edit act on a single selected row and are grouped under Manage.
            model.AddToolBarAction(() => Details(0), ActionSelectionType.Single).SetSubGroupName(() => MiroLin.Web.SR.Manage);
            model.AddToolBarAction(() => Edit(0), ActionSelectionType.Single).SetSubGroupName(() => MiroLin.Web.SR.Manage);
            // Template selection opens a dialog for one row, while the PDF dialog below accepts
            // several rows; both are grouped under Letters.
            model.AddToolBarAction(() => ShowTemplateTypes(0), ActionSelectionType.Single, true).SetDialogTitle(() => SR.SelectLetterTemplate).SetSubGroupName(() => MiroLin.Web.SR.Letters);
            model.AddToolBarAction(() => ShowTemplateToPdf(new List<long> { 0 }), ActionSelectionType.Multiple, true).SetDialogTitle(() => SR.SelectLetterTemplate).SetSubGroupName(() => MiroLin.Web.SR.Letters);

            FillExtensionActions(model);
        }

        /// <summary>Возвращает доступность действий в гриде и карточке</summary>
        /// <param name="entity">Проверяемый экземпляр сущности</param>
        /// <param name="defaultAvailability">Доступность по умолчанию (если возможно, то всегда по умолчанию)</param>
        /// <param name="actionName">Имя действия</param>
        protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
        {
            // Reason flags are ORed onto the default value, with null treated as 0.
            var availablility = defaultAvailability ?? 0;
            var modelLetter = entity as EntityWithExtenders<AccAuthLetterVM, long>;
            var entityExtern = entity as EntityWithExtenders<AccAuthLetter, long>;

            // The letter may arrive wrapped as a view model, wrapped as an entity, or bare; the
            // first non-null form is used.
            var letter =
                modelLetter?.Entity ?? entityExtern?.Entity ?? entity as AccAuthLetter;

            if (letter == null)
            {
                // An unrecognised object gets the same flag as a draft letter.
                return availablility | (int)NotAllowedActionReasonOption.EntityEditAvailable;
            }

            // Archived wins over every other state, regardless of the Sent and Inconsistent flags.
            if (letter.Archived)
            {
                return availablility | (int)NotAllowedActionReasonOption.ContractInNonActualStatus;
            }

            var sent = letter.Sent;

            // Four outcomes from two flags: inconsistent and sent gives EntityCanNotBeSent,
            // inconsistent only gives EntityHasErrorsAndWarnings, sent only gives
            // EntityAvailableOnlyIfEntityIsDraft, neither gives EntityEditAvailable. With a null
            // default and a consistent sent letter the result is just the
            // EntityAvailableOnlyIfEntityIsDraft value.
            return letter.Inconsistent
                ? sent ? availablility | (int)NotAllowedActionReasonOption.EntityCanNotBeSent : availablility | (int)NotAllowedActionReasonOption.EntityHasErrorsAndWarnings
                : sent ? availablility | (int)NotAllowedActionReasonOption.EntityAvailableOnlyIfEntityIsDraft : availablility | (int)NotAllowedActionReasonOption.EntityEditAvailable;
        }

        /// <summary>
        /// Печать.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult PdfGeneration(string htmlContent, long letterId,
            bool? addAttachments)
        {
            // The posted HTML arrives encoded and is decoded before conversion;
            // ValidateInput(false) lets markup through request validation, and a null attachment
            // flag counts as false.
            Document document = Helper.PdfFileGeneration(System.Web.HttpUtility.HtmlDecode(htmlContent), letterId, addAttachments == true,
                url => new Uri(new Uri(RequestHelper.GetSXAInternalUrl()), url),
                id => WithAttachmentControllerHelper.GetFileBy(id));

            // Saved to bytes before closing, since the closed document can no longer be written.
            var resultDocBuffer = document.Save();
            document.Close();

            return File(resultDocBuffer, "application/pdf");
        }

        /// <summary>
        /// Изменение дополнительных полей письма
        /// </summary>
        /// <param name="modFlds">Дополнительные поля письма</param>
        /// <param name="ids">Идентификатор письма</param>
        /// <param name="currentMethod">текущий метод</param>
        /// <param name="requiredRights">Список необходимых прав</param>
        protected ActionResult ModifyLetter(MethodBase currentMethod, Action<AccAuthLetter> modFlds, IEnumerable<long> ids, params ISimpleRight[] requiredRights)
        {
            if (currentMethod == null)
            {
                // Both the method and the rights array are mandatory; an empty rights array skips
                // the rights check.
                throw new ArgumentNullException(nameof(currentMethod));
            }

            if (requiredRights == null)
            {
                throw new ArgumentNullException(nameof(requiredRights));
            }

            var functionalRightProcessor = IocContainer.Get<IFunctionalRightProcessor>();

            // Every listed right must be granted on the container; the first missing one aborts
            // the whole change with NoFunctionalRightException before any letter is loaded.
            foreach (ISimpleRight right in requiredRights)
            {
                if (!functionalRightProcessor.IsRightGranted<TFRContainer>(right.GetType()).Granted)
                {
                    throw new NoFunctionalRightException(MiroLin.Tech.BL.SR.FR_FailedMessage);
                }
            }
            // Letters are selected by id membership; ids without a matching letter are simply not
            // returned.
            var lettesList = Helper.GetLettersBy(x => ids.Contains(x.Id));
            // Keyed by letter id; collects both lock refusals and availability refusals for the
            // final warning list.
            var deniedEntities = new Dictionary<long, string>();
            TryDoAction(currentMethod.Name, lettesList, (letters) =>
            {
                List<AccAuthLetter> list = letters.ToList();
                foreach (var item in list)
                {
                    // Letters locked through XEyeState are not modified and are recorded with the
                    // locked message; all others get the caller's field changes.
                    if (!item.XEyeState.IsUseLocked())
                    {
                        modFlds(item);
                        continue;
                    }

                    deniedEntities.Add(item.Id, MiroLin.BL.SR.XEye_LockedByXE);
                }

                // Update rights for the entity type are switched on only inside this using block,
                // so the save succeeds even though the caller's own rights were checked separately
                // above.
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryEnableRightsFor(EntityType, SimpleRight<UpdateRight>.Inst))
                {
                    // Only letters not recorded as denied are saved.
                    Helper.UpdateLetters(list.Where(x => !deniedEntities.Keys.Contains(x.Id)).ToList());
                }
            },
            (denied) =>
            {
                // Letters TryDoAction refuses are recorded with the reason text built from their
                // availability value.
                denied.ToList().ForEach(pair => deniedEntities.Add(pair.Key.Id, GetNotAllowedActionMessage(currentMethod, pair.Value)));
            });

            // The result lists every refused letter with its reason and keeps the redirect target.
            return GetWarningsForLedger(deniedEntities, GetRedirect(), "");
        }

        /// <summary>
        /// Возвращает текст сообщения о причине недоступности выполнения действия над письмом
        /// </summary>
        /// <param name="currentMethod">Метод функции, которая должна быть выполнена</param>
        /// <param name="denyedAvailability">Флаг об отказе в выполнении действия</param>
        protected override string GetDenyReasonMessage(MethodBase currentMethod, int? denyedAvailability)
        {
            // заархивирован
            if ((denyedAvailability & (int)NotAllowedActionReasonOption.ContractInNonActualStatus) == (int)NotAllowedActionReasonOption.ContractInNonActualStatus)
            {
                // Reasons are tested in a fixed order and the first set flag decides the text:
                // archived, inconsistent, inconsistent and sent, sent, draft. A null value makes
                // every comparison false, so the method returns null.
                return ALRIMEX.Web.Main.SR.ArchivedLetters;
            }

            // обычный недоступен
            if ((denyedAvailability & (int)NotAllowedActionReasonOption.EntityHasErrorsAndWarnings) == (int)NotAllowedActionReasonOption.EntityHasErrorsAndWarnings)
            {
                return ALRIMEX.Web.Main.SR.LapsedLetters;
            }

            // отправленный недоступен
            if ((denyedAvailability & (int)NotAllowedActionReasonOption.EntityCanNotBeSent) == (int)NotAllowedActionReasonOption.EntityCanNotBeSent)
            {
                return ALRIMEX.Web.Main.SR.LapsedSentLetters;
            }

            // отправлен
            if ((denyedAvailability & (int)NotAllowedActionReasonOption.EntityAvailableOnlyIfEntityIsDraft) == (int)NotAllowedActionReasonOption.EntityAvailableOnlyIfEntityIsDraft)
            {
                return ALRIMEX.Web.Main.SR.SentLetters;
            }

            // в черновом состоянии
            if ((denyedAvailability & (int)NotAllowedActionReasonOption.EntityEditAvailable) == (int)NotAllowedActionReasonOption.EntityEditAvailable)
            {
                return ALRIMEX.Web.Main.SR.DraftLetters;
            }

            // Reached when no known reason flag is set.
            return null;
        }

        /// <summary>
        /// Инициализация скриптов для работы гридов
        /// </summary>
        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            // Adds the letter grid script on top of the base grid scripts.
            JavascriptHelper.AddGridScript(ViewData, "accAuthLetter");
        }
        #endregion
        #region Methods "Конфигуратора Fluent Security"

        /// <summary>Конфигурация прав доступа для текущего контроллера</summary>
        /// <param name="configurator">The configurator.</param>
        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null)
            {
                // The configurator is required because all rules are registered on it.
                throw new ArgumentNullException(nameof(configurator));
            }

            base.ConfigSecurity(configurator);
            // Base rules go first, then the create, update and delete rules, then the read rules
            // below.
            ConfigSecurityFR(configurator);

            Expression<Func<AccAuthLetterController<TGridModel, TFRContainer>, object>>[] expressions =
            {
                x => x.ShowLetter(null, null, false, false),
                x => x.ShowTemplateTypes(0),
                x => x.ShowLetterCr(null, null),
                x => x.ShowTemplateCr(null),
                x => x.ShowTemplateToPdf(null)
            };
            foreach (var expression in expressions)
            {
                // Previews and template dialogs require only ReadRight.
                configurator.For(GetType(), expression).RequireFunctionalRight<TFRContainer>(typeof(ReadRight));
            }

            expressions = new Expression<Func<AccAuthLetterController<TGridModel, TFRContainer>, object>>[]
            {
                x => x.Create(),
                x => x.Create(null),
                x => x.SaveAndEdit(null)
            };
            foreach (var expression in expressions)
            {
                // Create actions are denied to anonymous and authenticated users alike, so no
                // request reaches them.
                configurator.For(GetType(), expression).DenyAnonymousAccess().DenyAuthenticatedAccess();
            }

            // Repeats the UpdateRight requirement for the posted Edit after all other rules are
            // registered.
            configurator.For(GetType(), (Expression<Func<AccAuthLetterController<TGridModel, TFRContainer>, object>>)(x => x.Edit(0, null))).RequireFunctionalRight<TFRContainer>(typeof(UpdateRight));
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Помощник контроллера
        /// </summary>
        private Lazy<IAccAuthLetterControllerHelper> _helper;

        /// <summary>
        /// Возвращает помощник контроллера
        /// </summary>
        protected IAccAuthLetterControllerHelper Helper => _helper.Value;
        #endregion
    }
}
