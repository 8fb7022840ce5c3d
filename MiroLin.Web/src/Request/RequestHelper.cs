/*
 * Reads request parameters with or without ASP.NET request validation, and builds base URLs for
 * SXA, SCAS and SCDTS. Validation is skipped only when the target controller action is marked
 * [ValidateInput(false)], which is found by reflection on every call. The URL helpers read
 * HttpContext.Current, so they need an active request. Each first returns its configured setting
 * from the container when non-blank, trimmed and without a trailing slash. Otherwise it derives
 * the URL from the request, forwarded headers or FCS5Client.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using MiroLin.BL;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.FCS;

namespace MiroLin.Web.Request
{
    public static class RequestHelper
    {
        /// <summary>
        /// True when any public method of the controller whose name matches the action carries
        /// ValidateInputAttribute with false. All overloads are checked and one match suffices.
        /// Without a methodName, the route's action value is used.
        /// </summary>
        public static bool IsRequestWoValidation(RequestContext context, Type controllerType, string methodName = null)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (controllerType == null)
            {
                throw new ArgumentNullException(nameof(controllerType));
            }

            if (string.IsNullOrWhiteSpace(methodName))
            {
                methodName = context.RouteData.Values["action"].ToString();
            }

            if (string.IsNullOrWhiteSpace(methodName))
            {
                return false;
            }

            var methods = controllerType.GetMethods();
            foreach (var method in methods)
            {
                // Names are compared ordinally, ignoring case as action routing does.
                if (!string.Equals(method.Name, methodName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // CustomAttributes lists attribute data declared on the method itself without
                // constructing the attributes. Attributes inherited from a base method are not
                // seen.
                var attrs = method.CustomAttributes;
                foreach (var attrData in attrs)
                {
                    if (attrData.AttributeType == typeof(ValidateInputAttribute))
                    {
                        // The first constructor argument is ValidateInputAttribute's
                        // enableValidation flag.
                        if (!(bool)attrData.ConstructorArguments[0].Value)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public static NameValueCollection GetRequestParams(HttpRequestBase request, ControllerContext controllerContext, string methodName = null)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            if (controllerContext == null)
            {
                throw new ArgumentNullException(nameof(controllerContext));
            }

            // The unvalidated branch returns query string and form values. The validated branch returns
            // Params, which also holds cookie and server values.
            if (IsRequestWoValidation(controllerContext.RequestContext, controllerContext.Controller.GetType(), methodName))
            {
                // Query values come first and form values are appended, so a key in both keeps
                // both. For example, ?a=1 with form a=2 makes values["a"] return "1,2".
                var values = new NameValueCollection(request.Unvalidated.QueryString);
                values.Add(request.Unvalidated.Form);
                return values;
            }

            return request.Params;
        }

        public static string GetRequestParam(HttpRequestBase request, ControllerContext controllerContext, string key, string methodName = null)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            if (controllerContext == null)
            {
                throw new ArgumentNullException(nameof(controllerContext));
            }

            // Each call repeats the reflection scan of IsRequestWoValidation.
            if (IsRequestWoValidation(controllerContext.RequestContext, controllerContext.Controller.GetType(), methodName))
            {
                return request.Unvalidated[key];
            }

            return request.Params[key];
        }

        public static string GetForwardedScheme()
        {
            var headers = HttpContext.Current.Request.Headers;

           
            var schemeHeaders = new[] { "X-FORWARDED-PROTO" };
           
            // Header names are compared in upper case, so any casing of X-Forwarded-Proto matches,
            // and the first such key wins.
            var protoHeader = Array.Find(headers.AllKeys, t => schemeHeaders.Contains(t.ToUpperInvariant()));

            if (protoHeader == null)
            {
                return null;
            }

            var protoValue = headers[protoHeader];

            if (string.IsNullOrEmpty(protoValue))
            {
                return null;
            }

            // Keeps only the first entry of a comma-separated list, e.g. "https, http" becomes
            // "https". A comma at position 0 is not treated as a separator, so ",https" is
            // returned whole.
            var commaPosition = protoValue.IndexOf(',');
            if (0 < commaPosition)
            {
                protoValue = protoValue.Substring(0, commaPosition);
            }

            return protoValue.Trim();
        }

        private static string GetForwardedPort()
        {
            var headers = HttpContext.Current.Request.Headers;

           
            // Matched case-insensitively. The value is returned trimmed, as text, with no comma
            // split.
            var portHeader = Array.Find(headers.AllKeys, t => t.Equals("X-Forwarded-Port", StringComparison.OrdinalIgnoreCase));

            if (portHeader == null)
            {
                return null;
            }

            var portValue = headers[portHeader];

            return string.IsNullOrEmpty(portValue) ? null : portValue.Trim();
        }

        public static string GetSXABaseUrl()
        {           
            var baseSetting = IocContainer.Get<PublicSXAUrlSetting>();

            if (!string.IsNullOrWhiteSpace(baseSetting.Value))
            {
                return baseSetting.Value.Trim().TrimEnd('/');
            }

            var url = HttpContext.Current.Request;

            var sheme = GetForwardedScheme();
            var port = GetForwardedPort();

            if (sheme == null && port == null)
            { 
                return url.Url.Scheme + "://" + url.ServerVariables["HTTP_HOST"];
            }
            
            // Forwarded values are present, so the port is cut from HTTP_HOST at its last colon,
            // e.g. "server:8080" becomes "server". The forwarded port can then replace it.
            var host = url.ServerVariables["HTTP_HOST"];
            var hostNameEnd = host.LastIndexOf(':');
            if (hostNameEnd > 0)
            {
                host = host.Substring(0, hostNameEnd);
            }

            // A forwarded port alone keeps the request's own scheme.
            sheme ??= url.Url.Scheme;

            if (port != null && !(sheme.Equals("https", StringComparison.OrdinalIgnoreCase) && port.Equals("443")
                                               || sheme.Equals("http", StringComparison.OrdinalIgnoreCase) && port.Equals("80")))
            {
                host += ":" + port;
            }

            return sheme + "://" + host;
        }

        public static string GetSXAInternalUrl()
        {
            var baseSetting = IocContainer.Get<InternalSXAUrlSetting>();
            if (!string.IsNullOrWhiteSpace(baseSetting.Value))
            {
                return baseSetting.Value.Trim().TrimEnd('/');
            }

            var url = HttpContext.Current.Request;
            var sheme = url.IsSecureConnection ? "https" : "http";
            var port = url.ServerVariables["SERVER_PORT"];
            return sheme + "://localhost:" + port;
        }

        /// <summary>
        /// A non-blank PublicSCSUrlSetting wins. Otherwise the scheme comes from an absolute public
        /// SXA setting, then the forwarded scheme, then the request. FCS5Client then supplies the
        /// server URL for that scheme, and a null or non-absolute result yields an empty string.
        /// </summary>
        public static string GetSCASBaseUrl()
        {
            var scsSetting = IocContainer.Get<PublicSCSUrlSetting>();
            if (!string.IsNullOrWhiteSpace(scsSetting.Value))
            {
                return scsSetting.Value.Trim().TrimEnd('/');
            }

            var sxaSetting = IocContainer.Get<PublicSXAUrlSetting>();
            Uri sxaSettingURL = null;

            string sheme;
            if (!string.IsNullOrWhiteSpace(sxaSetting.Value) && Uri.TryCreate(sxaSetting.Value, UriKind.Absolute, out sxaSettingURL))
            {                
                sheme = sxaSettingURL.Scheme;
            }
            else
            {                
                var forwardedScheme = GetForwardedScheme();
                if (forwardedScheme != null)
                {                    
                    sheme = forwardedScheme;
                }
                else
                {                   
                    sheme = HttpContext.Current.Request.Url.Scheme;
                }
            }          
           
            var serverUrl = FCS5Client.GetSCASServerURL(sheme);
            if (serverUrl == null || !Uri.TryCreate(serverUrl, UriKind.Absolute, out var res))
            {
                return String.Empty;
            }

            if (res.Host == "localhost")
            {
                //for settings with scheme and port (baseSetting)
                var host = sxaSettingURL?.Host ?? HttpContext.Current.Request.ServerVariables["HTTP_HOST"];                
                var hostNameEnd = host.LastIndexOf(':');
                if (hostNameEnd > 0)
                {
                    host = host.Substring(0, hostNameEnd);
                }

                if (host != "localhost")
                {
                    res = new UriBuilder(res) { Host = host }.Uri;
                }
            }
            var scheme = res.GetLeftPart(UriPartial.Scheme); 
            var hostAndPort = res.GetComponents(UriComponents.HostAndPort, UriFormat.Unescaped);
            return scheme + hostAndPort;
        }

        /// <summary>
        /// Same steps as GetSCASBaseUrl, but asks FCS5Client for the SCDTS server URL. A non-blank
        /// PublicSCSUrlSetting is returned by both.
        /// </summary>
        public static string GetSCDTSBaseUrl()
        {
            var scsSetting = IocContainer.Get<PublicSCSUrlSetting>();
            if (!string.IsNullOrWhiteSpace(scsSetting.Value))
            {
                return scsSetting.Value.Trim().TrimEnd('/');
            }

            var sxaSetting = IocContainer.Get<PublicSXAUrlSetting>();
            Uri sxaSettingURL = null;

            string sheme;
            if (!string.IsNullOrWhiteSpace(sxaSetting.Value) && Uri.TryCreate(sxaSetting.Value, UriKind.Absolute, out sxaSettingURL))
            {
                sheme = sxaSettingURL.Scheme;
            }
            else
            {
                var forwardedScheme = GetForwardedScheme();
                if (forwardedScheme != null)
                {
                    sheme = forwardedScheme;
                }
                else
                {
                    sheme = HttpContext.Current.Request.Url.Scheme;
                }
            }

            var serverUrl = FCS5Client.GetSCDTSServerURL(sheme);
            if (serverUrl == null || !Uri.TryCreate(serverUrl, UriKind.Absolute, out var res))
            {
                return String.Empty;
            }

            if (res.Host == "localhost")
            {
                //for settings with scheme and port (baseSetting)
                var host = sxaSettingURL?.Host ?? HttpContext.Current.Request.ServerVariables["HTTP_HOST"];
                var hostNameEnd = host.LastIndexOf(':');
                if (hostNameEnd > 0)
                {
                    host = host.Substring(0, hostNameEnd);
                }

                if (host != "localhost")
                {
                    res = new UriBuilder(res) { Host = host }.Uri;
                }
            }
            var scheme = res.GetLeftPart(UriPartial.Scheme);
            var hostAndPort = res.GetComponents(UriComponents.HostAndPort, UriFormat.Unescaped);
            return scheme + hostAndPort;
        }

        /// <summary>
        /// Only the exact, case-sensitive value "true" counts, so a null collection or "True" gives
        /// false.
        /// </summary>
        public static bool IsFrameRequest(NameValueCollection queryString)
        {
             return queryString?.Get("isFrameRequest") == "true";
        }
    }
}
