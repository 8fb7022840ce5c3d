/*
 * Enforces HTTP Basic authentication on each non-batch Web API request before it reaches later
 * handlers. SendAsync delegates to AuthFailedWithResult, which parses and validates the
 * Authorization header. On success it attaches a GenericPrincipal to the request context, stores
 * the matching user in the container's user session, and the request continues. On any failure the
 * request is short-circuited with a 401 response carrying a Basic challenge. OPTIONS requests pass
 * without credentials.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Results;
using MiroLin.BL;
using MiroLin.OData;
using MiroLin.Tech.BL.Users;

namespace ALRIMEX.OData.Main.MessageHandlers
{
    public class AuthenticationMessageHandler : DelegatingHandler
    {
        private static readonly AuthenticationHeaderValue[] _challenge = new[] { new AuthenticationHeaderValue("Basic") };

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (request.IsBatchRequest())
            {
                return base.SendAsync(request, cancellationToken);
            }

            if (!AuthFailedWithResult(request, out var result))
            {
                return base.SendAsync(request, cancellationToken);
            }

            return result.ExecuteAsync(cancellationToken);
        }

        /// <summary>
        /// Returns true only when the caller must stop and execute result; false means continue,
        /// and result may then be null.
        /// </summary>
        public static bool AuthFailedWithResult(HttpRequestMessage request, out IHttpActionResult result)
        {
            if(request == null) throw new ArgumentNullException(nameof(request));

            result = default;

            AuthenticationHeaderValue authorization = request.Headers.Authorization;

            // An OkResult is built for OPTIONS, such as a CORS preflight, but false is returned,
            // so SendAsync ignores it and forwards the request unauthenticated.
            if (request.Method == HttpMethod.Options)
            {
                result = new OkResult(request);
                return false;
            }

            if (authorization == null)
            {
                return Failed(request, out result);
            }

            if (!AuthorizationHelper.TryParseBasicAuth(authorization.Scheme, authorization.Parameter, out var basicCredentials))
            {
                return Failed(request, out result);
            }

            if (!AuthorizationHelper.ValidateCredentials(basicCredentials, out var username))
            {
                return Failed(request, out result);
            }

            GenericIdentity identity = new GenericIdentity(username);

            // Roles are default (null), so the principal belongs to no role.
            request.GetRequestContext().Principal = new GenericPrincipal(identity, default);

            SetLoggedUser(username);

            return false;
        }

        private static bool Failed(HttpRequestMessage request, out IHttpActionResult result)
        {
            result = new UnauthorizedResult(_challenge, request);
            return true;
        }

        /// <summary>
        /// ByCode is called with false as its second argument, and whatever it returns becomes the
        /// session's current user.
        /// </summary>
        private static void SetLoggedUser(string user)
        {
            var userSession = IocContainer.Get<IUserSession>();
            var currentUser = IocContainer.Get<IUserRepository>().ByCode(user, false);

            userSession.CurrentUser = currentUser;
        }
    }
}
