using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    /// <summary>
    /// The banking service's sign-in data: the user, workgroup and password of the tenant's settings (the password in
    /// its encrypted file) and the tokens got for a user at a sign-in server. TryGetAuthToken names the user and server
    /// that SetToken then stores a token for, until ReleaseToken.
    /// </summary>
    internal static class DTSServiceAuthData
    {
        private static readonly object _lock = new object();
        private static readonly Dictionary<(string user, string url), string> _tokens = new Dictionary<(string, string), string>();
        [System.ThreadStatic] private static string _pendingUrl;

        public static AuthData AuthanticationData { get; } = new AuthData();

        internal sealed class AuthData
        {
            private bool? _isOverrideDefault;
            private string _user;
            private string _workgroup;

            public bool? IsOverrideDefault => _isOverrideDefault ??= IocContainer.Get<CashXCSCfgIsOverrideDefaultSettings>().Value;
            public string User => _user ??= IocContainer.Get<CashXCSCfgUserNameSettings>().Value;
            public string Workgroup => _workgroup ??= IocContainer.Get<CashXCSCfgPayFormatWorkgroupSettings>().Value;

            /// <summary>Makes the next read take the settings again.</summary>
            public void ClearCachedUser()
            {
                _isOverrideDefault = null;
                _user = null;
                _workgroup = null;
            }
        }

        /// <summary>The password kept (encrypted) in the file the password setting points at; empty when none is set.</summary>
        public static string GetPassword()
        {
            var value = IocContainer.Get<CashXCSCfgPasswordSettings>().Value;
            if (!long.TryParse(value, out var fileId))
                return value ?? string.Empty;
            var file = IocContainer.Get<IRepository<AttachedFileStore, long>>().Get(fileId);
            return file == null ? string.Empty : System.Text.Encoding.UTF8.GetString(file.GetContentPrepared());
        }

        public static bool TryGetAuthToken(string userName, string url, out string token)
        {
            lock (_lock)
            {
                _pendingUrl = url;
                return _tokens.TryGetValue((userName, url), out token) && !string.IsNullOrEmpty(token);
            }
        }

        /// <summary>Stores the user's token for the server named last; a null token forgets the user's tokens.</summary>
        public static void SetToken(string userName, string token)
        {
            lock (_lock)
            {
                if (token == null)
                {
                    foreach (var key in new List<(string user, string url)>(_tokens.Keys))
                        if (key.user == userName)
                            _tokens.Remove(key);
                    return;
                }
                _tokens[(userName, _pendingUrl)] = token;
            }
        }

        public static void ReleaseToken() => _pendingUrl = null;

        /// <summary>Whether a token is kept for the user of the settings.</summary>
        public static bool IsTokenSet()
        {
            var user = AuthanticationData.User;
            lock (_lock)
            {
                foreach (var key in _tokens.Keys)
                    if (key.user == user)
                        return true;
            }
            return false;
        }
    }
}
