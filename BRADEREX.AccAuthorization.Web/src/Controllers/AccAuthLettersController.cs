/*
 * Handles the grid actions on authorization letters: sending, confirming, archiving, marking
 * lapsed and regenerating by rule, plus an e-signature flow that builds a PDF, sends it for
 * signing and checks its status. FillActions puts the toolbar buttons on the grid, and
 * ConfigSecurity ties each state-changing action to a right type from AccAuthLetterRights. Simple
 * flag changes go through ModifyLetter with a lambda that edits each letter. SendViaDS and
 * RegenerateByRule call TryDoAction instead, gather refusals per letter id and report them after a
 * redirect. The single-letter e-signature actions return JSON with a type of succeed, failed or
 * warning, and HandleDSApiRequest turns known errors into failed JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.Web.Models;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.ExportImport.PDF;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using Castle.Core.Internal;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using Quartz;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    using FluentSecurity;

    using Models;

    using MiroLin.Web.FunctionalRights;
    using MiroLin.Web.Modularity;
    using ALRIMEX.Web.Main.Controllers.EditController;
    using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
    using BRADEREX.AccAuthorization.Web.Models;
    using BRADEREX.AccAuthorization.Web.Models.ESign;
    using BRADEREX.AccAuthorization.Web.Models.Letters;

    using MiroLin.Tech.BL.ESignature.General;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.Controllers;

    /// <summary>
    /// Binds the generic letter controller to the letters index model and the AccAuthLetterRights
    /// right set; its grid actions receive the ids of the selected rows.
    /// </summary>
    public class AccAuthLettersController : AccAuthLetterController<AccAuthLettersIndexModel, AccAuthLetterRights>
    {
        /// <summary>
        /// Both dependencies are Lazy and passed unchanged to the base, so they are resolved only
        /// when first used.
        /// </summary>
        public AccAuthLettersController(Lazy<IEntityWithAttachmentsControllerHelper<AccAuthLetter, AccAuthLetterVM, long, AccAuthLetterFileStore>> controllerHelper, Lazy<IAccAuthLetterControllerHelper> helper)
            : base(controllerHelper, helper)
        {
        }

        /// <summary>
        /// Builds the toolbar after the base actions. The arguments in the action expressions, such
        /// as null or 0, only pick out the action method. Buttons for e-signature actions are added
        /// only when the tenant configuration enables it, so other tenants never see them.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));

            base.FillActions(model);

            // Delete works on a multi-row selection, sits in the Manage group and is sent by POST.
            model.AddToolBarAction(() => Delete(null), ActionSelectionType.Multiple, false, null, null, default(ButtonType), null, false, true, int.MinValue + 1, int.MinValue)
                .SetSubGroupName(() => MiroLin.Web.SR.Manage)
                .SetUsePostMethod(true, false, null);

            model.AddToolBarAction(() => Send(null))
                .SetSubGroupName(() => MiroLin.Web.SR.Letters);

            // Check that DocuSign is enabled
            if (ConfigProvider.TenantsConfig.DocuSign.IsEnabled)
            {
                // SendViaDS needs a template and page settings, so the button calls a client
                // function under the SelectLetterOptions dialog title instead of posting the
                // selection directly.
                model.AddToolBarAction(() => SendViaDS(null, null, null, null, null))
                    .SetUsePostMethod(true, true, null)
                    .SetDisplayText(() => SR.SendViaDS)
                    .SetDialogTitle(() => SR.SelectLetterOptions)
                    .SetClientFunction("braderex.moduleData[\"braderex.actions\"].generatePDFWithTemplateForSelected")
                    .SetSubGroupName(() => MiroLin.Web.SR.Letters);
            }

            model.AddToolBarAction(() => Confirm(null))
                .SetSubGroupName(() => MiroLin.Web.SR.Letters);
            model.AddToolBarAction(() => Archive(null))
                .SetSubGroupName(() => MiroLin.Web.SR.Letters);
            model.AddToolBarAction(() => MoveToLapsed(null))
                .SetSubGroupName(() => MiroLin.Web.SR.Letters);

            // Check that DocuSign is enabled
            if (ConfigProvider.TenantsConfig.DocuSign.IsEnabled)
            {
                // These three work on one selected row and are routed through client functions on
                // the letter module instance, which call the action with that row's id.
                model
                    .AddToolBarAction(() => ShowDSDocument(0), ActionSelectionType.Single)
                    .SetSubGroupName(() => MiroLin.Web.SR.Letters)
                    .SetClientFunction("braderex.moduleData['braderex.accAuthLetter'].instance.onShowDSDocument");
                model
                    .AddToolBarAction(() => SendDSDocForSign(0, null), ActionSelectionType.Single)
                    .SetSubGroupName(() => MiroLin.Web.SR.Letters)
                    .SetClientFunction("braderex.moduleData['braderex.accAuthLetter'].instance.onSendDSDocForSign");
                model
                    .AddToolBarAction(() => CheckUpdateDSDocStatus(0), ActionSelectionType.Single)
                    .SetSubGroupName(() => MiroLin.Web.SR.Letters)
                    .SetClientFunction("braderex.moduleData['braderex.accAuthLetter'].instance.onCheckUpdateDSDocStatus");
            }
            
            model.AddToolBarAction(() => Delete(null), ActionSelectionType.Multiple, false, null, null, default(ButtonType), null, false, true, int.MinValue + 1, int.MinValue)
                .SetSubGroupName(() => MiroLin.Web.SR.Manage)
                .SetUsePostMethod(true, false, null);

            model.AddToolBarAction(() => RegenerateByRule(null, null))
                .SetSubGroupName(() => MiroLin.Web.SR.Letters);

            model.AddToolBarAction(() => Archive(null))
                .SetSubGroupName(() => MiroLin.Web.SR.Letters);
        }

        /// <summary>
        /// A null configurator throws before the base rules are applied. Each rule here names an
        /// action and the right type it requires.
        /// </summary>
        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null) throw new ArgumentNullException(nameof(configurator));

            base.ConfigSecurity(configurator);

            // SendViaDS and the three single-letter e-signature actions have no rule in this
            // method; the last two raise UpdateRight only for the duration of their helper call.
            configurator.For<AccAuthLettersController>(x => x.Send(null))
                .RequireFunctionalRight<AccAuthLetterRights>(typeof(SendRight));

            configurator.For<AccAuthLettersController>(x => x.Confirm(null))
                .RequireFunctionalRight<AccAuthLetterRights>(typeof(ConfirmRight));
            configurator.For<AccAuthLettersController>(x => x.Archive(null))
                .RequireFunctionalRight<AccAuthLetterRights>(typeof(ArchiveRight));
            configurator.For<AccAuthLettersController>(x => x.MoveToLapsed(null))
                .RequireFunctionalRight<AccAuthLetterRights>(typeof(MakeLapsedRight));

            configurator.For<AccAuthLettersController>(x => x.RegenerateByRule(null, null))
                .RequireFunctionalRight<AccAuthLetterRights>(typeof(RegenerateByRuleRight));

            configurator.For<AccAuthLettersController>(x => x.Archive(null))
                .RequireFunctionalRight<AccAuthLetterRights>(typeof(ArchiveRight));
        }

        [GridAction]
        [DisplayEntityName("SendLetter", typeof(SR))]
        public virtual ActionResult Send(long[] ids)
		{
            // ModifyLetter receives the current method, the change to apply to each letter, the
            // ids and the right to check. The sent date is taken in UTC.
            return this.ModifyLetter(MethodBase.GetCurrentMethod(), x =>
            {
                x.Sent = true; 
                x.SentDate = DateTimeHelper.UtcNow;
            }, ids, SimpleRight<SendRight>.Inst);
        }

        [GridAction]
        public ActionResult SendViaDS(IEnumerable<long> ids, string filterId, string viewId, long? templateId = null, PdfPageSettings pageSettings = null)
        {
            // The method info supplies the action name for TryDoAction and the text of not-allowed
            // messages.
            var currentMethod = MethodBase.GetCurrentMethod();
            // ids must not be null, because the predicate calls Contains on it.
            var entities = this.Helper.GetLettersBy(x => ids.Contains(x.Id));
            // Collects refusals as letter id to message; the result lists them as warnings.
            var deniedEntities = new Dictionary<long, string>();

            // TryDoAction runs the first lambda on the letters that pass the check and hands the
            // refused ones, each with its reason, to the second lambda.
            TryDoAction(currentMethod.Name, (IEnumerable<AccAuthLetter>)entities, lettersList =>
            {
                var sessionHelper = IocContainer.Get<ISessionHelper>();
                var lettersRepo = IocContainer.Get<IRepository<AccAuthLetter, long>>();
                foreach (AccAuthLetter letter in lettersList)
                {
                    try
                    {
                        // Each letter is saved in its own transaction, so a failure on one letter
                        // does not undo letters already saved.
                        sessionHelper.DoInTransaction(() =>
                        {
                            // templateId is required here: reading Value throws when the dialog
                            // sent no template.
                            var ticketGenerator = new TicketGenerator(templateId.Value);
                            // Stores the grid filter description, built from the filter and view
                            // ids, for the current request before the PDF is generated.
                            TicketGenerator.SaveFilterDescriptionPerRequest(FilterExpressionString(filterId, viewId));
                            var description = LocalizationHelper.GetEntityCaption(EntityType);

                            // The PDF covers only this letter, passed as its id in invariant form;
                            // the extra out value is discarded.
                            var byteRes = ticketGenerator.GeneratePdfForEntities(new[] { letter.Id }.Select(x => x.ToStringInvariant()),
                                description, pageSettings, out _);

                            // Uses the attachment type named "PDF"; FirstOrDefault yields null
                            // when there is no such type.
                            var documentType = IocContainer.Get<IRepository<AttachmentType, short>>().Queryable
                                .FirstOrDefault(at => at.Name == "PDF");
                            // The file name joins description and number, so a letter "Credit"
                            // numbered 42 becomes "Credit_42". FileSize is the byte length of the
                            // generated PDF.
                            var asf = new AttachedFileStore
                            {
                                IsDraft        = false,
                                Type           = documentType,
                                Role           = null,
                                Name           = $"{letter.Description}_{letter.Number}",
                                FileSize       = byteRes.Length,
                                IsEncrypted    = true,
                                AttacheDateTime = DateTimeHelper.UtcNow
                            };

                            asf.SetContent(byteRes);
                            letter.Sent = true;
                            letter.SentDate = DateTimeHelper.UtcNow;
                            letter.SentViaDS = true;
                            // Each send creates a new signing document that holds the file store,
                            // replacing any earlier one on the letter.
                            letter.DSignDocument = new AccAuthLetterESignDocument
                            {
                                FileStore = asf
                            };

                            lettersRepo.Update(letter);
                        });
                    }
                    catch (FunctionalHoleException holeException)
                    {
                        deniedEntities.Add(letter.Id, holeException.Message);
                    }
                    catch (EntityNotFoundException enfe)
                    {
                        deniedEntities.Add(letter.Id, enfe.Message);
                    }
                    catch (FileContentEncryptionException fcee)
                    {
                        deniedEntities.Add(letter.Id, fcee.Message);
                    }
                    catch (Exception)
                    {
                        // Any other exception clears the session and is rethrown, which stops the
                        // remaining letters.
                        sessionHelper.Clear();
                        throw;
                    }
                }
            },
                denied => denied.ToList().ForEach(pair => deniedEntities.Add(pair.Key.Id, GetNotAllowedActionMessage(currentMethod, pair.Value))));

            // Returns the collected refusals as warnings together with the redirect target.
            return GetWarningsForLedger(deniedEntities, GetRedirect());
        }

        [GridAction]
        [DisplayEntityName("ConfirmLetter", typeof(SR))]
        public virtual ActionResult Confirm(long[] ids)
        {
            // Confirming only sets the bank-confirmation flag; it does not change the Sent fields.
            return this.ModifyLetter(MethodBase.GetCurrentMethod(), x =>
            {
                x.ConfirmedByBank = true;
            }, ids, SimpleRight<ConfirmRight>.Inst);
        }

        [GridAction]
        [DisplayEntityName("ArchiveLetter", typeof(SR))]
        public virtual ActionResult Archive(long[] ids)
        {
            // Archiving sets the Archived flag on each permitted letter.
            return this.ModifyLetter(MethodBase.GetCurrentMethod(), x => x.Archived = true, ids, SimpleRight<ArchiveRight>.Inst);
        }

        [GridAction]
        [DisplayEntityName("MoveToLapsed", typeof(SR))]
        public virtual ActionResult MoveToLapsed(long[] ids)
        {
            // Lapsed letters are recorded through the Inconsistent flag; RegenerateByRule later
            // clears it.
            return this.ModifyLetter(MethodBase.GetCurrentMethod(), x => x.Inconsistent = true, ids, SimpleRight<MakeLapsedRight>.Inst);
        }

        [GridAction]
        [DisplayEntityName("ShowDSDoc", typeof(SR))]
        public virtual ActionResult ShowDSDocument(long id)
        {
            // Not wrapped in HandleDSApiRequest: only missing-entity and encryption errors become
            // failed JSON, and other exceptions propagate.
            try
            {
                var answer = Helper.GetDocumentFromLetter(id);

                // The content is the prepared document text from the helper, for the client to
                // display.
                return Json(new {type = "succeed", title = SR.ShowDSDocRes, content = answer.GetContentPrepared()});
            }
            catch (EntityNotFoundException enfe)
            {
                return Json(new {type = "failed", title = SR.ShowDSDocRes, content = enfe.Message});
            }
            catch (FileContentEncryptionException fcee)
            {
                return Json(new {type = "failed", title = SR.ShowDSDocRes, content = fcee.Message});
            }
        }

        [GridAction]
        [DisplayEntityName("SendDSDocForSign", typeof(SR))]
        public virtual ActionResult SendDSDocForSign(long id, ESignSendToDSSettingsModal settingsModal)
        {
            return HandleDSApiRequest(() =>
            {
                try
                {
                    // UpdateRight is granted for this entity type only inside the using block;
                    // disposing the returned object ends the grant, even when the helper throws.
                    using (IocContainer.Get<IFunctionalRightProcessor>()
                        .TemporaryEnableRightsFor(EntityType,
                            SimpleRight<UpdateRight>.Inst))
                    {
                        this.Helper.SendDSDocForSign(id, settingsModal);
                    }

                    return Json(new {
                        type = "succeed",
                        title = SR.SendDSDocForSignRes,
                        content = SR.SendDSDocForSignSuccess
                    });
                }
                catch (SchedulerException se)
                {
                    return Json(new {type = "warning", title = SR.SendDSDocForSignRes, content = se.Message});
                }
            }, SR.SendDSDocForSignRes);
        }

        [GridAction]
        [DisplayEntityName("CheckUpdateDSDocStatus", typeof(SR))]
        public virtual ActionResult CheckUpdateDSDocStatus(long id)
        {
            return HandleDSApiRequest(() =>
            {
                // Both values are set by the helper call through its out parameters.
                bool documentStatusWasUpdated;
                string updatedStatus;
                using (IocContainer.Get<IFunctionalRightProcessor>()
                    .TemporaryEnableRightsFor(EntityType,
                        SimpleRight<UpdateRight>.Inst))
                {
                    // UpdateRight is raised in the same way as for sending, because the check may
                    // write a new status.
                    this.Helper.CheckUpdateDSDocStatus(id, out documentStatusWasUpdated, out updatedStatus);
                }

                // The success title is CheckUpdateDSDocStatus, while failures use
                // CheckUpdateDSDocStatusRes.
                return Json(new
                {
                    type    = "succeed",
                    title   = SR.CheckUpdateDSDocStatus,
                    content = (documentStatusWasUpdated ? SR.DocStatusUpdated(updatedStatus) : SR.DocStatusNotUpdated)
                });
            }, SR.CheckUpdateDSDocStatusRes);
        }

        /// <summary>
        /// Runs the action logic and turns seven known exception types into failed JSON that
        /// carries the exception message and the given title. Any other exception propagates. Both
        /// arguments are checked for null before anything runs.
        /// </summary>
        protected static ActionResult HandleDSApiRequest(Func<ActionResult> apiCallLogic,
            string dialogTitleOnFail)
        {
            if (apiCallLogic == null)
                throw new ArgumentNullException(nameof(apiCallLogic));
            if (dialogTitleOnFail == null)
                throw new ArgumentNullException(nameof(dialogTitleOnFail));

            try
            {
                return apiCallLogic();
            }
            catch (ESignApiException ese)
            {
                return Json(new {type = "failed", title = dialogTitleOnFail, content = ese.Message});
            }
            catch (ConsentRequiredException cre)
            {
                return Json(new {type = "failed", title = dialogTitleOnFail, content = cre.Message});
            }
            catch (InvalidAccessTokenException iate)
            {
                return Json(new {type = "failed", title = dialogTitleOnFail, content = iate.Message});
            }
            catch (ValidationException ve)
            {
                return Json(new { type = "failed", title = dialogTitleOnFail, content = ve.Message });
            }
            catch (EntityNotFoundException enfe)
            {
                return Json(new {type = "failed", title = dialogTitleOnFail, content = enfe.Message});
            }
            catch (FileContentEncryptionException fcee)
            {
                return Json(new {type = "failed", title = dialogTitleOnFail, content = fcee.Message});
            }
            catch (NoFunctionalRightException nfre)
            {
                return Json(new { type    = "failed",
                    title   = dialogTitleOnFail,
                    content = nfre.Message});
            }
        }

        [HttpGet]
        [DisplayEntityName("RegenerateByRule", typeof(SR))]
		public virtual ActionResult RegenerateByRule(long? filter, long[] ids)
        {
            // ids must not be null, because ToList is called on it.
            var idGuids = ids.ToList();
            // Letters without a ByRule rule are dropped here and produce no warning.
            var letters = Helper.GetLettersBy(x => idGuids.Contains(x.Id) && x.ByRule != null);
            var res = new List<long>();
            var deniedEntities = new Dictionary<long, string>();
            var currentMethod = MethodBase.GetCurrentMethod();
            // For each permitted letter the rule generates new letters, and the old letter is
            // archived with its Inconsistent flag cleared.
            TryDoAction(currentMethod.Name, letters, lettesList =>
                            {
                                var lettersToUpdate = lettesList.ToList();
                                lettersToUpdate.ForEach(x => 
                                {
                                    // The returned values are used later as LetterPackCode values
                                    // to filter the list.
                                    res.AddRange(LetterGenerator.RegenerateLettersByRule(x));
                                    x.Inconsistent = false;
                                    x.Archived = true;
                                });
                                // All changed letters are saved in one call after the loop.
                                Helper.UpdateLetters(lettersToUpdate);                             
                            },
                            denied => denied.ToList().ForEach(
                                pair => deniedEntities.Add(pair.Key.Id, GetNotAllowedActionMessage(currentMethod, pair.Value))));

            // When nothing was regenerated the method just redirects, and any refusals collected
            // are not shown.
            if (res.Count > 0)
            {
                var filterParam = new EntityFilterParameters();
                // Joins the codes with a trailing semicolon each, so codes 5 and 9 give "5;9;",
                // for an In filter on LetterPackCode.
                filterParam.AddFilter<AccAuthLetter, long>(acc => acc.LetterPackCode, FilterOperator.In, res.Aggregate(string.Empty, (current, letterPackId) => current + (letterPackId.ToStringInvariant() + ";")));

                // TempData carries the filter, the grouped warnings and the warning buttons to
                // LoadByFilter on the next request.
                TempData["filter"] = filterParam;
                TempData["warning"] = GetGroupedMessagesFrom(deniedEntities);
                TempData["warningUrl"] = GetWarningButtons(GetRedirect());
                return RedirectToAction("LoadByFilter", "AccAuthLetters");
            }

            return RedirectTo(GetRedirect());
        }
    }
}
