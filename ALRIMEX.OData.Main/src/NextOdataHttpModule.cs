/*
 * Authenticates SignalR requests, which carry credentials in an auth_token query parameter rather
 * than an Authorization header. Hooked to the application's AuthenticateRequest event, it only
 * handles paths equal to /signalr or under /signalr/, splits the token into scheme and data and
 * validates them as Basic credentials. On success it sets HttpContext.Current.User to a principal
 * for that user name.
 */
using System;
using System.Security.Principal;
using System.Web;
using MiroLin.OData;

namespace ALRIMEX.OData.Main
{
    public class NextOdataHttpModule : IHttpModule
    {
        private const string AUTH_TOKEN = "auth_token";
        private const string SIGNALR_MAP_ID = "/signalr";

        public void Dispose() { }

        public void Init(HttpApplication context)
        {
            if(context == null) throw new ArgumentNullException(nameof(context));

            context.AuthenticateRequest += OnApplicationAuthenticateRequest;
        }

        private void OnApplicationAuthenticateRequest(object sender, EventArgs e)
        {
            HttpRequest request = HttpContext.Current.Request;

            string path = request.FilePath;
            // The ordinal prefix check includes the trailing slash, so a path such as /signalrX is
            // not treated as SignalR.
            if (string.IsNullOrEmpty(path) || (path != SIGNALR_MAP_ID && !path.StartsWith(SIGNALR_MAP_ID + "/", StringComparison.Ordinal)))
                return;

            string authToken = request.QueryString[AUTH_TOKEN];
            // A missing token, or one not made of exactly two space-separated parts, throws and
            // fails the request; credentials that fail to parse or validate just return and leave
            // the user unset.
            if (string.IsNullOrEmpty(authToken)) throw new ArgumentNullException(nameof(authToken), $"{AUTH_TOKEN} send before hub was created");

            string[] schemeWithToken = authToken.Split(' ');
            if (schemeWithToken.Length != 2) throw new FormatException($"{AUTH_TOKEN} should have auth type and token data");

            if (!AuthorizationHelper.TryParseBasicAuth(schemeWithToken[0], schemeWithToken[1], out var basicCredentials))
                return;

            if (!AuthorizationHelper.ValidateCredentials(basicCredentials, out var username))
                return;

            GenericPrincipal principal = new GenericPrincipal(new GenericIdentity(username), null);

            HttpContext.Current.User = principal;
        }
    }
}
