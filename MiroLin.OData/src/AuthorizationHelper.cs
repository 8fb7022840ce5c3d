/*
 * Parses an HTTP Basic authorization value into a credential and checks it against the
 * membership's default provider. TryParseBasicAuth decodes the parameter, and ValidateCredentials
 * then passes the user name and password on.
 */
using System;
using System.Net;
using System.Text;
using MiroLin.Tech.BL.Membership;

namespace MiroLin.OData
{
    /// <summary>
    /// Basic authentication of the OData service against the users and passwords of the membership.
    /// </summary>
    public static class AuthorizationHelper
    {
        /// <summary>Reads "user:password" from the base64 parameter of a Basic scheme.</summary>
        public static bool TryParseBasicAuth(string scheme, string parameter, out NetworkCredential credentials)
        {
            credentials = null;
            // The scheme check ignores case; a null or empty parameter fails before any decoding.
            if (!string.Equals(scheme, "Basic", StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(parameter))
                return false;
            string decoded;
            try
            {
                // Invalid base64 throws FormatException, which is caught and turned into a false
                // result.
                decoded = Encoding.UTF8.GetString(Convert.FromBase64String(parameter));
            }
            catch (FormatException)
            {
                return false;
            }
            var separator = decoded.IndexOf(':');
            // A colon at index 0 would give an empty user name, and a missing colon gives -1; both
            // are rejected. Only the first colon splits, so "user:a:b" gives user "user" and
            // password "a:b".
            if (separator <= 0)
                return false;
            credentials = new NetworkCredential(decoded.Substring(0, separator), decoded.Substring(separator + 1));
            return true;
        }

        public static bool ValidateCredentials(NetworkCredential credentials, out string username)
        {
            // username is set before validation, so it holds the name even when validation fails.
            username = credentials.UserName;
            return NNMembershipProvider.DefaultProvider.ValidateUser(credentials.UserName, credentials.Password);
        }
    }
}
