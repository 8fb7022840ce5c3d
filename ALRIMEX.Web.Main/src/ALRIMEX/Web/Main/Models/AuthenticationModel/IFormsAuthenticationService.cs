/*
 * Signs a user in, with optional persistent cookie and user data, and out.
 */
namespace ALRIMEX.Web.Main.Models.AuthenticationModel
{
	public interface IFormsAuthenticationService
	{
		void SignIn(string userName, bool createPersistentCookie, string userData);

		void SignOut();
	}
}
