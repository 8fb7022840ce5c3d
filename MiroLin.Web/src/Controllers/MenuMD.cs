/*
 * Names the request keys that carry menu identifiers and reads them from a request. The getters
 * read through Request.Unvalidated, which skips ASP.NET request validation, so they return the raw
 * submitted text, or null when the key is absent. GenerateMenuId builds the id text from route
 * parts.
 */
using System;
using System.Web;
using MiroLin.Tools;

namespace MiroLin.Web.Controllers
{
    public static class MenuMD
    {
        public const string URL_MENU_ID = "menuId";
        public const string URL_CONTEXT_MENU_ID = "contextMenuId";

        /// <summary>
        /// Uses the same key text as the query-string parameter.
        /// </summary>
        public const string HTTPCONTEXT_MENU_ID = URL_MENU_ID;

        public static string GetMenuId(HttpRequestBase request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            return request.Unvalidated.QueryString[URL_MENU_ID];
        }
        public static string GetMenuId(HttpRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            return request.Unvalidated.QueryString[URL_MENU_ID];
        }
        public static string GetMenuIdFromForm(HttpRequestBase request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            return request.Unvalidated.Form[URL_MENU_ID];
        }

        public static string GetContextMenuId(HttpRequestBase request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            return request.Unvalidated.QueryString[URL_CONTEXT_MENU_ID];
        }
        /// <summary>
        /// The parts are joined with underscores and lowercased with invariant rules. Example:
        /// ("Admin", "Users", "Index") gives "admin_users_index", and a null area gives
        /// "_users_index".
        /// </summary>
        public static string GenerateMenuId(string area, string controller, string action)
        {
            return (area + "_" + controller + "_" + action).ToLowerInvariant();
        }
    }

}
