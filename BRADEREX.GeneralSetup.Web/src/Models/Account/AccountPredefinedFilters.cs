/*
 * Defines a predefined filter on accounts that keeps only those with a main IBAN identifier. Both
 * conditions test the Identifiers detail collection and are added to the filter parameters passed
 * in.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    [FilterApplicability(Id = AccountIBANFilterId)]
    public class AccountPredefinedFilters: BasePredefinedFilter<GeneralSetup.BL.Account, EntityFilterParameters>
    {
        /// <summary>
        /// The attribute on the class reads this constant, so the applicability Id and the filter
        /// share one value.
        /// </summary>
        public const string AccountIBANFilterId = "1";

        public AccountPredefinedFilters(string entityPathSuffix) :
            base(entityPathSuffix) { }


        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            // The filter code is the same resource string that the main-IBAN view uses as its
            // column caption.
            parametersFilter.Code = SR.AccountMainIban;
            // Main is compared to the text "true": bool.ToString gives "True", and
            // ToLowerInvariant turns it into "true".
            parametersFilter.AddFilterDetail<GeneralSetup.BL.Account, long, BankAccountIdentifierC, long>(e => e.Identifiers,
                d => d.Main, FilterOperator.Equal, true.ToString().ToLowerInvariant());
            // IdentifierType uses the In operator, with the Iban enum value as its only entry.
            parametersFilter.AddFilterDetail<GeneralSetup.BL.Account, long, BankAccountIdentifierC, long>(e => e.Identifiers,
                d => d.IdentifierType, FilterOperator.In, AccountIDType.Iban.ToStringEnumVal());
        }
    }
}
