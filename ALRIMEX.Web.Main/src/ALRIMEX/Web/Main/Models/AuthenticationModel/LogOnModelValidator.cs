/*
 * Requires both the user name and the password of a LogOnModel to be non-null and non-empty.
 */
using MiroLin.BL.Validation;
using System.ComponentModel.DataAnnotations;
using System.Web;


namespace ALRIMEX.Web.Main.Models.AuthenticationModel {
	public class LogOnModelValidator : ValidationDefEx<LogOnModel> {
		public LogOnModelValidator() {
			this.Define(x => x.UserName).NotNullableAndNotEmpty();
			this.Define(x => x.Password).NotNullableAndNotEmpty();
		}
	}
}
