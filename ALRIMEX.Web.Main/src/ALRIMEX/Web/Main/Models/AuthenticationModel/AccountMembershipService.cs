namespace ALRIMEX.Web.Main.Models.AuthenticationModel {
    using System;
    using System.Linq;
    using System.Web.Security;
    using Microsoft.AspNet.Identity;
    using MiroLin.Tech.BL.Membership;

    /// <summary>The membership service over the configured membership provider (NNMembershipProvider by default): the users are the MiroLin users.</summary>
    public class AccountMembershipService : IMembershipService {
        private readonly MembershipProvider _provider;

        public AccountMembershipService() : this(null) {
        }

        public AccountMembershipService(MembershipProvider provider) {
            this._provider = provider ?? NNMembershipProvider.DefaultProvider;
        }

        public int MinPasswordLength => this._provider.MinRequiredPasswordLength;

        /// <summary>
        /// Checks the user's password. This version has no service that verifies a sign-in token, so a token is refused.
        /// </summary>
        public bool ValidateUser(string userName, string password, bool isXcsWebToken, out string braderexUserName, out string errorMessage) {
            if (string.IsNullOrEmpty(userName)) throw new ArgumentException("Value cannot be null or empty.", nameof(userName));
            braderexUserName = null;
            if (isXcsWebToken || !this._provider.ValidateUser(userName, password)) {
                errorMessage = MiroLin.Tech.BL.SR.InvalidPassword;
                return false;
            }
            braderexUserName = userName;
            errorMessage = null;
            return true;
        }

        public IdentityResult CreateUser(string userName, string password, string email) {
            if (string.IsNullOrEmpty(userName)) throw new ArgumentException("Value cannot be null or empty.", nameof(userName));
            this._provider.CreateUser(userName, password, email, null, null, true, null, out var status);
            return status == MembershipCreateStatus.Success ? IdentityResult.Success : IdentityResult.Failed(status.ToString());
        }

        public bool ChangePassword(string userName, string oldPassword, string newPassword) {
            if (string.IsNullOrEmpty(userName)) throw new ArgumentException("Value cannot be null or empty.", nameof(userName));
            return this._provider.ChangePassword(userName, oldPassword, newPassword);
        }

        /// <summary>True when the user with that code has the role with that code.</summary>
        public bool IsRoleGranted(string userName, string roleName) {
            var user = NNMembershipProvider.GetUserByCode(userName);
            return user != null && user.UserRoles.Any(r => r.Code == roleName);
        }
    }
}
