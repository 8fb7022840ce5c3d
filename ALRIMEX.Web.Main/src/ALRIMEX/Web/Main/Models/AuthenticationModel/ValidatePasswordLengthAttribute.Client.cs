namespace ALRIMEX.Web.Main.Models.AuthenticationModel {
    using System.Collections.Generic;
    using System.Web.Mvc;

    public sealed partial class ValidatePasswordLengthAttribute {
        /// <summary>The same minimum checked in the browser, as a string length rule with no maximum.</summary>
        public IEnumerable<ModelClientValidationRule> GetClientValidationRules(ModelMetadata metadata, ControllerContext context) {
            yield return new ModelClientValidationStringLengthRule(this.FormatErrorMessage(metadata.GetDisplayName()), this._minCharacters, int.MaxValue);
        }
    }
}
