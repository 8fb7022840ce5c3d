// A stand-in for the Sage ID single sign-on client: no Sage ID service is reachable here, so nobody is signed in to
// it, every registration, password change or unregistration is refused (null / false) and no identity is found.
using System;

namespace SageId
{
    public sealed class SageIdHelper : IDisposable
    {
        public SageIdHelper(object owner)
        {
        }

        /// <summary>E-mail of the Sage ID signed in in this session: none.</summary>
        public string CurrentSageIdSSOSessionEmail => null;

        /// <summary>Address of the dialog that maps an existing Sage ID, returning to routeValues; null: refused.</summary>
        public string RegisterExisting(object routeValues) => null;

        public string RegisterExistingResultEmail(string id) => null;

        /// <summary>Address of the dialog that creates a Sage ID, returning to routeValues; null: refused.</summary>
        public string RegisterNew(object routeValues, bool signIn) => null;

        public string RegisterNewResultEmail(string id) => null;

        /// <summary>Address of the password change dialog, returning to routeValues; null: refused.</summary>
        public string ChangePassword(object routeValues) => null;

        public void ChangePasswordResult(string id)
        {
        }

        /// <summary>Identity of the Sage ID with this e-mail; null: the look-up failed.</summary>
        public Guid? GetIdentityId(string email) => null;

        public bool Unregister(Guid identityId) => false;

        public void SignOutCurrentSageIdSession()
        {
        }

        public void Dispose()
        {
        }
    }
}
