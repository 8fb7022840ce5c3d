/*
 * Extension methods that turn validation results into simpler forms; both skip results whose
 * Message is null or whitespace.
 */
using System.Collections.Generic;
using System.Linq;

using MiroLin.BL;

namespace ALRIMEX.Web.Main.Controllers
{
    public static class ValidationResultExt
    {
        public static IEnumerable<object> ToKeyValuePairs(this IEnumerable<IValidationResult> results)
        {
            return results.Where(x => !string.IsNullOrWhiteSpace(x.Message)).Select(error => new { Key = error.PropertyName, Value = error.Message });
        }

        public static string ToErrorString(this IEnumerable<IValidationResult> results)
        {
            // The separator is " ;", so messages A and B become "A ;B", and no usable messages
            // give an empty string.
            return string.Join(" ;", results.Where(x => !string.IsNullOrWhiteSpace(x.Message)).Select(error => error.Message));
        }
    }
}
