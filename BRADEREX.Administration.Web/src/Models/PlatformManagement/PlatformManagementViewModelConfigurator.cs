/*
 * Sets up how the platform management view model is laid out and rendered: four pages in one page
 * group, property groups inside them, and action buttons for service control, data maintenance,
 * search indexing, signing consent and the crypto API password. InitializeCustomDisplay registers
 * every property; each button property points at a private factory that builds an
 * ActionButtonModel posting to a PlatformManagementController action. The status buttons read live
 * state from PlatformManagement.Instance for the command and status text, and read the rendered
 * object for icon and caption. The signing rows depend on tenant configuration, and the password
 * rows depend on a functional right check.
 */
using System.ComponentModel.DataAnnotations;
using System.ServiceProcess;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Controllers;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Models;
using FastEnumUtility;

namespace BRADEREX.Administration.Web.Models.PlatformManagement
{
    using PlatformManagement = MiroLin.Tech.BL.PlatformManagement.PlatformManagement;

    /// <summary>
    /// Every DefineOrdered lambda reaches the platform data through e.Entity of the view model, and
    /// the int type argument is the key type handed to the base configurator.
    /// </summary>
    public class PlatformManagementViewModelConfigurator : ViewModelConfigurator<PlatformManagementVM, int>
    {
        protected override void InitializeCustomDisplay()
        {
            // Runs the base display setup before any of the property definitions below are added.
            base.InitializeCustomDisplay();

            #region Pages
            // The counter feeds the page orders through pre-increment: the group and the app page
            // both get 0, then the DB page gets 1, tools 2 and security 3.
            var order = 0;

            var mainGroup = new PageGroup(order);
            // Only the app page is given the third argument true; the other pages use the
            // two-argument form.
            var appPage = new Page(() => SR.PageApp, order, true);

            var dbPage = new Page(() => SR.PageDB, ++order);

            var toolsPage = new Page(() => SR.PageTools, ++order);

            var securityPage = new Page(() => SR.PageSecurity, ++order);
            #endregion

            #region App page
            // Unlike the other property groups, which pass false, this group takes a responsive
            // grid layout builder.
            var appInfoGroup = new PropertyGroup(() => SR.AppInfo, new ResponsiveGridLayoutBuilder());

            DefineOrdered(e => e.Entity.AppVersion).SetDisplayName(SR.AppVer).SetGroup(appInfoGroup).SetPageToGroup(mainGroup, appPage);
            DefineOrdered(e => e.Entity.ServerName).SetDisplayName(SR.ServerName).SetGroup(appInfoGroup).SetPageToGroup(mainGroup, appPage);

            // Each button row follows the same pattern: the "ActionButton" data type plus an
            // always-true predicate means the property is always drawn through a partial view, and
            // the model for that view comes from the named factory method.
            DefineOrdered(e => e.Entity.BatchTaskExecutorStatus).SetDisplayName(SR.BatchExecutorStatus)
                .SetDataType("ActionButton").SetUsePartialViewForProperty((_, __) => true, GetBatchTaskExecutorStatusModel)
                .SetGroup(appInfoGroup).SetPageToGroup(mainGroup, appPage);

            DefineOrdered(e => e.Entity.OdataServiceStatus).SetDisplayName(SR.ODataStatus)
                .SetDataType("ActionButton").SetUsePartialViewForProperty((_, __) => true, GetOdataServiceStatusModel)
                .SetGroup(appInfoGroup).SetPageToGroup(mainGroup, appPage);

            DefineOrdered(e => e.Entity.RedisServiceStatus).SetDisplayName(SR.RedisStatus)
                .SetDataType("ActionButton").SetUsePartialViewForProperty((_, __) => true, GetRedisServiceStatusModel)
                .SetGroup(appInfoGroup).SetPageToGroup(mainGroup, appPage);

            DefineOrdered(e => e.Entity.FormCacheStatus).SetDisplayName(SR.FormCacheStatus)
                .SetDataType("ActionButton").SetUsePartialViewForProperty((_, __) => true, GetFormCacheStatusModel)
                .SetGroup(appInfoGroup).SetPageToGroup(mainGroup, appPage);
            #endregion

            #region DB page
            // The DB page rows fall into two kinds: the first four show database identity and
            // version values, and the last three are action buttons.
            var dbManagementGroup = new PropertyGroup(() => SR.DBManagement, false);

            DefineOrdered(e => e.Entity.DBServerName).SetDisplayName(SR.DBServerName).SetGroup(dbManagementGroup).SetPageToGroup(mainGroup, dbPage);
            DefineOrdered(e => e.Entity.DBName).SetDisplayName(SR.DBName).SetGroup(dbManagementGroup).SetPageToGroup(mainGroup, dbPage);
            DefineOrdered(e => e.Entity.SchemaName).SetDisplayName(SR.SchemaName).SetGroup(dbManagementGroup).SetPageToGroup(mainGroup, dbPage);
            DefineOrdered(e => e.Entity.DBVersion).SetDisplayName(SR.DBVer).SetGroup(dbManagementGroup).SetPageToGroup(mainGroup, dbPage);

            // Properties whose names start with an underscore only carry a button; the factory
            // builds what is shown, not the property value.
            DefineOrdered(e => e.Entity._ImportExcelFile).SetDisplayName(SR.InitialData)
                .SetDataType("ActionButton").SetUsePartialViewForProperty((_, __) => true, GetImportExcelFileModel)
                .SetGroup(dbManagementGroup).SetPageToGroup(mainGroup, dbPage);

            DefineOrdered(e => e.Entity._SyncAppSystemDataWithDB).SetDisplayName(SR.AppData)
                .SetDataType("ActionButton").SetUsePartialViewForProperty((_, __) => true, GetSyncAppSystemDataWithDBModel)
                .SetGroup(dbManagementGroup).SetPageToGroup(mainGroup, dbPage);

            // Here the display name is a literal string instead of a resource, so it is not
            // localized, and GetClearBalancesWatermark uses the same text for the button caption.
            DefineOrdered(e => e.Entity._ResetBalancesWaterMarks).SetDisplayName("Reset balance watermarks")
                .SetDataType("ActionButton").SetUsePartialViewForProperty((_, __) => true, GetClearBalancesWatermark)
                .SetGroup(dbManagementGroup).SetPageToGroup(mainGroup, dbPage);
            #endregion

            #region Tools page
            var luceneManagementGroup = new PropertyGroup(() => SR.FTSIManagement, false);

            DefineOrdered(e => e.Entity.PathToLuceneSrv).SetDisplayName(SR.LuceneDBPath).SetGroup(luceneManagementGroup)
                .SetPageToGroup(mainGroup, toolsPage);

            DefineOrdered(e => e.Entity._RecreateSearchIndex).SetDisplayName(SR.SearchIndex)
                .SetDataType("ActionButton").SetUsePartialViewForProperty((_, __) => true, GetRecreateSearchIndexModel)
                .SetGroup(luceneManagementGroup).SetPageToGroup(mainGroup, toolsPage);

            // The tenant configuration is read each time the display is initialized. When the flag
            // is off, both signing properties are still defined, but only to skip them, so they
            // never render.
            if (ConfigProvider.TenantsConfig.DocuSign.IsEnabled)
            {
                var dsignManagementGroup = new PropertyGroup(() => SR.DSignManagement, false);

                DefineOrdered(e => e.Entity._DSignCheckConsentTokenUpdate).SetDisplayName(SR.ConsentCheckTokenUpdate)
                    .SetDataType("ActionButton").SetUsePartialViewForProperty((_, __) => true, GetDSignCheckConsentUpdateTokenModel)
                    .SetGroup(dsignManagementGroup).SetPageToGroup(mainGroup, toolsPage);

                DefineOrdered(e => e.Entity._DSignGrantConsent).SetDisplayName(SR.GrantConsent)
                    .SetDataType("ActionButton").SetUsePartialViewForProperty((_, __) => true, GetDSignGrantConsentModel)
                    .SetGroup(dsignManagementGroup).SetPageToGroup(mainGroup, toolsPage);
            }
            else
            {
                // Skipping is needed because these properties exist on the view model whatever the
                // configuration says, and undefined handling would otherwise apply to them.
                DefineOrdered(e => e.Entity._DSignCheckConsentTokenUpdate).SetToSkip();

                DefineOrdered(e => e.Entity._DSignGrantConsent).SetToSkip();
            }
            #endregion

            #region Security page
            var cryptoAPIPasswordGroup = new PropertyGroup(() => MiroLin.Tech.BL.SR.EntityName_CryptoAPIPassword, false);

            // The warning is shown as disabled multiline text, with inline styling that makes it
            // full width, 150px tall, bold and red, so it reads as a notice rather than an input.
            DefineOrdered(e => e.Entity.CryptoKeyWarning).SetDisplayName(SR.CryptoKeyWarning).SetDataType(DataType.MultilineText)
                .SetAdditionalHtmlAttributes(new { style = "width: 100%; height: 150px; font-weight: bold; color: red;" })
                .SetGroup(cryptoAPIPasswordGroup).SetPageToGroup(mainGroup, securityPage).SetDisabled();

            // The unconditional SetDisabled(false) is followed by an overload that takes a
            // predicate, and the predicate checks the password update right at render time.
            DefineOrdered(e => e.Entity.CryptoAPIPassword_IsDefaultPassword).SetDisplayName(ALRIMEX.Web.Main.SR.UseDefaultPassword)
                .SetGroup(cryptoAPIPasswordGroup).SetPageToGroup(mainGroup, securityPage).SetDisabled(false)
                .SetDisabled((html, _) => IsPasswordUpdateDenied(html, null));

            // The method group fits the skip predicate's (HtmlHelper, object) shape, so users
            // without the update right never get the new-password field rendered.
            DefineOrdered(e => e.Entity.CryptoAPIPassword_NewPassword).SetDisplayName(ALRIMEX.Web.Main.SR.NewPassword).SetUIHint("Password")
                .SetGroup(cryptoAPIPasswordGroup).SetPageToGroup(mainGroup, securityPage)
                .SetToSkip(IsPasswordUpdateDenied);

            DefineOrdered(e => e.Entity.CryptoAPIPassword_NewPassword2).SetDisplayName(ALRIMEX.Web.Main.SR.ConfirmPassword).SetUIHint("Password")
                .SetGroup(cryptoAPIPasswordGroup).SetPageToGroup(mainGroup, securityPage)
                .SetToSkip(IsPasswordUpdateDenied);

            // The current-password field is dropped outright in insert mode, while in edit mode it
            // gets the same right-based skip as the new-password fields.
            if (IsForInsert)
            {
                DefineOrdered(e => e.Entity.CryptoAPIPassword_OldPassword).SetToSkip();
            }
            else
            {
                DefineOrdered(e => e.Entity.CryptoAPIPassword_OldPassword).SetDisplayName(ALRIMEX.Web.Main.SR.CurrentPassword).SetUIHint("Password")
                    .SetGroup(cryptoAPIPasswordGroup).SetPageToGroup(mainGroup, securityPage)
                    .SetToSkip(IsPasswordUpdateDenied);
            }

            // The flag is kept as a hidden input, so its value goes round-trip with the form
            // without being shown.
            DefineOrdered(e => e.Entity.CryptoAPIPassword_IsCurrentPasswordDefault).SetHiddenInput();
            #endregion
            // These members are defined only so they can be excluded, which keeps them off every
            // page.
            DefineOrdered(e => e.Entity.Owner).SetToSkip();
            DefineOrdered(e => e.Entity.Default).SetToSkip();
            DefineOrdered(e => e.Entity.UseVMValidationOnModelBind).SetToSkip();
            DefineOrdered(e => e.Entity.WithExtenders).SetToSkip();

        }

