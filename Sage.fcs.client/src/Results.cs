/*
 * Plain data holders whose public fields mirror the members of server replies, so a serializer can
 * fill them by field name. Every reply type except RsaPublicKey carries an Erreur next to its
 * payload, and the user list reply reuses the public Profile and Site types directly instead of
 * internal copies.
 */
namespace Sage.fcs.client
{
    //DataContract for Serializing Data - required to serve in JSON format
    namespace Internal
    {
        /// <summary>
        /// Error block shared by the reply types; description starts as an empty string rather than
        /// null, so a reader gets a string even when nothing assigns it.
        /// </summary>
        internal class Erreur
        {
            public int number;
            public int hresult;
            public string description = "";
        }

        #region internal result classes
        /// <summary>
        /// Modulus and exponent are kept exactly as the strings received; nothing here converts
        /// them into key parameters.
        /// </summary>
        internal class RsaPublicKey
        {
            public int keysize;
            public string modulus;
            public string exponent;
        }

        internal class PublicKeyRep
        {
            public Erreur error;
            public RsaPublicKey rsapublickey;
        }

        internal class LoginRep
        {
            public Erreur error;
            public string authorization;
            public string description;
            public string twofactorauth;
            public string fcsuser;
            public string idpurl;
        }

        internal class VerifCodeRep
        {
            public Erreur error;
            public string valid;
        }

        internal class PasswordRep
        {
            public Erreur error;
            public string authorization;
            public string description;
            public string twofactorauth;
        }

        internal class PasswordByActionRep
        {
            public Erreur error;
        }

        internal class UserListRep
        {
            public Erreur error;
            public User[] users;
            public Sage.fcs.client.Public.Profile[] profiles;
            public Sage.fcs.client.Public.Site[] sites;
        }
        #endregion
    }
}
