/*
 * Describes a function that rules can use. It holds the function's code, the property type it
 * accepts, its return type, its parameters, an SQL pattern and a detection regex. Its display name
 * is looked up from a localization key that is fixed at construction. CreateClone copies the
 * function through the shared mapper.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;


namespace MiroLin.Tech.BL.RecEngine {
    public class RcnRuleFunc {
        public RcnRuleFunc() { }

        public RcnRuleFunc(
            string localizationKey) {
            LocalizationKey = localizationKey;
        }

        public string Code { get; set; }
        public Type AcceptPropType { get; set; }
        public string FuncTypeStr { get; set; }
        public bool IsForFilterOnly { get; set; }
        public string ReturnTypeStr { get; set; }
        /// <summary>
        /// A blank key gives an empty name without a resource lookup.
        /// </summary>
        public string Name => string.IsNullOrWhiteSpace(LocalizationKey) ? "" : SR.Keys_SR.GetString(LocalizationKey);
        public Type RetType { get; set; }
        public IList<RcnRuleFuncParam> Params { get; set; }
        public string SQLPattern { get; set; }
        public string DetectRegEx { get; set; }
        public bool IsFree { get; set; }

        public RcnRuleFunc CreateClone() {
            // LocalizationKey has no setter, so it is passed to the constructor. The mapper then
            // copies the remaining properties from this instance.
            var clone = new RcnRuleFunc(LocalizationKey);
            IocContainer.Get<IMapperHelper>().GlobalMapper.Map(this, clone);
            return clone;
        }

        public string LocalizationKey { get; }
    }
}