        /// <summary>
        /// The caption compares the form cache status with exactly 1f: a value of 1 shows the Empty
        /// text and any other value shows NotEmpty. This lambda casts its argument to
        /// PlatformManagementVM, and the JavaScript handler named in onSuccess runs after the POST
        /// succeeds.
        /// </summary>
        private object GetFormCacheStatusModel(HtmlHelper arg1, string arg2)
        {
            return new ActionButtonModel
            {
                Json = new ActionButtonModelJsonData
                {
                    httpMethod = "POST",
                    url = ControllerTools.GetActionLink<PlatformManagementController>(c => c.SetFormCacheStatus())
                },
                icon = (_) => "k-i-refresh",
                caption = (a) => ((PlatformManagementVM)a).FormCacheStatus == 1f ? SR.Empty : SR.NotEmpty,
                onSuccess = "braderex.moduleData['braderex.platformManagement'].instance.onFormCacheStatusCahnge"
            };
        }

        /// <summary>
        /// The button is a single POST to RecreateSearchIndex with fixed icon and caption and no
        /// success callback.
        /// </summary>
        private object GetRecreateSearchIndexModel(HtmlHelper arg1, string arg2)
        {
            return new ActionButtonModel
            {
                Json = new ActionButtonModelJsonData
                {
                    httpMethod = "POST",
                    url = ControllerTools.GetActionLink<PlatformManagementController>(c => c.RecreateSearchIndex())
                },
                icon = (_) => "k-i-refresh",
                caption = (_) => SR.Recreate,
            };
        }

