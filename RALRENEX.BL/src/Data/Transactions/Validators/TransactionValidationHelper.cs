/*
 * Static checks, each covering one part of a transaction. On every failed rule a check sets the
 * caller's isValid flag to false and registers a message against a property on the validation
 * context. Nothing here sets isValid back to true, so a caller can run several checks in a row on
 * one flag and collect every error in a single pass. The rules cover the financial line's limits
 * on currency, type, company and counterparty; broken interest periods measured against the
 * transaction dates; interco account pairs checked against a chart; per-side account presence and
 * ownership; and distinct participants. Each method first throws ArgumentNullException for its
 * required null arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;
using JetBrains.Annotations;
using NHibernate;
using NHibernate.Context;
using NHibernate.Linq;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Data.Transactions.Validators
{
    public static class TransactionValidationHelper
    {
        /// <summary>
        /// Checks the transaction against the limits of its financial line. The checks are
        /// independent, so one call can report currency, type, company and counterparty errors
        /// together.
        /// </summary>
        public static void ValidateFinancialLine<TTrn, TSetup>([JetBrains.Annotations.NotNull] TTrn trn, IConstraintValidatorContext validationContext, ref bool isValid)
			where TTrn : BaseTransactionDI, ITrnWithSetup<TSetup> where TSetup : TransactionSetup, new()
        {
	        if (trn == null) throw new ArgumentNullException(nameof(trn));
	        if (validationContext == null) throw new ArgumentNullException(nameof(validationContext));

	        // A transaction without a financial line has nothing to match, so the method returns
	        // and leaves isValid as it was.
	        if (trn.FinancialLine == null) return;
	        var fl = trn.FinancialLine;
	        // fla supplies the allowed transaction types, companies and counterparties, plus the
	        // All* flags that switch each of those restrictions off.
	        var fla = fl.FinancialLine;

			// проверяем валюту (для простых конвертаций валюта трн может отличаться от валюты ФЛ)
			if (!trn.Properties.FinLineConversion && trn.Properties.TrnCcy?.Id != fl.Currency.Id)
			{
				isValid = false;
				validationContext.AddInvalid<TTrn, string>(SR.ErrorTrnCcyMustBeEqualToFinLineCcy, a => a.Properties.TrnCcy.Id);
			}

			// проверяем тип транзакции
			if (!fla.AllTrnTypes && !fla.TrnTypes.Select(x => x.Id).Contains(trn.GeneralInfo.Type.Id))
			{
				isValid = false;
				validationContext.AddInvalid<TTrn, int>(
					string.Format(SR.ErrorTrnTypeNotCorrespondToFinLine, trn.GeneralInfo.Type.Code), a => a.GeneralInfo.Type.Id);
			}

			// проверяем компанию
			if (!fla.AllCompanies && !fla.Companies.Select(x => x.Id).Contains(trn.Participants.Company.Id))
			{
				isValid = false;
				validationContext.AddInvalid<TTrn, int>(
					string.Format(SR.ErrorCompanyNotCorrespondToFinLine, trn.Participants.Company.Master.Code),
					a => a.Participants.Company.Id);
			}

			// проверяем контрагента с банком/филиалом
			var cntrp = trn.Participants.Counterparty;
			// A bank counterparty must be exactly the single CounterpartyBank. A branch passes if
			// it is listed or if AllCounterparties is set. Any other party type always passes.
			// AllCounterparties affects only the branch case.
			bool cpOk;
			if (cntrp.Master.PartyType == PartyType.Bank) cpOk = fla.CounterpartyBank.Id == cntrp.Id;
			else if (cntrp.Master.PartyType == PartyType.BankBranch)
				cpOk = fla.CounterpartyBranches.Select(x => x.Id).Contains(cntrp.Id) || fla.AllCounterparties;
			else cpOk = true;

			if (!cpOk)
			{
				isValid = false;
				validationContext.AddInvalid<TTrn, int>(
					string.Format(SR.ErrorCounterpartyNotCorrespondToFinLine, trn.Participants.Counterparty.Master.Code),
					a => a.Participants.Counterparty.Id);
			}
        }

        /// <summary>
        /// Works out whether the dates leave room for a broken first or last period, then rejects
        /// each Broken* flag that the dates do not allow.
        /// </summary>
        public static void ValidateBrokenPeriods<TInterests>([JetBrains.Annotations.NotNull] TInterests interests, DateTime trnStartDate, DateTime trnEndDate, IConstraintValidatorContext validationContext, ref bool isValid)
			where TInterests : TransactionInterests
        {
            if (interests == null) throw new ArgumentNullException(nameof(interests));
	        if (validationContext == null) throw new ArgumentNullException(nameof(validationContext));

	        var monthsInPeriod = interests.MaturityDates.Periodicity.GetMonthsInPeriod();

            // Both flags start false. With Bullet periodicity they stay false, so neither broken
            // flag may be set.
            var isCurrentTypeValidFromEnd = false;
            var isCurrentTypeValidFromBeg = false;

            if (interests.MaturityDates.Periodicity != TrnPeriodicity.Bullet)
            {
                // This is the date exactly one period after the start, not a month count. If
                // FirstDate differs from it, the first period is irregular and a broken beginning
                // is allowed. For example, with monthsInPeriod 3 and a start on the 15th of month
                // 1, the expected first date is the 15th of month 4.
                var numberOfMonthsBetweenStartAndFirstDates = trnStartDate.AddMonths(monthsInPeriod);
                isCurrentTypeValidFromBeg = interests.MaturityDates.FirstDate != numberOfMonthsBetweenStartAndFirstDates;

                // Counts whole calendar months from FirstDate to the end date and ignores the
                // days. FirstDate in month 4 of one year and an end date in month 1 of the next
                // give 12 + 1 - 4 = 9.
                var fin = (trnEndDate.Year - interests.MaturityDates.FirstDate.Year) * 12 + trnEndDate.Month - interests.MaturityDates.FirstDate.Month;
                // A broken end is allowed in three cases: the beginning is already broken, the
                // month count is not a multiple of the period, or the day of month differs. In the
                // 9-month example with period 3 and equal days, none of these holds, so
                // BrokenAtEnd is rejected.
                isCurrentTypeValidFromEnd = isCurrentTypeValidFromBeg || fin % monthsInPeriod != 0 || !(trnEndDate.Day == interests.MaturityDates.FirstDate.Day);
            }

	        if (interests.BrokenAtEnd && !isCurrentTypeValidFromEnd)
	        {
		        isValid = false;
		        validationContext.AddInvalid<TInterests, bool>(SR.ErrorBrokenEndNotAvailableForSuchDates, a => a.BrokenAtEnd);
	        }

	        if (interests.BrokenAtBeginning && !isCurrentTypeValidFromBeg)
	        {
		        isValid = false;
		        validationContext.AddInvalid<TInterests, bool>(SR.ErrorBrokenBeginningNotAvailableForSuchDates, a => a.BrokenAtBeginning);
	        }
        }

        /// <summary>
        /// For each account kind checked, asks the chart for the interco accounts reachable from
        /// the company-side account along the given paths. The pair is reported when the
        /// counterparty-side account is not among them. If the lookup returns nothing, All is true
        /// and the pair is reported. Errors are registered under fixed property names rather than
        /// expressions.
        /// </summary>
        public static void ValidateChartAccounts([JetBrains.Annotations.NotNull] CommonAccountsStructure accountsCmp, [JetBrains.Annotations.NotNull] CommonAccountsStructure accountsCntrp,
            IntercoChart chart, IReadOnlyList<IReadOnlyList<Company>> paths, bool hasTaxes, bool hasFees, bool validateInitial, bool validateMaturity,
            IConstraintValidatorContext validationContext, ref bool isValid)
        {
	        if (accountsCmp == null) throw new ArgumentNullException(nameof(accountsCmp));
	        if (accountsCntrp == null) throw new ArgumentNullException(nameof(accountsCntrp));
	        if (validationContext == null) throw new ArgumentNullException(nameof(validationContext));

	        string ErrorMessage(string accPairName) => string.Format(Cult.Inv(), SR.IntercoAccountsNotConnectedByChartError, accPairName);

	        if (validateInitial)
	        {
				if (Account2DIBL.GetIntercoAccsFromChart(chart, paths, accountsCmp.Initial?.Id).All(x => x.Id != accountsCntrp.Initial?.Id))
				{
					isValid = false;
					validationContext.AddInvalid(ErrorMessage(SR.Initial), "AccountsInitial");
				}
            }
	        
            // The interest pair is checked on every call. The initial and maturity pairs depend on
            // their flags.
            if (Account2DIBL.GetIntercoAccsFromChart(chart, paths, accountsCmp.Interest?.Id).All(x => x.Id != accountsCntrp.Interest?.Id))
            {
	            isValid = false;
	            validationContext.AddInvalid(ErrorMessage(SR.Interest), "AccountsInterest");
            }

            if (validateMaturity)
            {
	            if (Account2DIBL.GetIntercoAccsFromChart(chart, paths, accountsCmp.Amortization?.Id).All(x => x.Id != accountsCntrp.Amortization?.Id))
	            {
		            isValid = false;
		            validationContext.AddInvalid(ErrorMessage(SR.Amortization), "AccountsAmortization");
	            }
            }

            // && binds tighter than ||. The tax pair is checked when hasTaxes is set, and also
            // when both sides already carry a tax account even though hasTaxes is false.
            if (hasTaxes || accountsCmp.Tax != null && accountsCntrp.Tax != null)
            {
	            if (Account2DIBL.GetIntercoAccsFromChart(chart, paths, accountsCmp.Tax?.Id).All(x => x.Id != accountsCntrp.Tax?.Id))
	            {
		            isValid = false;
		            validationContext.AddInvalid(ErrorMessage(SR.Tax), "AccountsTax");
	            }
            }

            // The fee pair uses the same rule as tax: checked when hasFees is set or when both
            // sides have a fee account.
            if (hasFees || accountsCmp.Fee != null && accountsCntrp.Fee != null)
            {
	            if (Account2DIBL.GetIntercoAccsFromChart(chart, paths, accountsCmp.Fee?.Id).All(x => x.Id != accountsCntrp.Fee?.Id))
	            {
		            isValid = false;
		            validationContext.AddInvalid(ErrorMessage(SR.Fee), "AccountsFee");
	            }
            }
        }

        /// <summary>
        /// For each required account kind, reports a mandatory-field error when the account is
        /// missing. Otherwise it reports an error when the account's master owner id differs from
        /// accOwner's id.
        /// </summary>
        public static void ValidateTransactionAccounts<TAccOwner>([JetBrains.Annotations.NotNull] CommonAccountsStructure accounts, PropertyPathInfo parentPath, EntityExtender<TAccOwner, int> accOwner,
            bool hasTaxes, bool hasFees, bool validateFinancialLine, bool validateInitial, bool validateMaturity,
            IConstraintValidatorContext validationContext, ref bool isValid)
			where TAccOwner : PartyBase
        {
	        if (accounts == null) throw new ArgumentNullException(nameof(accounts));
	        if (parentPath is null) throw new ArgumentNullException(nameof(parentPath));
	        if (validationContext == null) throw new ArgumentNullException(nameof(validationContext));

            // The localized caption of the parent property fills the container slot in each
            // mandatory message.
            var containerName = LocalizationHelper.GetLocalizedPropertyCaptionIncludeExtenderInfo(
				parentPath.PropertyEntityType, 
				parentPath.PropertyType, 
				parentPath.PropertyName);

	        string MandatoryMessage(string accName) => string.Format(Cult.Inv(), MiroLin.Tech.BL.SR.FieldOfEntityIsMandatoryError, accName, containerName);

	        // Errors attach to the full path from the root. A parent path "X" gives keys such as
	        // "X.Initial".
	        var basePath = parentPath.PropertyPathFromRoot + ".";

	        if (validateInitial)
	        {
				if (accounts.Initial == null)
				{
					isValid = false;
					validationContext.AddInvalid(MandatoryMessage(SR.InitialAccount), basePath + "Initial");
				}
				else
				{
					if (accounts.Initial.Master.AccOwner.Id != accOwner?.Id)
					{
						isValid = false;
						validationContext.AddInvalid(SR.ErrorInitialFlowAccsDontBelongToSideA, basePath + "Initial");
					}
				}
			}
        
	        // The interest account is required on every call, while the other kinds depend on
	        // their flags.
	        if (accounts.Interest == null)
	        {
		        isValid = false;
		        validationContext.AddInvalid(MandatoryMessage(SR.InterestAccount), basePath + "Interest");
	        }
	        else
	        {
		        if (accounts.Interest.Master.AccOwner.Id != accOwner?.Id)
		        {
			        isValid = false;
			        validationContext.AddInvalid(SR.ErrorInterestFlowAccsDontBelongToSideA, basePath + "Interest");
		        }
			}
	        
            if (validateMaturity)
            {
	            if (accounts.Amortization == null)
	            {
		            isValid = false;
		            validationContext.AddInvalid(MandatoryMessage(SR.MaturityAccount), basePath + "Amortization");
				}
	            else
	            {
		            if (accounts.Amortization.Master.AccOwner.Id != accOwner?.Id)
		            {
			            isValid = false;
			            validationContext.AddInvalid(SR.ErrorMaturityFlowAccsDontBelongToSideA, basePath + "Amortization");
		            }
	            }
            }

            // Unlike the chart check, tax and fee accounts here are checked only when their flag
            // is set. Accounts present without the flag are not examined.
            if (hasTaxes)
            {
	            if (accounts.Tax == null)
	            {
		            isValid = false;
		            validationContext.AddInvalid(MandatoryMessage(SR.TaxAcc), basePath + "Tax");
				}
	            else
	            {
		            if (accounts.Tax.Master.AccOwner.Id != accOwner?.Id)
		            {
			            isValid = false;
			            validationContext.AddInvalid(SR.ErrorTaxFlowAccsDontBelongToSideA, basePath + "Tax");
		            }
	            }
			}
            
            if (hasFees)
            {
	            if (accounts.Fee == null)
	            {
		            isValid = false;
		            validationContext.AddInvalid(MandatoryMessage(SR.FeeAcc), basePath + "Fee");

	            }
	            else
	            {
		            if (accounts.Fee.Master.AccOwner.Id != accOwner?.Id)
		            {
			            isValid = false;
			            validationContext.AddInvalid(SR.ErrorFeeFlowAccsDontBelongToSideA, basePath + "Fee");
		            }
	            }
			}
        }

		/// <summary>
		/// Rejects a company equal to the counterparty, and an intermediary equal to either side.
		/// Participants are compared by Id only. Each clash is registered on both properties
		/// involved, so both fields show the error.
		/// </summary>
		public static void ValidateParticipants<TParticipants>([JetBrains.Annotations.NotNull] TParticipants participants, IConstraintValidatorContext validationContext, ref bool isValid)
			where TParticipants : DITransactionParticipants
		{
			if (validationContext == null) throw new ArgumentNullException(nameof(validationContext));
			if (participants == null) throw new ArgumentNullException(nameof(participants));

			// The Company null check guards the Id read. The counterparty uses ?. so that a
			// missing counterparty simply does not match.
			if (participants.Company != null && participants.Company.Id == participants.Counterparty?.Id)
			{
				isValid = false;

				validationContext.AddInvalid<TParticipants, Company2DI>(SR.ErrorTheSameParticipantsInTransaction, a => a.Company);
				validationContext.AddInvalid<TParticipants, PartyBase2DI>(SR.ErrorTheSameParticipantsInTransaction, a => a.Counterparty);
			}

			// The intermediary is compared with each side separately. An intermediary equal to
			// both sides therefore produces both pairs of errors.
			if (participants.Intermediary != null)
			{
				if (participants.Company?.Id == participants.Intermediary.Id)
				{
					isValid = false;

					validationContext.AddInvalid<TParticipants, Company2DI>(SR.ErrorSideAParticipantCantBeIntermediary, a => a.Company);
					validationContext.AddInvalid<TParticipants, PartyBase2DI>(SR.ErrorSideAParticipantCantBeIntermediary, a => a.Intermediary);
				}

				if (participants.Counterparty?.Id == participants.Intermediary.Id)
				{
					isValid = false;

					validationContext.AddInvalid<TParticipants, PartyBase2DI>(SR.ErrorSideBParticipantCantBeIntermediary, a => a.Counterparty);
					validationContext.AddInvalid<TParticipants, PartyBase2DI>(SR.ErrorSideBParticipantCantBeIntermediary, a => a.Intermediary);
				}
			}
		}
    }
}
