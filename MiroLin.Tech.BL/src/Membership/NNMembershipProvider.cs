/*
 * Implements the ASP.NET membership provider over the MiroLin users. ValidateUser looks a user up
 * by code and checks the given password against the stored salted hash. The membership
 * ChangePassword loads the user inside a transaction and calls the static ChangePassword, which
 * checks the rules and the old password and writes a new hash, then stores the user. Initialize
 * reads only the minimal length from the config. Every other user-management member throws
 * NotSupportedException.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Cryptography;
using System.Web.Security;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Membership
{
    /// <summary>
    /// The membership provider the web.config names: the users are the MiroLin users, a password is kept in
    /// User.PasswordHash as a salted PBKDF2 hash ("salt:hash", both base64).
    /// </summary>
    public class NNMembershipProvider : MembershipProvider
    {
        /// <summary>
        /// IsPassword recomputes the hash with these values, and only the salt is stored with it,
        /// so changing any of them stops existing hashes from verifying.
        /// </summary>
        private const int SALT_SIZE = 16, HASH_SIZE = 32, ITERATIONS = 10000;
        /// <summary>
        /// Used when the configured provider is not an NNMembershipProvider; unless Initialize runs
        /// on it, its minimal length stays at 7.
        /// </summary>
        private static readonly NNMembershipProvider _default = new NNMembershipProvider();
        private int _minRequiredPasswordLength = 7;

        /// <summary>The provider the membership section of the config names, else this one.</summary>
        public static NNMembershipProvider DefaultProvider => System.Web.Security.Membership.Provider as NNMembershipProvider ?? _default;

        public static User GetUserByCode(string code)
        {
            // The lookup runs with functional right checks off, so it finds the user whatever the
            // current session may read; it returns null when no code matches.
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                return IocContainer.Get<IUserRepository>().Queryable.FirstOrDefault(u => u.Code == code);
        }

        /// <summary>
        /// Sets the new password on the user (saved with him) if oldPassword is his password (empty for a user without one).
        /// With checkRules the new password must have the minimal length and equal NewPassword2, else ValidationException.
        /// </summary>
        public static bool ChangePassword(EntityWithExtenders<User, int> user, string oldPassword, string newPassword, bool checkRules = true)
        {
            if (checkRules)
            {
                // A null password counts as length 0; the rules are checked before the old
                // password, so a rule violation throws even when the old password is wrong.
                if ((newPassword ?? string.Empty).Length < MembershipConfigProvider.MinRequiredPasswordLength)
                    throw new ValidationException(SR.PasswordTooShort);
                if (newPassword != user.Entity.NewPassword2)
                    throw new ValidationException(SR.PasswordsDontMatch);
            }
            // On a wrong old password the hash is left as it was and false is returned.
            if (!IsPassword(user.Entity.PasswordHash, oldPassword))
                return false;

            // A new random salt on each change makes the same password give a different stored
            // value.
            var salt = new byte[SALT_SIZE];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            // Base64 never contains ':', so IsPassword's Split yields exactly the salt and the
            // hash.
            user.Entity.PasswordHash = Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(Hash(newPassword, salt));
            // The change time is set only when the UserTechInfo extender is loaded with the user.
            if (user.Extenders.TryGetValue(typeof(UserTechInfo), out var techInfo))
                ((UserTechInfo)techInfo).LastPasswordChangedDateTime = DateTimeHelper.UtcNow;
            return true;
        }

        private static byte[] Hash(string password, byte[] salt)
        {
            using (var kdf = new Rfc2898DeriveBytes(password ?? string.Empty, salt, ITERATIONS))
                return kdf.GetBytes(HASH_SIZE);
        }

        private static bool IsPassword(string passwordHash, string password)
        {
            // A user with no stored hash matches only a null or empty password; ValidateUser
            // rejects empty passwords, so such a user cannot sign in but can set a first password
            // through ChangePassword with an empty old one.
            if (passwordHash == null)
                return string.IsNullOrEmpty(password);
            var parts = passwordHash.Split(':');
            return Hash(password, Convert.FromBase64String(parts[0])).SequenceEqual(Convert.FromBase64String(parts[1]));
        }

        public override void Initialize(string name, NameValueCollection config)
        {
            if (int.TryParse(config?["minRequiredPasswordLength"], out var minLength))
                _minRequiredPasswordLength = minLength;
            config?.Remove("minRequiredPasswordLength");
            // ProviderBase.Initialize throws on a null name, so the class name is used instead.
            base.Initialize(name ?? nameof(NNMembershipProvider), config);
        }

        public override bool ValidateUser(string username, string password)
        {
            var user = GetUserByCode(username);
            // The flags are checked before any hashing, and an empty password is refused even for
            // a user without a hash.
            return user != null && user.Active && !user.IsLocked && !string.IsNullOrEmpty(password) && IsPassword(user.PasswordHash, password);
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            var changed = false;
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                {
                    var repository = IocContainer.Get<IUserRepository>();
                    var user = repository.ByCode(username, cacheable: false);
                    if (user != null)
                        user.Entity.NewPassword2 = newPassword; // the membership call has no confirmation: its caller's form checks it
                    // False when the code matches no user or the old password is wrong; a
                    // ValidationException from the rules leaves this call through DoInTransaction.
                    changed = user != null && ChangePassword(user, oldPassword, newPassword);
                    // The user is stored only when the password was actually changed.
                    if (changed)
                        repository.Update(user);
                });
            return changed;
        }

        public override int MinRequiredPasswordLength => _minRequiredPasswordLength;
        public override MembershipPasswordFormat PasswordFormat => MembershipPasswordFormat.Hashed;
        public override string ApplicationName { get; set; }
        public override bool EnablePasswordRetrieval => false;
        public override bool EnablePasswordReset => false;
        public override bool RequiresQuestionAndAnswer => false;
        public override bool RequiresUniqueEmail => false;
        /// <summary>
        /// No failed attempts are counted here; ValidateUser only reads the user's IsLocked flag.
        /// </summary>
        public override int MaxInvalidPasswordAttempts => int.MaxValue;
        public override int PasswordAttemptWindow => 0;
        public override int MinRequiredNonAlphanumericCharacters => 0;
        public override string PasswordStrengthRegularExpression => string.Empty;

        /// <summary>
        /// This member and every one below it throw NotSupportedException, so they must not be
        /// called on this provider.
        /// </summary>
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) => throw new NotSupportedException();
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) => throw new NotSupportedException();
        public override string GetPassword(string username, string answer) => throw new NotSupportedException();
        public override string ResetPassword(string username, string answer) => throw new NotSupportedException();
        public override void UpdateUser(MembershipUser user) => throw new NotSupportedException();
        public override bool UnlockUser(string userName) => throw new NotSupportedException();
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => throw new NotSupportedException();
        public override MembershipUser GetUser(string username, bool userIsOnline) => throw new NotSupportedException();
        public override string GetUserNameByEmail(string email) => throw new NotSupportedException();
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => throw new NotSupportedException();
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override int GetNumberOfUsersOnline() => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
    }
}