        /// <summary>
        /// The three-way status check works like this: below zero gives ContinuePending, a Refresh
        /// caption and Inaccessible, above zero gives StopPending, Stop and Running, and zero gives
        /// StartPending, Start and Stopped. For example, a status of -1 produces a refresh icon and
        /// the Inaccessible status text. The URL is always built with Running, the command field
        /// carries the state-dependent value, and command and status come from the singleton while
        /// icon and caption cast the rendered object.
        /// </summary>
        private object GetRedisServiceStatusModel(HtmlHelper arg1, string arg2)
        {
            return new ActionButtonModel
            {
                Json = new ActionButtonModelJsonData
                {
                    httpMethod = "POST",
                    url = ControllerTools.GetActionLink<PlatformManagementController>(c => c.SetRedisServiceStatus(ServiceControllerStatus.Running)),
                    command = PlatformManagement.Instance.RedisServiceStatus < 0 ? ServiceControllerStatus.ContinuePending
                    : PlatformManagement.Instance.RedisServiceStatus > 0 ? ServiceControllerStatus.StopPending
                    : ServiceControllerStatus.StartPending
                },
                icon = (a) => ((PlatformManagement)a).RedisServiceStatus < 0 ? "k-i-refresh" :
                    (((PlatformManagement)a).RedisServiceStatus > 0 ? "k-i-note" : "k-i-seek-e"),
                caption = (a) => ((PlatformManagement)a).RedisServiceStatus < 0 ? SR.Refresh :
                    (((PlatformManagement)a).RedisServiceStatus > 0 ? MiroLin.Tech.BL.SR.Stop : MiroLin.Tech.BL.SR.Start),
                onSuccess = "braderex.moduleData['braderex.platformManagement'].instance.onStartStopSuccess",

                status = PlatformManagement.Instance.RedisServiceStatus < 0
                    ? SR.Inaccessible : (PlatformManagement.Instance.RedisServiceStatus > 0 ? SR.Running : SR.Stopped)
            };
        }

