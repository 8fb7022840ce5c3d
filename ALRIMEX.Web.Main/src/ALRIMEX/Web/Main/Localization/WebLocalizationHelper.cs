/*
 * Resolves display captions for controllers, entities and areas. A caption or URL set for the
 * current request in HttpContext.Items takes precedence and is removed when read, so each override
 * serves one lookup. Otherwise a grid controller's caption comes from its update model type, then
 * the controller type, then the entity type, moving on whenever a candidate looks untranslated.
 * Area captions come from the registered IWebRepository components.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Web;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using ALRIMEX.Web.Main.Extensions;
using MiroLin.Web.Modularity;

namespace ALRIMEX.Web.Main.Localization
{
    public class WebLocalizationHelper : LocalizationHelper
    {
        public const string CONTROLLER_CAPTION = "ControllerCaption";
        public const string CONTROLLER_CAPTION_URL = "ControllerCaptionUrl";

        public static string GetControllerCaption(Type controllerType)
        {
            if (controllerType == null)
                throw new ArgumentNullException("controllerType");

            return GetControllerCaption(controllerType, GetEntityCaption);
        }

        /// <summary>
        /// Does nothing outside an HTTP request; without a URL the link defaults to
        /// javascript:void(0), which navigates nowhere.
        /// </summary>
        public static void SetCustomControllerCaption(string caption, string url = null)
        {
            if (HttpContext.Current == null)
                return;
            HttpContext.Current.Items[CONTROLLER_CAPTION] = caption;
            HttpContext.Current.Items[CONTROLLER_CAPTION_URL] = url ?? "javascript:void(0)";
        }

        public static string GetControllerCaptionForCult(Type controllerType, CultureInfo culture)
        {
            if (controllerType == null)
                throw new ArgumentNullException("controllerType");

            return GetControllerCaption(controllerType, entityType => GetEntityCaptionForCult(entityType, culture));
        }

        public static string GetControllerTaskCategory(Type controllerType)
        {
            return ControllersMetadata.GetTaskCategory(controllerType).GetFullDisplay();
        }

        /// <summary>
        /// Returns and clears the custom URL for this request if one is set, and otherwise returns
        /// the Index action URL. When no custom URL is set, a null url throws.
        /// </summary>
        public static string GetCustomUrl(System.Web.Mvc.UrlHelper url)
        {
            var customUrl = HttpContext.Current?.Items[CONTROLLER_CAPTION_URL]?.ToString();
            if (!String.IsNullOrEmpty(customUrl))
            {
                HttpContext.Current.Items.Remove(CONTROLLER_CAPTION_URL);
                return customUrl;
            }
            if (url != null)
                return url.Action("Index");

            throw new ArgumentNullException("url");
        }

        private static string GetControllerCaption(Type controllerType, Func<Type, string> getEntityCaption)
        {
            var overridedCaption = HttpContext.Current?.Items[CONTROLLER_CAPTION]?.ToString();
            if (!String.IsNullOrEmpty(overridedCaption))
            {
                HttpContext.Current.Items.Remove(CONTROLLER_CAPTION);
                return overridedCaption;
            }

            // Controllers without a grid-controller base are captioned directly from their own
            // type.
            Type grid = controllerType.GetGridControllerGeneric();
            if (grid == null)
                return getEntityCaption.Invoke(controllerType);

            Type[] innerTypes = grid.GetGenericArguments();

            //let's take modelUpdateValue type
            Type update = innerTypes[2];
            string caption = getEntityCaption.Invoke(update);
            string lookingFor = update.Name;
            // A caption that equals the type name or ends with it counts as untranslated; for
            // example, for update type OrderUpdate, a caption of 'OrderUpdate' falls through to
            // the controller type.
            if (!caption.EndsWith(lookingFor, StringComparison.InvariantCulture) && String.CompareOrdinal(caption, lookingFor) != 0)
                return caption;

            //if no local caption for this type, then let's try controller caption
            caption = getEntityCaption.Invoke(controllerType);
            lookingFor = controllerType.Name;
            if (!caption.EndsWith(lookingFor, StringComparison.InvariantCulture) &&
                String.CompareOrdinal(caption, lookingFor) != 0)
                return caption;

            //if no local caption for this type, then get BusinessEntity caption name
            var entityType = innerTypes[0];
            // The entity caption is returned as is, with no untranslated check.
            caption = getEntityCaption.Invoke(entityType);
            return caption;
        }

        /// <summary>
        /// Uses the first type argument of the grid or grid extension controller base, and returns
        /// an empty string when the controller has neither.
        /// </summary>
        public static string GetEntityCaptionByControllerType(Type controllerType)
        {
            var grid = controllerType.GetGridControllerGeneric()
                       ?? TypeExtension.GetGridExtensionControllerGeneric(controllerType);
            if (grid == null)
                return String.Empty;
            var entityType = grid.GetGenericArguments()[0];
            return GetEntityCaption(entityType);
        }

        public static string GetAreaCaption(string area)
        {
            string areaCaption = String.Empty;

            if (String.IsNullOrEmpty(area))
                return areaCaption;

            areaCaption = area;

            // Each repository is released after it is checked, even if its properties throw. When
            // several repositories match, the last one's caption wins; when none match, the area
            // name itself is returned.
            foreach (var repo in IocContainer.GetAll<IWebRepository>())
            {
                try
                {
                    if (String.Equals(repo.AreaName, area, StringComparison.OrdinalIgnoreCase))
                        areaCaption = repo.GuiAreaName;
                }
                finally
                {
                    IocContainer.Release(repo);
                }
            }

            return areaCaption;
        }
    }
}
