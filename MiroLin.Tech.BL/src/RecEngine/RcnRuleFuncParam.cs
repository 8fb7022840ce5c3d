/*
 * Describes one parameter of a rule function: its type, its kind, a value, a property path and an
 * optional criterion flag. Its display name comes from a localization key fixed at construction.
 */
using System;
using MiroLin.BL;


namespace MiroLin.Tech.BL.RecEngine {
    public class RcnRuleFuncParam {
        public RcnRuleFuncParam() { }

        public RcnRuleFuncParam(string localizationKey) {
            LocalizationKey = localizationKey;
        }

        public string LocalizationKey { get; }

        public string Name {
            get {
                // Property-path parameters always show the placeholder "{P}", whatever their key.
                if (PType == RcnRuleFuncParamType.PropPath) return "{P}";
                return string.IsNullOrWhiteSpace(LocalizationKey) ? "" : SR.Keys_SR.GetString(LocalizationKey);
            }
        }

        public Type Type { get; set; }
        public RcnRuleFuncParamType PType { get; set; }
        public object Value { get; set; }
        public string PropPath { get; set; }
        public bool? IsCriterion { get; set; }
    }
}