        /// <summary>
        /// The button posts to SyncAppSystemDataWithDB and uses the same connector icon as the
        /// watermark reset button.
        /// </summary>
        private object GetSyncAppSystemDataWithDBModel(HtmlHelper arg1, string arg2)
        {
            return new ActionButtonModel
            {
                Json = new ActionButtonModelJsonData
                {
                    httpMethod = "POST",
                    url = ControllerTools.GetActionLink<PlatformManagementController>(c => c.SyncAppSystemDataWithDB())
                },
                icon = (_) => "k-i-connector",
                caption = (_) => SR.SyncWithDB
            };
        }

        /// <summary>
        /// The button posts to ResetBalancesWaterMarks, and its caption is the same literal,
        /// unlocalized text as the row's display name.
        /// </summary>
        private object GetClearBalancesWatermark(HtmlHelper arg1, string arg2)
        {
            return new ActionButtonModel
            {
                Json = new ActionButtonModelJsonData
                {
                    httpMethod = "POST",
                    url = ControllerTools.GetActionLink<PlatformManagementController>(c => c.ResetBalancesWaterMarks())
                },
                icon = (_) => "k-i-connector",
                caption = (_) => "Reset balance watermarks"
            };
        }

        /// <summary>
        /// The file is sent through fileSubmitUrl instead of url. The null only fills the action's
        /// parameter slot so the expression that builds the link compiles.
        /// </summary>
        private object GetImportExcelFileModel(HtmlHelper arg1, string arg2)
        {
            return new ActionButtonModel
            {
                Json = new ActionButtonModelJsonData
                {
                    httpMethod = "POST",
                    fileSubmitUrl = ControllerTools.GetActionLink<PlatformManagementController>(c => c.ImportExcelFile(null))
                },
                icon = (_) => "k-i-excel",
                caption = (_) => SR.ImportExcel
            };
        }

        /// <summary>
        /// The OData status is a bool, so there are two cases: true gives StopPending, a Stop
        /// caption and status "Running", and false gives StartPending, Start and "Stopped". The
        /// status text comes from the enum's ToString, not from a resource string.
        /// </summary>
        private object GetOdataServiceStatusModel(HtmlHelper arg1, string arg2)
        {
            return new ActionButtonModel
            {
                Json = new ActionButtonModelJsonData
                {
                    httpMethod = "POST",
                    url = ControllerTools.GetActionLink<PlatformManagementController>(c => c.SetOdataServiceStatus(ServiceControllerStatus.Running)),
                    command = PlatformManagement.Instance.OdataServiceStatus ? ServiceControllerStatus.StopPending : ServiceControllerStatus.StartPending
                },
                icon = (a) => ((PlatformManagement)a).OdataServiceStatus ? "k-i-note" : "k-i-seek-e",
                caption = (a) => ((PlatformManagement)a).OdataServiceStatus ? MiroLin.Tech.BL.SR.Stop : MiroLin.Tech.BL.SR.Start,
                onSuccess = "braderex.moduleData['braderex.platformManagement'].instance.onStartStopSuccess",

                status = (PlatformManagement.Instance.OdataServiceStatus ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped).ToString()
            };
        }

