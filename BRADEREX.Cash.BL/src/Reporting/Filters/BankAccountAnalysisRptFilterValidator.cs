/*
 * Validates the bank account analysis report filter. The constructor registers non-null rules for
 * the report currency, reference currency and quotation place. It also adds an initial-balance
 * date rule, a conditional To Date rule and a tagged premiums rule, and the ConfigureEntities
 * override adds the entity-selection rule. Each instance rule records its errors against a
 * property through the validation context and returns false. The multi-check rules keep checking
 * after a failure, so one pass can report several missing fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Reporting.Filters
{
    /// <summary>
    /// Represents Bank Account Analysis report validator.
    /// </summary>
    public class BankAccountAnalysisRptFilterValidator : IntervalDateReportFilterValidator<BankAccountAnalysisRptFilter, Account2Cash, BankAccountAnalysisRptRights>
    {
        /// <summary>
        /// Tag attached to the premiums rule, exposed so other code can name that rule by the same
        /// string.
        /// </summary>
        public static string GeneratePremiumsTag => "GeneratePremiums";

        /// <summary>
        /// Initializes a new instance of the <see cref="BankAccountAnalysisRptFilterValidator" /> class.
        /// </summary>
        public BankAccountAnalysisRptFilterValidator()
        {
            Define(e => e.RptCcy).NotNullable();
            Define(e => e.RefCcy).NotNullable();
            Define(e => e.QuotationPlace).NotNullable();

            // Compares the report dates with the initial balance date of the accounts that the
            // filter's selection resolves to.
            ValidateInstance.By(IsDateMoreThanInitBalDate);
            ValidateInstance.By((filter, validationContext) =>
            {
                // To Date is required only for the Standard period provider; any other provider
                // passes this rule even with a null formula.
                if (filter.PeriodProvider == OptionProvider.Standard && filter.ToDateFormula == null)
                {
                    validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(
                        string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.ToDate),
                        x => x.ToDateFormula);
                    return false;
                }
                return true;
            });

            // Premium flow codes are checked only through this tagged rule, so the untagged rules
            // above never report them.
            ValidateInstance.By(ValidatePremiumsOptions).WithTags(GeneratePremiumsTag);
        }

        protected override void ConfigureEntities()
        {
            ValidateInstance.By((filter, validationContext) =>
            {
                var isValid = true;
                // With a selection present, the list matching SelectBy must be non-empty. With no
                // selection, one general error is added without a property.
                if (filter.IsAtLeastOneEntitySelected())
                {
                    switch (filter.SelectBy)
                    {
                        case SelectBy.Accounts:
                            isValid = IsEntitiesValid(
                                filter.Accounts,
                                validationContext,
                                x => x.Accounts);
                            break;
                        case SelectBy.Banks:
                            isValid = IsEntitiesValid(
                                filter.Banks,
                                validationContext,
                                x => x.Banks);
                            break;
                        case SelectBy.Companies:
                            isValid = IsEntitiesValid(
                                filter.Companies,
                                validationContext,
                                x => x.Companies);
                            break;
                        case SelectBy.Currencies:
                            isValid = IsEntitiesValid(
                                filter.Currencies,
                                validationContext,
                                x => x.Currencies);
                            // Selecting by currencies with Entity grouping also needs an account
                            // for terms. The Total grouping check below covers the other grouping,
                            // so at most one AcTrm error is added.
                            if (filter.GroupingType == GroupingType.Entity && !IsAccountForTermsValid(filter, validationContext, SR.ValidationErrAccForTermsByCcy))
                                isValid = false;
                            break;
                        default:
                            // A SelectBy value outside the four handled cases throws instead of
                            // returning a validation failure.
                            throw new ArgumentException("Unknown entity");
                    }
                }
                else
                {
                    validationContext.AddInvalid(SR.ValidationErrSelectAtLeastOneEntity);
                    isValid = false;
                }

                // Runs whatever the selection result, so an empty selection with Total grouping
                // and no AcTrm yields two errors.
                if (filter.GroupingType == GroupingType.Total && !IsAccountForTermsValid(filter, validationContext, SR.ValidationErrAccForTermsByTotal))
                {
                    isValid = false;
                }

                return isValid;
            });
        }

        /// <summary>
        /// The override is empty, so this validator adds no To Date formula rule here. The
        /// conditional rule in the constructor takes its place.
        /// </summary>
        protected override void ConfigureToDateFormulaValidation()
        {
        }

        private bool ValidatePremiumsOptions(BankAccountAnalysisRptFilter filter, IConstraintValidatorContext validationContext)
        {
            var isValid = true;

            // A posting mode other than TBAA or Separated adds no errors and passes. For example,
            // Separated with Reworking set, RwCCd filled and RwDCd null adds one error on RwDCd
            // and returns false.
            switch (filter.PostingMode)
            {
                case PostingMode.TBAA:
                    // TBAA requires both transfer codes regardless of any premium flag.
                    if (filter.TCrCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.DebitFlowCode), x => x.TCrCd);
                        isValid = false;
                    }

                    if (filter.TDbCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.CreditFlowCode), x => x.TDbCd);
                        isValid = false;
                    }
                    break;

                case PostingMode.Separated:
                    // In Separated mode each premium flag requires only its own flow code. Unset
                    // flags leave their codes unchecked.
                    if (filter.CreditInterest && filter.CICd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.CICd);
                        isValid = false;
                    }

                    if (filter.DebitInterest && filter.DICd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.DICd);
                        isValid = false;
                    }

                    if (filter.HighestOverdraftFee && filter.HOFCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.HOFCd);
                        isValid = false;
                    }

                    if (filter.NotUsedFee && filter.NUDCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.NUDCd);
                        isValid = false;
                    }

                    if (filter.AccountManagementFee && filter.AMFCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.AMFCd);
                        isValid = false;
                    }

                    if (filter.Commissions && filter.ComCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.ComCd);
                        isValid = false;
                    }

                    if (filter.Reworking && filter.RwCCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.RwCCd);
                        isValid = false;
                    }

                    // Reworking, ReworkingAnticipation and Anticipation each need two codes,
                    // checked separately so each missing one gets its own error.
                    if (filter.Reworking && filter.RwDCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.RwDCd);
                        isValid = false;
                    }

                    if (filter.ReworkingAnticipation && filter.RwACCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.RwACCd);
                        isValid = false;
                    }

                    if (filter.ReworkingAnticipation && filter.RwADCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.RwADCd);
                        isValid = false;
                    }

                    if (filter.Anticipation && filter.AntCCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.AntCCd);
                        isValid = false;
                    }

                    if (filter.Anticipation && filter.AntDCd == null)
                    {
                        validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(string.Format(Cult.Inv(), SR.ValidationErrPropRequired, SR.FlowCode), x => x.AntDCd);
                        isValid = false;
                    }
                    break;
            }

            return isValid;
        }

        /// <summary>The set of the current selection must hold at least one entity.</summary>
        private static bool IsEntitiesValid<T>(ICollection<T> entities, IConstraintValidatorContext validationContext, Expression<Func<BankAccountAnalysisRptFilter, object>> property)
        {
            // A null list and an empty list are treated alike, and the error is attached to the
            // given property.
            if (entities != null && entities.Count > 0) return true;

            validationContext.AddInvalid(SR.ValidationErrSelectAtLeastOneEntity, property);
            return false;
        }

        private static bool IsAccountForTermsValid(BankAccountAnalysisRptFilter filter, IConstraintValidatorContext validationContext, string message)
        {
            // A non-null AcTrm satisfies the rule. Otherwise the caller-chosen message is attached
            // to AcTrm.
            if (filter.AcTrm != null) return true;

            validationContext.AddInvalid<BankAccountAnalysisRptFilter, object>(message, x => x.AcTrm);
            return false;
        }

        /// <summary>
        /// The repositories are resolved from the container on each call rather than held by the
        /// validator.
        /// </summary>
        private bool IsDateMoreThanInitBalDate(BankAccountAnalysisRptFilter filter, IConstraintValidatorContext validationContext)
        {
            var balanceRepo = IocContainer.Get<IAccountCfBalanceRepository>();
            var accounts = IocContainer.Get<IAccount2CashRepository>().GetByEntities(filter.GetEntities());
            // No resolved accounts means there is no balance date to compare, so the rule passes.
            if (accounts.Count == 0)
            {
                return true;
            }

            // One account uses the single-account helper. Two or more use the any-account variant,
            // and both receive the same date lookup passing true.
            if (accounts.Count == 1)
            {
                return ReportDateValidatorHelper.IsDateMoreThanInitBalDate(accounts.Select(x => x.Master), filter, validationContext, id => balanceRepo.GetInitialBalanceDate(id, true));
            }

            return ReportDateValidatorHelper.IsDateMoreThanInitBalDateForAnyAccount(accounts.Select(x => x.Master), filter, validationContext, id => balanceRepo.GetInitialBalanceDate(id, true));
        }
    }
}
