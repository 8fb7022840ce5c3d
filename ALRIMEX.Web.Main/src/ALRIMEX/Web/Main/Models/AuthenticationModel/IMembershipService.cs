namespace ALRIMEX.Web.Main.Models.AuthenticationModel
{
	using Microsoft.AspNet.Identity;

	/// <summary>
	/// User validation and account management, built on ASP.NET Identity results.
	/// </summary>
	public interface IMembershipService
	{
		int MinPasswordLength { get; }

		/// <summary>
		/// On success, braderexUserName returns the resolved user name. On failure, errorMessage returns
		/// the reason.
		/// </summary>
		bool ValidateUser(string userName, string password, bool isXcsWebToken, out string braderexUserName, out string errorMessage);

		IdentityResult CreateUser(string userName, string password, string email);

		bool ChangePassword(string userName, string oldPassword, string newPassword);

		bool IsRoleGranted(string userName, string roleName);
	}
}
