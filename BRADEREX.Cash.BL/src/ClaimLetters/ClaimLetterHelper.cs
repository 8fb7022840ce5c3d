/*
 * Builds claim letters for bank transactions whose discrepancy, as judged by an
 * IDiscrepancyProvider for TDiscrepancy, has been communicated but is not appropriate. The
 * constructor gets that provider from the IoC container and loads the main contact of every bank
 * branch involved. It also registers localized labels, the letter date and the derived helper's
 * Subject and FirstPhrase as report parameters. GetMasterCollectionBase asks the provider about
 * each transaction and passes only the flagged ones to MapToLetterModel. MapToLetterModel turns
 * each one into a ClaimLetterModel row for the ClaimLetterTemplate report, adding text from the
 * optional ClaimText delegate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.ClaimLetters
{
    public abstract class ClaimLetterHelper<TDiscrepancy> : ReportModelHelper<BankTransaction, long, ClaimLetterModel, CashBsdReport, CashBsdReportFileStore> where TDiscrepancy : IDiscrepancy
    {
        /// <summary>
        /// Main branch contacts for the accounts in the source transactions. They are loaded once
        /// in the constructor so that MapToLetterModel can find them without running another query
        /// per letter.
        /// </summary>
        private readonly IEnumerable<BankBranchContact> _bankBranchContacts;
        private readonly IDiscrepancyProvider<TDiscrepancy> _discrepancyProvider;

        /// <summary>
        /// Optional text built from each discrepancy and stored in the model's ClaimText. When it
        /// is left null, as the commission helper leaves it, the model's ClaimText is null. It is
        /// read only when models are built, so a derived constructor may set it after the base
        /// constructor has run.
        /// </summary>
        protected Func<TDiscrepancy, string> ClaimText { get; set; }

        /// <summary>
        /// Read inside the base constructor, before the derived constructor body runs. Overrides
        /// must therefore not depend on state that the derived constructor sets.
        /// </summary>
        protected abstract string Subject { get; }
        protected abstract string FirstPhrase { get; }

        protected ClaimLetterHelper(IReadOnlyCollection<BankTransaction> bankTransactions) : base(bankTransactions)
        {
            _discrepancyProvider = IocContainer.Get<IDiscrepancyProvider<TDiscrepancy>>();

            // Distinct branch ids across all transactions. Every transaction's account must
            // resolve through GetAccount to an account with a non-null Branch, or this line
            // throws.
            var branchIds = bankTransactions.Select(x => x.Account.GetAccount().Branch.Id).Distinct();
            // Keeps only contacts flagged Main. A branch with no main contact gets null contact
            // names in its letters, and if several are flagged, MapToLetterModel uses the first
            // one found.
            _bankBranchContacts = IocContainer.Get<IRepository<BankBranchContact, long>>().Queryable.Where(x => branchIds.Contains(x.Branch.Id) && x.Main).ToList();

            // Fixed labels for the template, read from localized resources when the helper is
            // constructed.
            Parameters.Add(new ReportParameter
            {
                Name = "DearPhrase",
                Value = SR.DearPhrase
            });
            Parameters.Add(new ReportParameter
            {
                Name = "Subject",
                Value = SR.Subject
            });
            Parameters.Add(new ReportParameter
            {
                Name = "Contact",
                Value = GeneralSetup.BL.SR.Contact
            });
            Parameters.Add(new ReportParameter
            {
                Name = "Phone",
                Value = GeneralSetup.BL.SR.Phone
            });
            Parameters.Add(new ReportParameter
            {
                Name = "To",
                Value = SR.To
            });
            Parameters.Add(new ReportParameter
            {
                Name = "AccountNumber",
                Value = SR.AccountNumber
            });
            Parameters.Add(new ReportParameter
            {
                Name = "TransactionAmount",
                Value = SR.TrnAmount
            });
            Parameters.Add(new ReportParameter
            {
                Name = "CountervalueAmount",
                Value = SR.Amount
            });
            Parameters.Add(new ReportParameter
            {
                Name = "Description",
                Value = SR.Description
            });
            Parameters.Add(new ReportParameter
            {
                Name = "TransactionDate",
                Value = SR.TrnDate
            });
            Parameters.Add(new ReportParameter
            {
                Name = "ValueDate",
                Value = SR.ValueDate
            });
            Parameters.Add(new ReportParameter
            {
                Name = "Reference",
                Value = SR.Reference
            });
            Parameters.Add(new ReportParameter
            {
                Name = "LastPhrase",
                Value = SR.LastPhrase
            });
            Parameters.Add(new ReportParameter
            {
                Name = "SincerelyYoursPhrase",
                Value = SR.SincerelyYoursPhrase
            });
            // The letter date is the current user's time, formatted with the user's short date
            // format when the helper is created, not when the report is rendered.
            Parameters.Add(new ReportParameter
            {
                Name = "Date",
                Value = DateTimeHelper.CurrentUserNow.ToString(UserCultureLocalizationHelper.ShortDateFormat)
            });

            // These values come from the derived helper; see the note on Subject about constructor
            // order.
            Parameters.Add(new ReportParameter
            {
                Name = "SubjectValue",
                Value = Subject
            });
            Parameters.Add(new ReportParameter
            {
                Name = "FirstPhrase",
                Value = FirstPhrase
            });
        }

        public Stream GetReportStream(OutputFormat format)
        {
            // Same name as ClaimLetterModel.TEMPLATE_NAME.
            return GetReportStream("ClaimLetterTemplate", format);
        }

        /// <summary>
        /// Adds no mapping configuration, because GetMasterCollectionBase builds every model
        /// through MapToLetterModel.
        /// </summary>
        protected override void MapMasterProperties(IMappingExpression<BankTransaction, ClaimLetterModel> map)
        {
        }

        /// <summary>
        /// Lazy iterator: the provider is queried for each transaction as the sequence is
        /// enumerated, and enumerating the sequence a second time queries it again.
        /// </summary>
        protected override IEnumerable<ClaimLetterModel> GetMasterCollectionBase()
        {
            foreach (var bankTransaction in MasterSource)
            {
                var discrepancy = _discrepancyProvider.GetDiscrepancy(bankTransaction);
                // A letter is produced only when both sides communicated a value and the values
                // disagree. For example, a commission discrepancy of Exempted against NotExempted
                // qualifies, while one with either side NotCommunicated is skipped even if the two
                // differ.
                if (!discrepancy.IsAppropriate && discrepancy.IsCommunicated)
                {
                    yield return MapToLetterModel(bankTransaction, discrepancy);
                }
            }
        }

        protected ClaimLetterModel MapToLetterModel(BankTransaction bankTransaction, TDiscrepancy discrepancy)
        {
            if (bankTransaction == null) throw new ArgumentNullException("bankTransaction");

            // Most nested lookups use null-conditional access, so missing addresses, contacts or
            // identifiers leave those fields null. The account, branch, AccOwner and both
            // currencies, however, must be present.
            var account = bankTransaction.Account.GetAccount();
            var bankBranch = account.Branch;
            var branchContact = _bankBranchContacts.FirstOrDefault(x => x.Branch.Id == bankBranch.Id)?.Contact;
            var accountOwnerCompany = account.AccOwner;

            // Dates become strings in the user's short date format. AccountNumber is the value of
            // the main IBAN identifier, or null if there is none, and Reference carries the cheque
            // number.
            var model = new ClaimLetterModel
            {
                //Bank TRN properties
                TransactionAmount = bankTransaction.TrnAmount,
                ContervalueAmount = bankTransaction.Amount,
                TransactionDate = bankTransaction.TrnDate.ToString(UserCultureLocalizationHelper.ShortDateFormat),
                ValueDate = bankTransaction.ValueDate.ToString(UserCultureLocalizationHelper.ShortDateFormat),
                TransactionCurrencyCode = bankTransaction.TrnCurrency.Id,
                ContervalueCurrencyCode = bankTransaction.CntrvCurrency.Id,
                Description = bankTransaction.Description,
                AccountCode = account.Code,
                AccountNumber = account.Identifiers?.GetMain(x => x.IdentifierType == AccountIDType.Iban)?.Value,
                Reference = bankTransaction.ChequeNB,
                //Company contact properties
                CompanyCode = accountOwnerCompany.Code,
                CompanyDescription = accountOwnerCompany.Description,
                CompanyAddressLine1 = accountOwnerCompany.Addresses?.GetMain()?.Addr?.Line1,
                CompanyAddressLine2 = accountOwnerCompany.Addresses?.GetMain()?.Addr?.Line2,
                CompanyContactTitle = accountOwnerCompany.Contact?.JobTitle,
                CompanyContactSuffix = accountOwnerCompany.Contact?.Person?.Suffix,
                CompanyContactLastName = accountOwnerCompany.Contact?.Person?.Last,
                CompanyContactDepartment = accountOwnerCompany.Contact?.Department,
                CompanyContactPhone = accountOwnerCompany.Contact?.Phones?.GetMain()?.Phone,
                CompanyContactNetAdress = accountOwnerCompany.Contact?.NetAddresses?.GetMain()?.Address,
                //Branch contact properties
                BranchCode = bankBranch.Code,
                BranchDescription = bankBranch.Description,
                BranchAddressLine1 = bankBranch.Addresses?.GetMain()?.Addr?.Line1,
                BranchAddressLine2 = bankBranch.Addresses?.GetMain()?.Addr?.Line2,
                BranchContactFirstName = branchContact?.Person?.First,
                BranchContactLastName = branchContact?.Person?.Last,
                ClaimText = ClaimText?.Invoke(discrepancy)
            };

            return model;
        }
    }
}
