using MiroLin.BL;
using System;
using System.Collections.Generic;
using System.Text;

namespace BRADEREX.Reconciliation.BL
{
    public class RcnValidationMessageLocalizer : IValidationMessageLocalizer
    {
        /// <summary>
        /// Maps validation error codes to resource keys. Lookup is case-sensitive, so a code
        /// differing only in case is treated as unknown.
        /// </summary>
        private readonly Dictionary<string, string> _validationErrorCodesMapCol =
            new Dictionary<string, string>{
                {"criterionNameUnique","CriteriaNameIsUnique" }
            };
        public string GetLocalizedValidationMessage(string resource, Type entityType, string propertyName, bool calculated)
        {
            if (!_validationErrorCodesMapCol.ContainsKey(resource))
            {
                // RcnValidationMessageLocalizer doesn't know this message nor property name. return null so other localizerfactory could handle this message
                return null;
            }
            // The message text comes from the mapped resource key, never from the raw code.
            return SR.Keys_SR.GetString(_validationErrorCodesMapCol[resource]);
        }
    }
}
