using Newtonsoft.Json;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	/// <summary>
	/// Login response; a usable Authorization token is expected only when Error is absent.
	/// </summary>
	internal class LoginResult :IResultBase<Error>
	{
		/// <summary>
		///		Gets or sets the error.
		/// </summary>
		/// <value>
		///		Error of login
		/// </value>
		[JsonProperty("error")]
		public Error Error { get; set; }


		/// <summary>
		///		Gets or sets the authorization.
		/// </summary>
		/// <value>
		///		token of authorization
		/// </value>
		[JsonProperty("authorization")]
		public string Authorization { get; set; }


		/// <summary>
		///		Gets or sets the description.
		/// </summary>
		/// <value>
		///		description of authorization
		/// </value>
		[JsonProperty("description")]
		public string Description { get; set; }


		/// <summary>
		///		Gets or sets the twofactorauth.
		/// </summary>
		/// <value>
		///		description of twofactorauth
		/// </value>
		[JsonProperty("twofactorauth")]
		public string TwoFactorAuth { get; set; }


		/// <summary>
		///		Gets or sets the fcsuser.
		/// </summary>
		/// <value>
		///		description of fcsuser
		/// </value>
		[JsonProperty("fcsuser")]
		public string FcsUser { get; set; }


		/// <summary>
		///		Gets or sets the idpurl.
		/// </summary>
		/// <value>
		///		description of idpurl
		/// </value>
		[JsonProperty("idpurl")]
		public string idpUrl { get; set; }
	}
}
