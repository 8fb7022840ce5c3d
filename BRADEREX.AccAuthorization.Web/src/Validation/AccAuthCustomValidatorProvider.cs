/*
 * Maps the two amount attributes to client validation rules, each carrying the attribute's message
 * localized for the given language id and its own ValidationType string.
 */
using System;
using BRADEREX.AccAuthorization.BL;

namespace BRADEREX.AccAuthorization.Web.Validation
{
    public class AccAuthCustomValidatorProvider : ALRIMEX.Web.Main.Models.Validation.ICustomValidatorProvider
    {
        public const string LIMIT_MAX_REQUIRED = "limitMaxRequired";
        public const string LIMIT_MIN_COMPARE = "limitMinCompare";

        public void AddRules(ALRIMEX.Web.Main.Models.Validation.RuleEmitterList<NHibernate.Validator.Engine.IRuleArgs> list)
        {
            // A null list throws rather than silently registering no rules.
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            // Only the attribute and the language id shape the rule; the two discarded arguments
            // are ignored.
            list.AddSingle<AmountRequireAttribute>((x, _, __, lid) => new System.Web.Mvc.ModelClientValidationRule
            {
                ErrorMessage = x.GetLocalizedMessage(lid),
                ValidationType = LIMIT_MAX_REQUIRED
            });
            
            list.AddSingle<AmountCompareAttribute>((x, _, __, lid) => new System.Web.Mvc.ModelClientValidationRule
            {
                ErrorMessage = x.GetLocalizedMessage(lid),
                ValidationType = LIMIT_MIN_COMPARE
            });
        }
    }
}
