/*
 * Razor view helpers for the main web application: a Kendo language switcher script, style-tag
 * rendering through JavascriptHelper, conditional steps for Kendo grid builders, Kendo template
 * escaping, parent ViewBag lookup across child actions, card action panel and X-Eye lock warning
 * markup, validation summary variants, and attribute text built from a dictionary. Most methods
 * read the view's ViewData or model and return markup. The script-producing methods register
 * JavaScript with a JavascriptHelper instead of returning it. The card helpers read ViewData keys
 * such as ModelActions, ViewMode, RedirectUrl and ActionsAvailability, which are set earlier in
 * the request.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web;
using ALRIMEX.Web.Main.Models;
using MiroLin.Tech.BL.XEye;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;

// ReSharper disable once CheckNamespace

namespace ALRIMEX.Web.Main.Extensions
{
    public static class HtmlHelperExtension
    {
        #region Methods

        /// <summary>
        /// Builds one drop-down entry for each language in model.Languages. Each entry gets a URL
        /// to UserAccount/SwitchUserLanguage that carries the language, the current path and query,
        /// and the view's RedirectUrl. It then registers a script that turns the input named
        /// _language into a Kendo drop-down list over those entries. A null page or model throws
        /// ArgumentNullException.
        /// </summary>
        public static void SwitchLanguage(this WebViewPage page, LanguagesModel model)
        {
            if (page == null)
                throw new ArgumentNullException("page");

            if (model == null)
                throw new ArgumentNullException("model");

            var languages = new List<LanguageDsViewModel>();

            // The preselected value is the two-letter code of the selected language, which matches
            // an entry's Id because dataValueField is Id; for example, a selected culture of de-DE
            // gives 'de'.
            var defaultLangId = UserCultureLocalizationHelper.GetCultureInfoFromEnum(model.SelectedLanguageCode).TwoLetterISOLanguageName;

            foreach (LocalCultureEnum languageEnum in model.Languages)
            {
                var ci = UserCultureLocalizationHelper.GetCultureInfoFromEnum(languageEnum);
                string name = ci.Name;
                string displayName = UserCultureLocalizationHelper.GetFormatedToISO639(languageEnum, name);

                // Area is blank so the link resolves to the root-level UserAccount controller even
                // when the page is inside an area; url and ret pass the current path and query and
                // the ViewData RedirectUrl as route values.
                var routeValues = new System.Web.Routing.RouteValueDictionary
                {
                    { "Area", string.Empty},
                    { "Controller", "UserAccount"},
                    { "Action", "SwitchUserLanguage"},
                    { "langCode", languageEnum},
                    { "url", page.Request.Url.PathAndQuery},
                    { "ret", page.ViewData["RedirectUrl"]}
                };
                string url = page.Url.Action("SwitchUserLanguage", routeValues);

                languages.Add(new LanguageDsViewModel
                {
                    Id = ci.TwoLetterISOLanguageName,
                    Name = name,
                    DisplayName = displayName,
                    Url = url
                });
            }
            // The serialized list is spliced into the script as the data source array, so each
            // entry's Url is available in the browser, and the change handler reads it by
            // selectedIndex and navigates there.
            string languagesData = JSON.SerializeObject(languages);
            // The enable option is written as a JavaScript literal: the invariant bool text True
            // or False is lowercased to true or false.
            JavascriptHelper.Create(page).AddScript("\r\n    $('input[name=\"_language\"]').kendoDropDownList({" +
                                                                            "\r\n    dataSource: new kendo.data.DataSource({\r\n    data:" +
                                                                            languagesData +
                                                                                    "})," +
                                                                            "\r\n    dataValueField: 'Id'," +
                                                                            "\r\n    height:'auto'," +
                                                                            "\r\n    autoWidth: true," +
                                                                            "\r\n    valueTemplate: '<span class=\"country-description\">#: data.Name #</span>'," +
                                                                            "\r\n    template:      '<img class=\"country-flag\" src=\"/Content/img/lang/#:data.Id#.png\">" +
                                                                            "</span><span class=\"country-description\">#: data.DisplayName #</h3></span>'," +
                                                                            "\r\n    change: function(e) {\r\n        var url = this.dataSource.data()[this.selectedIndex].Url;" +
                                                                            "\r\n        window.location = url;\r\n    }," +
                                                                            "value: '" + defaultLangId + "'," +
                                                                            "enable: " + model.Enabled.ToStringInvariant().ToLowerInvariant() + "})" +
                                                                                ".closest('.k-dropdown').addClass('full-width-control')");
        }

        /// <summary>
        /// Registers, under the key avoidFontFlash, a script that adds the wf-active class to the
        /// html element when sessionStorage.fonts is set. It returns an empty string so it can be
        /// written inline in a view without emitting anything. A null jsHelper throws.
        /// </summary>
        public static string AddAvoidFontFlushScript(this HtmlHelper a, JavascriptHelper jsHelper)
        {
            if (jsHelper == null)
                throw new ArgumentNullException("jsHelper");

            jsHelper.AddScript("avoidFontFlash", "(function() {\r\n  if (sessionStorage.fonts)" +
                                          "\r\n    $('html').addClass('wf-active');" +
                                          "\r\n })();", false);
            return String.Empty;
        }

        /// <summary>
        /// Converts the grid to a client template only when isTemplate is true, and returns the
        /// same builder so the fluent chain continues; a null grid throws.
        /// </summary>
        public static GridBuilder<object> SetClientTemplate(this GridBuilder<object> grid, bool isTemplate)
        {
            if (grid == null)
                throw new ArgumentNullException("grid");
            if (isTemplate)
                grid.ToClientTemplate();

            return grid;
        }

        /// <summary>
        /// Sets the client detail template id only for a non-empty id and otherwise leaves the grid
        /// untouched; returns the builder for chaining.
        /// </summary>
        public static GridBuilder<object> SetClientDetailTemplateId(this GridBuilder<object> grid, string templateId)
        {
            if (grid == null)
                throw new ArgumentNullException("grid");
            if (!String.IsNullOrEmpty(templateId))
                grid.ClientDetailTemplateId(templateId);

            return grid;
        }

        /// <summary>
        /// Writes the entity properties tree markup straight into the caller's StringBuilder
        /// instead of returning it, passing the selection and checkbox options through to
        /// ViewHelper.GetEntityPropertiesTreeHtml.
        /// </summary>
        public static void RenderEntityPropertiesTreeWithDirectOutput(this HtmlHelper a, StringBuilder sb, IReadOnlyList<EntityTreeRoot> entityRootTypes, Dictionary<string, List<EntityTreeItem>> entityPropertiesTree, IReadOnlyCollection<string> selectedItems = null, bool useCheckboxes = false)
        {
            ViewHelper.GetEntityPropertiesTreeHtml(sb, entityRootTypes, entityPropertiesTree, selectedItems, useCheckboxes, false);
        }

        /// <summary>
        /// Registers the bootstrap stylesheet on a JavascriptHelper created for the Bootstrap key
        /// and returns the tags that InsertCss produces.
        /// </summary>
        public static MvcHtmlString RenderBootstrapStyleTag(this HtmlHelper helper)
        {
            var jsh = JavascriptHelper.Create(helper, "Bootstrap");
            jsh.StdCSS("bootstrap");

            var styles = jsh.InsertCss();
            return styles;
        }

        /// <summary>
        /// Registers the common, RTL and light Kendo stylesheets, in that sequence, on a helper for
        /// the light theme folder, and returns the tags from InsertCss.
        /// </summary>
        public static MvcHtmlString RenderKendoThemeStyleTag(this HtmlHelper helper)
        {
            var jsh = JavascriptHelper.Create(helper, "Kendo/2020.3.915/Kendo_Base_light");
            jsh.StdCSS("kendoCommon");
            jsh.StdCSS("kendoRtl");
            jsh.StdCSS("kendo_light");

            var styles = jsh.InsertCss();
            return styles;
        }

        /// <summary>
        /// Returns the main light theme stylesheet tags; the out values give a fixed theme colour
        /// and a script element for the caller to place separately.
        /// </summary>
        public static MvcHtmlString RenderAppMainStyleTag(this HtmlHelper helper, out MvcHtmlString script,
            out string themeColor)
        {
            themeColor = "#003349";
            var script1 = new TagBuilder("script");
            script1.Attributes["type"] = "text/javascript";
            var colors = new List<string>();
            script1.InnerHtml = string.Join("; ", colors) + ";";
            script = MvcHtmlString.Create(script1.ToString());

            var jsh = JavascriptHelper.Create(helper, "css/main_theme_light");
            jsh.StdCSS("main_light");

            var styles = jsh.InsertCss();
            return MvcHtmlString.Create(styles.ToString());
        }

        /// <summary>
        /// HTML-encodes the value, then puts two backslashes before every '#', so 'A#1' becomes
        /// 'A\\#1' and shows literally inside a Kendo template instead of opening a template
        /// expression. The result is returned raw so it is not encoded a second time. A null helper
        /// throws.
        /// </summary>
        public static IHtmlString KendoTemplateEscape(this HtmlHelper helper, string value)
        {
            if (helper == null)
                throw new ArgumentNullException("helper");

            var encoded = helper.Encode(value);
            return helper.Raw(encoded.Replace("#", "\\\\#"));
        }

        /// <summary>
        /// Возвращает ViewBag родительского контроллера
        /// </summary>
        public static dynamic GetParentViewBag(this HtmlHelper helper)
        {
            // A helper without a view context yields null rather than throwing.
            if (helper?.ViewContext == null)
                return null;

            var controller = helper.ViewContext.Controller;
            ViewContext result = null;
            // Each pass climbs one child-action level and stops at the first controller that is
            // not a child action, so result holds the outermost view context. If the view is not
            // rendered by a child action the loop never runs and null is returned. A view two
            // child actions deep takes two passes.
            while (controller.ControllerContext.IsChildAction)
            {
                result = controller.ControllerContext.ParentActionViewContext;
                controller = result.Controller;
            }

            return result?.ViewBag;
        }

        /// <summary>
        /// Uses the ModelActions placement in ViewData to decide whether the top and bottom action
        /// panels show, and reports both through the out flags. It renders the CardUserActionsPanel
        /// partial only when at least one panel shows.
        /// </summary>
        public static MvcHtmlString GetCardUserActionsPanel(this HtmlHelper helper, bool hasActions, object actionsModel, out bool isShowTopActionPanel, out bool isShowBottomActionPanel)
        {
            if (helper == null)
                throw new ArgumentNullException("helper");

            var viewData = helper.ViewData;

            // With no ModelActions entry the placement defaults to Top, so the top panel shows; an
            // entry of another type makes the cast throw InvalidCastException.
            ActionPanelPlacement actionPanelPlacement =
                ((UserCardActionsModel)viewData["ModelActions"])?.PanelPlacement ?? ActionPanelPlacement.Top;

            var actionPanelTop = ActionPanelPlacement.Top;
            // Placement is tested bit by bit: a value carrying both the Top and Bottom bits sets
            // both flags, while Top alone sets only isShowTopActionPanel.
            isShowTopActionPanel = (actionPanelPlacement & actionPanelTop) == actionPanelTop;
            var actionPanelBottom = ActionPanelPlacement.Bottom;
            isShowBottomActionPanel = (actionPanelPlacement & actionPanelBottom) == actionPanelBottom;

            // True only when the model wraps an entity with warnings and X-Eye whose state
            // XEyeStateHlp reports as edit-locked; any other model gives false.
            bool entityWithActiveXEye = viewData.Model is IEntityWithExtenders modelWithExtenders
                                        && modelWithExtenders.Entity is IEntityWithWarnAndXEye warnXEyeEntity
                                        && XEyeStateHlp.IsEditLocked(((IEntityWithXEye)warnXEyeEntity).XEyeState);

            if (!(isShowTopActionPanel || isShowBottomActionPanel))
                return new MvcHtmlString(string.Empty);

            // ViewMode is passed as a bool that is true whenever a ViewMode entry exists, whatever
            // its value.
            return helper.Partial("CardUserActionsPanel", new ViewDataDictionary
            {
                {"ViewMode", viewData["ViewMode"] != null},
                {"RedirectUrl", viewData["RedirectUrl"]},
                {"HasActions", hasActions},
                {"ModelActions", actionsModel},
                {"ActionsAvailability", viewData["ActionsAvailability"]},
                {"PanelPlacement", ActionPanelPlacement.Top},
                {"EntityWithActiveXEye", entityWithActiveXEye}
            }.InitializeBy(viewData));
        }

        /// <summary>
        /// Renders a warning alert for a card whose entity is under an X-Eye edit lock, with a link
        /// to the active X-Eye ticket when one exists; otherwise returns empty markup. A null
        /// helper throws.
        /// </summary>
        public static MvcHtmlString AddXEyeWarningOnCard(this HtmlHelper helper)
        {
            if (helper == null)
                throw new ArgumentNullException("helper");

            var model = helper.ViewData.Model;

            // The model may be the entity itself or a wrapper that exposes it through Entity;
            // anything else leaves realModel null and produces no warning.
            IEntity realModel = null;
            if (model is IEntity modelIEntity)
                realModel = modelIEntity;
            else if (model is IEntityWithExtenders currenModelWithExtenders)
                realModel = currenModelWithExtenders.Entity;

            // Only the EditLocked and EditAndConfirmLocked states show the warning; any other
            // state, or an entity without X-Eye support, returns empty markup.
            if (!(realModel is IEntityWithXEye xeyeModel) ||
                (xeyeModel.XEyeState != XEyeState.EditLocked && xeyeModel.XEyeState != XEyeState.EditAndConfirmLocked))
                return new MvcHtmlString(string.Empty);

            // The ticket is looked up by the business entity type behind the model's type and by
            // the entity id as a string. Without an active ticket the warning is still shown, but
            // with an empty link.
            var xEyeEntry = IocContainer.Get<IXEyeTicketRepository>().GetActiveTicket(realModel.GetType().GetBusinessEntityTypeFromViewModel(), realModel.Id.ToString());
            string xeyeLink = xEyeEntry != null
                ? "<a href='/" +
                  IocContainer.Get<IEntityLinksHelper>().GetDetailLink(typeof(XEyeTicket)) +
                  xEyeEntry.Id.ToStringInvariant() + "'>" + SR.XEyeControl + "</a>"
                : "";
            // SR.EntityIsUnder is formatted with invariant culture, with the link markup as its
            // only argument.
            return new MvcHtmlString("<div class='alert alert-warning x-eye-card-warning'>" + String.Format(Cult.Inv(), SR.EntityIsUnder, xeyeLink) + "</div>");
        }

        /// <summary>
        /// In view mode this renders the summary with the error-view-mode class. Otherwise it puts
        /// a hidden input with id isCardEditable before the summary, so that marker appears in the
        /// page only in edit mode.
        /// </summary>
        public static MvcHtmlString NextValidationSummary(this HtmlHelper helper, bool viewMode)
        {
            if (viewMode)
                return helper.ValidationSummary(false, SR.UnsuccessfulAction, new
                {
                    @class = "error-view-mode"
                });

            var hidden1 = new TagBuilder("input")
            {
                Attributes =
                {
                    {"id", "isCardEditable"},
                    {"type", "hidden"}
                }
            };

            return new MvcHtmlString(hidden1 + Environment.NewLine +
                                     helper.ValidationSummary(false, SR.UnsuccessfulAction));
        }

        /// <summary>
        /// Writes each dictionary pair as key='value', using the text of the key and the value,
        /// into a pooled builder whose text is returned as markup.
        /// </summary>
        public static MvcHtmlString DictToAttrs<TKey, TValue>(this HtmlHelper a, Dictionary<TKey, TValue> dict)
        {
            var sb = PooledStringBuilder.Get(512);
            foreach (var pair in dict)
            {
                sb.Append(pair.Key).Append("='").Append(pair.Value).Append('\'');
            }

            return new MvcHtmlString(PooledStringBuilder.GetStringAndRelease(sb));
        }
        #endregion
    }
}
