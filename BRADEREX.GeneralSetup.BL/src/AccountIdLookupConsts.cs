/*
 * Declares the lookup policy values for account-identifier fields and a lazily built table of
 * named lookup parameters. Each entry is keyed by a resource-member name and holds its value type,
 * default value and localized label. Three boolean switches default to "true", and the two policy
 * entries default to Match.
 */
using MiroLin.Tech.BL.ExportImport;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.GeneralSetup.BL
{
    public static class AccountIdLookupConsts
    {
        /// <summary>
        /// The enum is stored as a byte, and each Display attribute takes its label from the SR
        /// resource member that has the same name.
        /// </summary>
        public enum AccountIdFieldLookupPolicy : byte
        {
            [Display(ResourceType = typeof(SR), Name = nameof(Match))]
            Match = 0,

            [Display(ResourceType = typeof(SR), Name = nameof(Ignore))]
            Ignore = 1,

            [Display(ResourceType = typeof(SR), Name = nameof(Absent))]
            Absent = 2,
        }

        
        /// <summary>
        /// Each constant holds the name of an SR member rather than its localized text, so the keys
        /// stay the same in every culture.
        /// </summary>
        public const string LOOK_FOR_IBAN_STR = nameof(SR.LookForIban);
        public const string LOOK_FOR_LOCAL_STR = nameof(SR.LookForLocal);
        public const string LOOK_FOR_FREE_FORM_STR = nameof(SR.LookForFreeForm);

        public const string CD_POLICY_STR = nameof(SR.CDPolicy);
        public const string NATIONAL_CD_POLICY_STR = nameof(SR.NationalCDPolicy);
        #region parameters

        /// <summary>
        /// This stays null until Parameters is first read, and later reads reuse the same
        /// dictionary.
        /// </summary>
        private static Dictionary<string, LookupParam> _params;
        /// <summary>
        /// The boolean defaults are passed as the string "true", while the policy defaults are
        /// passed as the enum value Match.
        /// </summary>
        public static IDictionary<string, LookupParam> Parameters =>
            _params ?? (_params = new Dictionary<string, LookupParam>
            {
                { LOOK_FOR_IBAN_STR, new LookupParam(LOOK_FOR_IBAN_STR, typeof(bool), "true", SR.LookForIban)},
                { LOOK_FOR_LOCAL_STR, new LookupParam(LOOK_FOR_LOCAL_STR, typeof(bool), "true", SR.LookForLocal)},
                { LOOK_FOR_FREE_FORM_STR, new LookupParam(LOOK_FOR_FREE_FORM_STR, typeof(bool), "true", SR.LookForFreeForm)},

                { CD_POLICY_STR, new LookupParam(CD_POLICY_STR, typeof(AccountIdFieldLookupPolicy), AccountIdFieldLookupPolicy.Match, SR.CDPolicy)},
                { NATIONAL_CD_POLICY_STR, new LookupParam(NATIONAL_CD_POLICY_STR, typeof(AccountIdFieldLookupPolicy), AccountIdFieldLookupPolicy.Match, SR.NationalCDPolicy)},
            });
        #endregion
    }
}
