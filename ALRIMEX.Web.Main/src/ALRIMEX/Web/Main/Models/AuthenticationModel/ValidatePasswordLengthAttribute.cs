/*
 * Validates that a string property or field is at least as long as the minimum password length
 * from the membership configuration. Its error message names the member and that minimum.
 */
namespace ALRIMEX.Web.Main.Models.AuthenticationModel {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Globalization;
    using System.Web.Mvc;

    using MiroLin.Tech.BL.Membership;
    using MiroLin.Tools;

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed partial class ValidatePasswordLengthAttribute : ValidationAttribute, IClientValidatable {
        const string DEFAULT_ERROR_MESSAGE = "'{0}' must be at least {1} characters long.";

        readonly int _minCharacters = MembershipConfigProvider.MinRequiredPasswordLength;

        public ValidatePasswordLengthAttribute() : base(DEFAULT_ERROR_MESSAGE) {
        }

        public override string FormatErrorMessage(string name) {
            return string.Format(CultureInfo.CurrentCulture, this.ErrorMessageString, name, this._minCharacters.ToStringInvariant());
        }

        public override bool IsValid(object value) {
            var valueAsString = value as string;

            // Null and non-string values fail, so a missing password is rejected too; with a
            // minimum of 6, "abcdef" passes and "abcde" fails.
            return (valueAsString != null && (valueAsString.Length >= this._minCharacters)) ;
        }
    }
}