        /// <summary>
        /// The sign checks match the Redis button: below zero means inaccessible and refresh, above
        /// zero means running and stop, and zero means stopped and start. For example, a status of
        /// 2 sends StopPending and shows Running. This button sets no onSuccess callback.
        /// </summary>
        private object GetBatchTaskExecutorStatusModel(HtmlHelper html, string str)
        {
            return new ActionButtonModel
            {
                Json = new ActionButtonModelJsonData
                {
                    httpMethod = "POST",
                    url = ControllerTools.GetActionLink<PlatformManagementController>(c => c.SetBatchTaskExecutorStatus(ServiceControllerStatus.Running)),
                    command = PlatformManagement.Instance.BatchTaskExecutorStatus < 0 ? ServiceControllerStatus.ContinuePending
                    : PlatformManagement.Instance.BatchTaskExecutorStatus > 0 ? ServiceControllerStatus.StopPending
                    : ServiceControllerStatus.StartPending
                },
                icon = (a) => ((PlatformManagement)a).BatchTaskExecutorStatus < 0 ? "k-i-refresh" :
                    (((PlatformManagement)a).BatchTaskExecutorStatus > 0 ? "k-i-note" : "k-i-seek-e"),
                caption = (a) => ((PlatformManagement)a).BatchTaskExecutorStatus < 0 ? SR.Refresh :
                    (((PlatformManagement)a).BatchTaskExecutorStatus > 0 ? MiroLin.Tech.BL.SR.Stop : MiroLin.Tech.BL.SR.Start),

                status = PlatformManagement.Instance.BatchTaskExecutorStatus < 0
                    ? SR.Inaccessible : (PlatformManagement.Instance.BatchTaskExecutorStatus > 0 ? SR.Running : SR.Stopped)
            };
        }

        /// <summary>
        /// This factory is used only when the signing feature is enabled in tenant configuration.
        /// It posts to DSignConsentCheckTokenUpdate and hands the response to its own client
        /// handler.
        /// </summary>
        private object GetDSignCheckConsentUpdateTokenModel(HtmlHelper a, string __) => new ActionButtonModel
        {
            Json = new ActionButtonModelJsonData
            {
                httpMethod = "POST",
                url = ControllerTools.GetActionLink<PlatformManagementController>(c => c.DSignConsentCheckTokenUpdate())
            },
            icon = (___) => "k-i-refresh",
            caption = (___) => SR.CheckUpdate,
            onSuccess = "braderex.moduleData['braderex.platformManagement'].instance.onDSignConsentCheckTokenUpdate"
        };

        /// <summary>
        /// This factory is built under the same tenant condition as the consent check button. It
        /// posts to DSignGrantConsent with its own success handler and reuses the refresh icon.
        /// </summary>
        private object GetDSignGrantConsentModel(HtmlHelper a, string __) => new ActionButtonModel
        {
            Json = new ActionButtonModelJsonData
            {
                httpMethod = "POST",
                url = ControllerTools.GetActionLink<PlatformManagementController>(c => c.DSignGrantConsent())
            },
            icon = (___) => "k-i-refresh",
            caption = (___) => SR.Grant,
            onSuccess = "braderex.moduleData['braderex.platformManagement'].instance.onDSignGrantConsent"
        };

        /// <summary>
        /// The override adds only an argument check on top of the base action setup.
        /// </summary>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // A null model fails here with ArgumentNullException, so the base implementation never
            // receives null.
            if (model == null) throw new System.ArgumentNullException(nameof(model));

            base.InitializeActions(model, customAvailability);
        }

        /// <summary>
        /// The signature matches the skip and disable predicates (HtmlHelper, object), so it can be
        /// passed directly as a method group. It returns true when the UpdateRight on
        /// CryptoAPIPasswordRights is not granted to the current user (no entities: the overload of
        /// an object, as the collection's refuses null).
        /// </summary>
        internal static bool IsPasswordUpdateDenied(HtmlHelper a, object __) => !IocContainer.Get<IFunctionalRightProcessor>()
            .IsRightGranted<CryptoAPIPasswordRights>(typeof(UpdateRight), (object)null, true).Granted;
    }
}
