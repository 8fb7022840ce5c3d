/*
 * Holds a precomputed set of client validation rules for one model member and hands them unchanged
 * to MVC's client validation. Its server-side Validate always returns an empty sequence, so it
 * never adds a server error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Models.Validation
{
    public class NHibernateValidatorClientValidator : ModelValidator
    {
        protected IReadOnlyCollection<ModelClientValidationRule> Rules { get; set; }

        public NHibernateValidatorClientValidator(ModelMetadata metadata, ControllerContext controllerContext,
            IReadOnlyCollection<ModelClientValidationRule> rules)
            : base(metadata, controllerContext)
        {
            // The collection is stored as passed, so GetClientValidationRules returns the caller's
            // own instance.
            Rules = rules;
        }

        public override IEnumerable<ModelClientValidationRule> GetClientValidationRules()
        {
            return Rules;
        }

        // only used for client-side validation
        public override IEnumerable<ModelValidationResult> Validate(object container)
        {
            return Enumerable.Empty<ModelValidationResult>();
        }
    }
}
