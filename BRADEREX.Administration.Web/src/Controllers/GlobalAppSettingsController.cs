/*
 * Shows and saves the application settings editor for the configuration area. The GET Index works
 * out which role profile to show and renders the SettingsEditor view. The POST Index runs in a
 * single transaction: it checks four URL settings, then creates, updates or deletes the stored
 * product logo, and then saves the settings. When that transaction throws a known error, the
 * message goes into the model state and the GET view is rendered again. The session helper is
 * lazy, so it is only resolved when a POST reaches the transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.ProductLogo;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using MiroLin.Web.Binders;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Localization;

namespace BRADEREX.Administration.Web.Controllers
{

    [DisplayResource(typeof(SR))]
    [DisplayEntityName("GlobalSettings", typeof(MiroLin.Tech.BL.SR))]
    [ControllerTaskCategory(typeof(ConfigurationCategory), MiroLin.BL.EntityUsage.EntityUsage.AllPossible, true, null, "*", (byte)11)]
    public class GlobalAppSettingsController
        : CustomTaskController
    {

        /// <summary>
        /// Holds the session helper. It is resolved on first use inside the POST action and cleared
        /// in Dispose.
        /// </summary>
        private Lazy<ISessionHelper> _sessionHelper;

        public GlobalAppSettingsController(Lazy<ISessionHelper> sessionHelper)
        {
            _sessionHelper = sessionHelper;
        }

        protected override void Dispose(bool disposing)
        {
            _sessionHelper = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the read right of AppSettingsRights to the security configuration for each selected
        /// action.
        /// </summary>
        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException("configurator");
            }
            // The literal 0 converts to long? but not to SettingWithFileModel, so this expression
            // selects the GET overload; its argument value plays no part.
            var pairs = new Expression<Func<GlobalAppSettingsController, object>>[]
            {
                p => p.Index(0),
            };
            foreach (var pair in pairs)
            {
                configurator.For(GetType(), pair).RequireFunctionalRight<AppSettingsRights>(typeof(ReadRight));
            }
        }

        [HttpGet]
        [MenuEntry]
        public ActionResult Index(long? profileId)
        {
            if (profileId == null)
            {
                // Falls back to the current user's group profile. If any link in the chain is
                // null, profileId stays null and the Role level below becomes 0.
                profileId = IocContainer.Get<IUserSession>().CurrentUser?.Entity?.GroupProfile?.Id;
            }
            WebLocalizationHelper.SetCustomControllerCaption(ALRIMEX.Web.Main.SR.Settings);
            // The POST action reads a RedirectUrl request parameter and uses it as the target
            // after a successful save.
            ViewData["RedirectUrl"] = GetRedirect();
            // Level ids for the model: Global and User always get 0, and Role gets the resolved
            // profile. For example, if there is no session user, the Role level is 0.
            return View("SettingsEditor", "_CardFormLayout", new SettingsModel(ControllerContext, false,
                new Dictionary<SettingDefLevel, long>
                {
                    { SettingDefLevel.Global, 0 },
                    { SettingDefLevel.Role, profileId.GetValueOrDefault() },
                    { SettingDefLevel.User, 0 }
                }));
        }

        [HttpPost]
        [ActionTypeActivityLog(ActionType.Save)]
        public virtual ActionResult Index(
            [ModelBinder(typeof(NestedDictionaryBinder))] SettingWithFileModel settings)
        {
            // Logs the save as a link built from the referring URL and the controller's localized
            // name.
            Logger.LogSaveMessage(ControllerTools.GetAHref(Request.UrlReferrer, this.GetControllerLocalizedName()));

            // If no RedirectUrl parameter was posted, falls back to the home index link with
            // module=administrationm.
            var redirect = Request.Params["RedirectUrl"] ?? ControllerTools.GetControllerActionLink<HomeController>(h => h.Index(null, null), new Dictionary<string, string>
            {
                { "module", "administrationm" }
            });
            var errorOccurred = false;

            try
            {
                // All URL checks run before any logo change or settings save. A failed check
                // throws out of the lambda, so nothing after it in the lambda runs.
                _sessionHelper.Value.DoInTransaction(() =>
                {
                    // check url settings
                    if (settings.Settings.TryGetValue(AppSettingConstant.ResetPasswordUrlSettingGUID, out var resetPasswordSettingDic))
                    {
                        // Only the value of the first entry for this setting is checked.
                        var url = resetPasswordSettingDic.FirstOrDefault().Value;
                        if (!string.IsNullOrEmpty(url) && (!Uri.TryCreate(url, UriKind.Absolute, out var resulturi)
                                                       || !resulturi.Scheme.StartsWith("http", StringComparison
                                                           .InvariantCulture)))
                        {
                            throw new ValidationException("Invalid Url");
                        }
                    }

                    // Same rule for the public SCS URL.
                    if (settings.Settings.TryGetValue(AppSettingConstant.PublicSCSUrlSettingGUID, out var publicSCSDic))
                    {
                        var url = publicSCSDic.FirstOrDefault().Value;
                        if (!string.IsNullOrEmpty(url) && (!Uri.TryCreate(url, UriKind.Absolute, out var resulturi)
                                                       || !resulturi.Scheme.StartsWith("http", StringComparison
                                                           .InvariantCulture)))
                        {
                            throw new ValidationException("Invalid Url");
                        }
                    }

                    // Same rule for the public SXA URL.
                    if (settings.Settings.TryGetValue(AppSettingConstant.PublicSXAUrlSettingGUID, out var publicSXADic))
                    {
                        var url = publicSXADic.FirstOrDefault().Value;
                        if (!string.IsNullOrEmpty(url) && (!Uri.TryCreate(url, UriKind.Absolute, out var resulturi)
                                                       || !resulturi.Scheme.StartsWith("http", StringComparison
                                                           .InvariantCulture)))
                        {
                            throw new ValidationException("Invalid Url");
                        }
                    }

                    // Same rule for the internal SXA URL.
                    if (settings.Settings.TryGetValue(AppSettingConstant.InternalSXAUrlSettingGUID, out var internalSXADic))
                    {
                        var url = internalSXADic.FirstOrDefault().Value;
                        if (!string.IsNullOrEmpty(url) && (!Uri.TryCreate(url, UriKind.Absolute, out var resulturi)
                                                       || !resulturi.Scheme.StartsWith("http", StringComparison
                                                           .InvariantCulture)))
                        {
                            throw new ValidationException("Invalid Url");
                        }
                    }

                    // get image from db
                    var productLogo = IocContainer.Get<IRepository<AttachedFileStore, long>>().Queryable
                                        .FirstOrDefault(a => a.Role != null && a.Role.Code == "PRODUCT_LOGO");

                    // get product logo url
                    var productLogoSettingUrl =
                        settings.Settings[AppSettingConstant.ProductLogoSettingGUID].FirstOrDefault()
                                .Value;


                    // There are three outcomes. If a logo URL is set and a file was uploaded, the
                    // stored logo is created or replaced. If the URL is blank and a stored logo
                    // exists, the stored logo is deleted. If the URL is set but no file was
                    // uploaded, the stored logo is left unchanged.
                    if (!string.IsNullOrWhiteSpace(productLogoSettingUrl) &&
                        settings.ProductLogoImage != null)
                    {
                        // if logo image in db doesnt exist, create new one
                        if (productLogo == null)
                        {
                            // A new record gets the PICTURE type and the PRODUCT_LOGO role. That
                            // role code is the one the lookup above matches, so later saves find
                            // this record again.
                            var attachmentType = IocContainer.Get<IRepository<AttachmentType, short>>()
                                                             .Queryable.FirstOrDefault(x => x.Name == "PICTURE");
                            var attachmentRole = IocContainer.Get<IRepository<AttachmentRole, short>>()
                                                             .Queryable.FirstOrDefault(ar => ar.Code == "PRODUCT_LOGO");

                            productLogo = new AttachedFileStore
                            {
                                Type = attachmentType,
                                Role = attachmentRole
                            };

                        }

                        // Metadata comes from the upload: the file name, the ContentLength as
                        // size, and a UTC timestamp.
                        productLogo.AttacheDateTime = DateTimeHelper.UtcNow;
                        productLogo.Name = settings.ProductLogoImage.FileName;
                        productLogo.FileSize = settings.ProductLogoImage.ContentLength;
                        // The content is converted by LogoImgToBytes and stored without
                        // encryption.
                        productLogo.SetContentWithoutEncryption(
                            ProductLogoHelper.LogoImgToBytes(settings.ProductLogoImage.InputStream));

                        // Update is called for both a newly built record and an existing one.
                        IocContainer.Get<IRepository<AttachedFileStore, long>>().Update(productLogo);

                    }
                    else if (string.IsNullOrWhiteSpace(productLogoSettingUrl) && productLogo != null)
                    {
                        IocContainer.Get<IRepository<AttachedFileStore, long>>().Delete(productLogo);
                    }

                    // Runs only after every URL check has passed and the logo step has completed.
                    SettingsModel.SaveSettings(settings);
                });
            }
            catch (FileContentEncryptionException ex)
            {
                // Encryption errors from the file store are shown on the form rather than
                // propagated.
                ModelState.AddModelError("settings", ex.Message);
                ViewData["ModelState"] = GetErrorsFromModelState();
                errorOccurred = true;
            }
            catch (ValidationException ex)
            {
                // This is where the "Invalid Url" failures from the checks above end up.
                ModelState.AddModelError("settings", ex.Message);
                ViewData["ModelState"] = GetErrorsFromModelState();
                errorOccurred = true;
            }
            catch (HttpException ex)
            {
                // HttpException ends the request with its own status code and message instead of
                // re-rendering the form.
                ModelState.AddModelError("settings", ex.Message);
                ViewData["ModelState"] = GetErrorsFromModelState();
                return new HttpStatusCodeResult(ex.GetHttpCode(), ex.Message);
            }

            // errorOccurred is set only by the two catch blocks that fall through to here.
            if (!errorOccurred)
            {
                return RedirectTo(redirect);
            }

            // Re-renders the editor through the GET action with a null profile, so the current
            // user's group profile is used again. The model is rebuilt rather than taken from the
            // posted values, and the errors reach the view through ViewData["ModelState"].
            return Index((long?)null);
        }
    }
}
