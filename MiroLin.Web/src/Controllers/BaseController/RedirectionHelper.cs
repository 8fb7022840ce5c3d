namespace MiroLin.Web.Controllers.BaseController
{
    using System;
    using System.Linq;
    using System.Web.Mvc;
    using MiroLin.Tools;

    /// <summary>
    /// Works out the return URL after a form or dialog and only ever hands back a local URL,
    /// falling back to the Index action when none fits.
    /// </summary>
    public static class RedirectionHelper
    {
        #region Const

        public const string RET_REQUEST_PARAM_NAME = "RedirectUrl";
        public const string RET_PARAM_NAME = "ret";
        private const string HISTORY_PARAM_NAME = "historyRet";

        /// <summary>
        /// Return URLs longer than this are dropped in favour of the Index action, which keeps the
        /// whole query string of the next request bounded.
        /// </summary>
        private const int LENGTH_LIMIT = 1900;

        #endregion Const

        #region Property

        private static string _redirectUrlParamName;

        private static string RedirectUrlParamName
        {
            get
            {
                // The name comes from the anonymous type built by GetRouteValuesWithRedirect, so
                // renaming its ret member fails here with an exception, not silently.
                var result = _redirectUrlParamName ?? GetRedirectUrlParamName();
                _redirectUrlParamName = result;
                return result;
            }
        }

        #endregion Property

        #region Method

        private static string GetRedirectUrlParamName()
        {
            // Only the property names of the anonymous type matter here, so an empty URL and a
            // zero id are enough.
            var t = GetRouteValuesWithRedirect("", 0).GetType();

            var pi = Array.Find(
                t.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance), pr =>
                {
                    return string.CompareOrdinal(pr.Name, RET_PARAM_NAME) == 0;
                });
            if (pi != null)
            {
                return pi.Name;
            }

            // Thrown when the anonymous route object no longer has a member named exactly "ret".
            throw new ApplicationException($"Object of {t.Name} type should contain {RET_PARAM_NAME}property!");
        }

        public static bool IsRedirectionNeeded(System.Web.HttpRequestBase request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // True when the query string has no ret value or only whitespace.
            return string.IsNullOrWhiteSpace(request.QueryString[RedirectUrlParamName]);
        }

        public static object GetRouteValuesWithRedirect<TId>(string redirectUrl, TId id = default(TId), bool withParams = false)
        {
            // Array ids are never put in route values and always get the ret-only shape.
            return !withParams || typeof(TId).IsArray ? (new
            {
                ret = redirectUrl
            }) : new
            {
                ret = redirectUrl,
                id
            };
        }

        private static bool TryGetTempRedirect(Controller controller, out string redirectUrl)
        {
            // The flag only marks that the ret in the request is temporary; AddTempRedirect must
            // have set it earlier in the flow.
            if (IsControllerHasTempRedirect(controller.TempData))
            {
                // Если вернулись с диалога авторизации, берем изначальный ret из параметров запроса
                redirectUrl = GetRequestParam(controller.Request, RedirectUrlParamName);
                if (redirectUrl != null)
                {
                    return true;
                }

                // если нет, значит переход по ссылке с временным ret (т.е. продолжили без авторизации, временный ret становится постоянным) - надо убрать признак временного ret
                RemoveTempRedirect(controller.TempData);
                return false;
            }

            redirectUrl = null;
            return false;
        }

        private static bool IsControllerHasTempRedirect(TempDataDictionary tempData)
        {
            // A missing key reads as false.
            return (bool?)tempData[RedirectUrlParamName] ?? false;
        }

        public static void AddTempRedirect(TempDataDictionary tempData)
        {
            if (tempData == null)
            {
                throw new ArgumentNullException(nameof(tempData));
            }

            // Add throws if the flag is already set, so it has to be removed before it is set
            // again.
            tempData.Add(RedirectUrlParamName, true);
        }

        public static void RemoveTempRedirect(TempDataDictionary tempData)
        {
            if (tempData == null)
            {
                throw new ArgumentNullException(nameof(tempData));
            }

            tempData.Remove(RedirectUrlParamName);
        }

        public static string GetRedirect(Controller controller, string controllerForDefaultIndexAction = null)
        {
            if (controller == null)
            {
                throw new ArgumentNullException(nameof(controller));
            }

            // если мы вернулись на страницу с входта, то берем ret из переменных запроса
            if (TryGetTempRedirect(controller, out var retUrl))
            {
                // Even a temporary ret from the request is dropped in favour of the Index action
                // unless it is local.
                return IsLocalRedirectUrl(controller.Url, retUrl)
                       ? retUrl
                       : GetDefaultIndexActionUrl(controller.Url, controllerForDefaultIndexAction);
            }

            var request = controller.Request;
            var url = controller.Url;

            string historyRet = null;
            var refererUrlQuery = request?.UrlReferrer?.Query;
            if (refererUrlQuery != null)
            {
                // в запросе ищем ret и берем его значение (может быть в quory или формате ajax)
                historyRet =
                    refererUrlQuery.Split('?', '&')
                                   .FirstOrDefault(s => s.StartsWith($"{RET_PARAM_NAME}=", StringComparison.InvariantCulture))
                                  ?.Split('=')
                                   .LastOrDefault();
            }

            // Ajax requests use only the referrer's ret; a null historyRet stays null and falls
            // through to the Index action in the final check.
            var ret = request.IsAjaxRequest()
                      ? System.Web.HttpUtility.UrlDecode(historyRet)
                      : GetRequestParam(request, RET_REQUEST_PARAM_NAME) // Для текущего контроллера
                        ?? GetRequestParam(request, RedirectUrlParamName) // Если redirect прокинут из другого контроллера
                        ?? GetCurrentRequestUrl(request) // Для базового контроллера
                        ?? GetDefaultIndexActionUrl(url, controllerForDefaultIndexAction); //// Дефолтный вариант - последняя запомненная страница списка

            // Order matters: the history is merged first, and the log-on check then sees the final
            // URL.
            ret = GetUrlWithHistory(request, controller.ViewBag, ret);
            ret = GetRedirectForRedirectedFromLogOn(url, ret, controllerForDefaultIndexAction);

            // A null ret fails the length test because null <= 1900 is false, so it also ends up
            // at the Index action.
            return ret?.Length <= LENGTH_LIMIT && IsLocalRedirectUrl(url, ret)
                   ? ret
                   : GetDefaultIndexActionUrl(url, controllerForDefaultIndexAction);
        }

        private static bool IsLocalRedirectUrl(UrlHelper url, string redirectUrl)
        {
            return url != null && url.IsLocalUrl(redirectUrl);
        }

        private static string GetRequestParam(System.Web.HttpRequestBase request, string paramName)
        {
            return request.QueryString[paramName] ?? request.Form[paramName];
        }

        private static string GetUrlWithHistory(System.Web.HttpRequestBase request, dynamic viewBag, string url)
        {
            var navHistory = GetRequestParam(request, HISTORY_PARAM_NAME);
            var retParam = GetRequestParam(request, RedirectUrlParamName);

            // После перехода из диалога, сохраняем список предыдущих переходов (без него не работает возврат на первое окно при отмене навигации с диалога)
            if (string.IsNullOrWhiteSpace(navHistory))
            {
                return url;
            }

            viewBag.NavigationHistoryUrl = navHistory;

            // берем первый url из списка переходов, если это не параметр ret
            if (string.IsNullOrWhiteSpace(retParam))
            {
                // With no ret in the request, the first URL saved in the history becomes the
                // target and the rest of the history travels with it.
                return GetRedirectUrlWithHistoryList(navHistory);
            }

            // если url для редиректа еще не содержит параметра >> historyRet <<  и есть сохраненный history - добавляем его, тогда будет работать навигация по вложенным окнам диалогов (из диалога выбора строки вызывается еще окно диалога (м.б. это паттерн при работе с документами - выбрали представительство в первом диалоге, контактное лицо - во втором)
            return url != null && url.IndexOf(HISTORY_PARAM_NAME, StringComparison.InvariantCulture) <= 0
                   ? GetUrlWithHistoryParam(url, navHistory)
                   : url;
        }

        private static string GetRedirectUrlWithHistoryList(string historyList)
        {
            // если список переходов содержит хотя бы один разделитель, то берем первый url
            const string sep = "___";
            var list = historyList.Split(new string[] { sep }, StringSplitOptions.None);
            // For "a___b___c" this gives a?historyRet=b___c, so each step back removes one entry.
            // A single entry is returned as it is.
            return list.Length == 1 ? historyList : GetUrlWithHistoryParam(list[0], historyList.Substring(historyList.IndexOf(sep, StringComparison.InvariantCulture) + sep.Length));
        }

        private static string GetUrlWithHistoryParam(string url, string navHistory)
        {
            // navHistory is appended without URL encoding.
            return url.IndexOf("?", StringComparison.InvariantCulture) < 0
                   ? $"{url}?{HISTORY_PARAM_NAME}={navHistory}"
                   : $"{url}&{HISTORY_PARAM_NAME}={navHistory}";
        }

        private static string GetCurrentRequestUrl(System.Web.HttpRequestBase request)
        {
            return request.UrlReferrer?.PathAndQuery;
        }

        private static string GetDefaultIndexActionUrl(UrlHelper url, string controllerForDefaultIndexAction = null)
        {
            return url?.Action("Index", string.IsNullOrWhiteSpace(controllerForDefaultIndexAction)
                                        ? null
                                        : controllerForDefaultIndexAction.TrimEnd(nameof(Controller)));
        }

        private static string GetRedirectForRedirectedFromLogOn(UrlHelper url, string returl, string controllerForDefaultIndexAction = null)
        {
            // The log-on page's own address (the site's or an area's) sends the user to Index; a ret that is only part of it
            // (/administration/user) is kept. Here controllerForDefaultIndexAction is used without a null check.
            return !string.IsNullOrWhiteSpace(returl) && url?.Action("LogOn", "UserAccount")
                                                            .EndsWith(returl, StringComparison.InvariantCulture) == true
                   ? url.Action("Index", controllerForDefaultIndexAction.TrimEnd(nameof(Controller)))
                   : returl;
        }

        #endregion Method
    }
}
