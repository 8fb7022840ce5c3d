/*
 * Signs a user in by writing an encrypted forms-authentication cookie configured from web.config's
 * authentication section plus a separate RememberMe cookie, then stamps the user's last login time
 * and binds the user to the session. The user session is read and cleared under the session
 * storage's SyncRoot lock in both SignIn and SignOut. AccountValidation turns an identity result
 * into its first error message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Configuration;
using System.Configuration;
using System.Linq;
using System.Runtime;

using MiroLin.Web.Request;

using MiroLin.BL;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.BL.WindsorTools;
using MiroLin.Tools;
using MiroLin.BL.Localization;

namespace ALRIMEX.Web.Main.Models.AuthenticationModel
{
    public class FormsAuthenticationService : IFormsAuthenticationService
    {
        private const string NULL_VALUE_ERROR = "Value cannot be null or empty."; 
        private const string NULL_COOKIE_CONFIG_ERROR = "Authentication cookie settings cannot be null or cannot have mode different from 'Forms' in web.config file";
        private const string COOKIE_CONFIG_SECTION = "system.web/authentication";
        private const string COOKIE_MODE = "Forms";

        public void SignIn(string userName, bool createPersistentCookie, string userData)
        {
            if (String.IsNullOrEmpty(userName))
            {
                throw new ArgumentException(NULL_VALUE_ERROR, "userName");
            }
            // A null userData is replaced with an empty string before it goes into the ticket.
            if (userData == null)
            {
                userData = "";
            }
            var section = (AuthenticationSection)ConfigurationManager.GetSection(COOKIE_CONFIG_SECTION);
            // Any authentication mode other than Forms stops sign-in with an ArgumentException
            // before any cookie is written.
            if (section.Mode.ToStringEnum() != COOKIE_MODE)
            {
                throw new ArgumentException(NULL_COOKIE_CONFIG_ERROR);
            }

            // The ticket runs for the configured forms timeout from now; with a 30-minute timeout
            // it expires 30 minutes after sign-in.
            var ticket = new FormsAuthenticationTicket(1, userName, DateTimeHelper.Now,
                                                       DateTimeHelper.Now.AddMinutes(section.Forms.Timeout.TotalMinutes),
                                                       createPersistentCookie, userData);
            var cookie = new HttpCookie(section.Forms.Name, FormsAuthentication.Encrypt(ticket))
                         {
                             HttpOnly = true
                         };
            // The && binds tighter than ||, so the cookie is Secure when the forwarded scheme is
            // https in any case, or when the tenant forces https and the request itself is secure.
            if ("https".Equals(RequestHelper.GetForwardedScheme(), StringComparison.OrdinalIgnoreCase)
                ||
                ConfigProvider.TenantsConfig.ForceHttpsSecurity && HttpContext.Current.Request.IsSecureConnection)
            {
                cookie.Secure = true;
            }
            // Only persistent sign-ins give the auth cookie an expiry; otherwise it lives only for
            // the browser session.
            if (createPersistentCookie)
            {
                cookie.Expires = DateTimeHelper.Now.AddMinutes(section.Forms.Timeout.TotalMinutes);
            }
            HttpContext.Current.Response.Cookies.Add(cookie);

            // RememberMe holds "True" or "False" and gets the timeout expiry whether or not the
            // sign-in is persistent.
            var cookieRememberMe = new HttpCookie("RememberMe", createPersistentCookie.ToString())
                       {
                           Expires = DateTimeHelper.Now.AddMinutes(section.Forms.Timeout.TotalMinutes)
                       };
            HttpContext.Current.Response.Cookies.Add(cookieRememberMe);

            EntityWithExtenders<User, int> user;
            IEntityExtender uTi;
            IUserSession session;
            bool isCurrentUser;
            // Under the lock, a session user whose code matches userName ordinally is reused;
            // otherwise the user is loaded by code without caching.
            lock (IocContainer.Get<IMvcSessionStorage>().SyncRoot)
            {
                session = IocContainer.Get<IUserSession>();
                var cur = session.CurrentUser;
                isCurrentUser = cur != null && String.CompareOrdinal(cur.Entity.Code, userName) == 0;
                user = isCurrentUser ? cur : IocContainer.Get<IUserRepository>().ByCode(userName, cacheable: false);
            }

            // With no user or no UserTechInfo extender, sign-in ends here with the cookies already
            // written and the session unchanged.
            if (user == null)
                return; //  дальше, кажется как-то нехорошо сыпать ошибками. 

            if (!user.Extenders.TryGetValue(typeof(UserTechInfo), out uTi))
                return;

            var utr = IocContainer.Get<IRepository<UserTechInfo, int>>();

            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    // For the current session user the tech info is reloaded inside the
                    // transaction before stamping; a freshly loaded user's extender is used as is.
                    uTi = isCurrentUser ? utr.Get(((UserTechInfo)uTi).Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations) : (UserTechInfo)uTi;
                    ((UserTechInfo)uTi).LastLoginDateTime = DateTimeHelper.UtcNow;
                    utr.Update(uTi);
                }
            });

            // Only a newly loaded user is put into the session, after the login time is saved.
            if (!isCurrentUser)
                session.CurrentUser = user;
        }

        public void SignOut()
        {
            FormsAuthentication.SignOut();
            lock (IocContainer.Get<IMvcSessionStorage>().SyncRoot)
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
            }
        }
    }

    public static class AccountValidation
    {
        /// <summary>
        /// Returns the first error message, or null when the result has none.
        /// </summary>
        public static string ErrorCodeToString(Microsoft.AspNet.Identity.IdentityResult createStatus)
        {
            if (createStatus == null)
            {
                throw new ArgumentNullException("createStatus");
            }
            return createStatus.Errors.FirstOrDefault();
        }        
    }
}
