/*
 * Builds the rows of a discrepancy report that compares a bank balance with a cash balance for
 * each account on each date of the filter period. The constructor picks the bank balance source
 * and the cash balance source from the filter and loads every balance the report needs up front.
 * It then adds the header and label parameters. GetMasterCollectionBase later walks the accounts
 * and asks GetModel for one row per date, and GetModel reads only the preloaded dictionaries and
 * the chosen bank balance delegate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;
using BalanceResult = MiroLin.Tech.BL.BalanceEngine.BalanceResult1;

namespace BRADEREX.Cash.BL.Reporting
{
	/// <summary>
	/// Выходной модели no data-driven отчета 'Discrepancy analysis'.
	/// </summary>
	public class DiscrepancyAnalysisRptModelHelper :
			ReportModelHelper<Account2Cash, long, DiscrepancyAnalysisReportModel, CashBsdReport, CashBsdReportFileStore>
	{
		private readonly DiscrepancyAnalysisRptFilter _filter;

		private readonly IEnumerable<BankBalanceFromFile> _bankBalancesFromFile;

		/// <summary>
		/// Cash balances, looked up first by id and then by date; filled for either cash balance
		/// type.
		/// </summary>
		private readonly IReadOnlyDictionary<long, IDictionary<DateTime, MiroLin.Tech.BL.BalanceEngine.BalanceResult1>> _cashBalances;
		/// <summary>
		/// Set only when the bank balance is calculated; stays null for the file-based provider.
		/// </summary>
		private readonly IReadOnlyDictionary<long, IDictionary<DateTime, MiroLin.Tech.BL.BalanceEngine.BalanceResult1>> _calculatedBankBalances;

		/// <summary>
		/// Set only for the file-based provider and read by both GetBankBalancesFromFile and
		/// GetBankBalanceFromFile.
		/// </summary>
		private readonly IDictionary<long, IEnumerable<string>> _ibansByAccount;

		private readonly System.Globalization.CultureInfo _userCultureInfo;

		/// <summary>
		/// Chosen once in the constructor, so GetModel does not need to know which bank balance
		/// provider the filter asked for.
		/// </summary>
		private readonly Func<DateTime, Account, decimal?> _bankBalanceFunc;

		/// <summary>
		/// Fixed status set used for the treasury part of the estimated balance, instead of the
		/// statuses chosen in the filter.
		/// </summary>
		private static readonly CashFlowStatus[] _actualStatusCf =
		{
			CashFlowStatus.Actual,
			CashFlowStatus.Confirmed,
		};

		private static readonly ReconciledEntityDefStatus[] _allStatusesBnk = { ReconciledEntityDefStatus.Reconciled };

		/// <summary>
		/// The null check on filter runs after the base call, which is why that call uses the
		/// null-conditional operator.
		/// </summary>
		public DiscrepancyAnalysisRptModelHelper(DiscrepancyAnalysisRptFilter filter) : base(filter?.Accounts.AsReadOnlyCollection())
		{
			_filter = filter ?? throw new ArgumentNullException(nameof(filter));
			_userCultureInfo = IocContainer.Get<IUserLocalization>().CultureInfo;

			switch (filter.BankBalanceProvider)
			{
				case BankBalanceProvider.FileFinalBalance:
					// Must run before GetBankBalancesFromFile, which reads the IBAN lists to build
					// its query.
					_ibansByAccount = GetIBANsByAccount(MasterSource);
					_bankBalancesFromFile = GetBankBalancesFromFile();
					_bankBalanceFunc = GetBankBalanceFromFile;
					break;

				case BankBalanceProvider.CalculatedBalance:
					_calculatedBankBalances = GetCalaculatedBankBalances(MasterSource);
					_bankBalanceFunc = GetCalculatedBankBalance;
					break;

				default:
					throw new ArgumentException("Wrong filter.BankBalanceProvider", nameof(filter));
			}

			// Both balance loaders read _filter, so it has to be assigned before this point.
			switch (filter.CashBalanceType)
			{
				case CashBalanceType.Treasury:
					_cashBalances = GetCashBalancesTreasury(MasterSource);
					break;

				case CashBalanceType.EstimatedTreasury:
					_cashBalances = GetCashBalancesEstimatedTreasury(MasterSource);
					break;

				default:
					throw new ArgumentException("Wrong filter.CashBalanceType", nameof(filter));
			}

			// Runs last because it needs _filter and _userCultureInfo.
			AddParameters();
		}

		/// <summary>
		/// Adds localized label texts and the period and status values as report parameters; dates
		/// use the user's short date pattern.
		/// </summary>
		private void AddParameters()
		{
			var userCultureInfo = _userCultureInfo;

			DateTime fromDate = _filter.FromDate;
			DateTime toDate = _filter.ToDate;

			string from = fromDate.ToString(userCultureInfo.DateTimeFormat.ShortDatePattern, userCultureInfo);
			string to = toDate.ToString(userCultureInfo.DateTimeFormat.ShortDatePattern, userCultureInfo);

			Parameters.Add(new ReportParameter() {Name = "Title", Value = SR.Report_DiscrepancyAnalysisTitle});
			Parameters.Add(new ReportParameter() {Name = "Copyright", Value = SR.Report_Copyright});
			Parameters.Add(new ReportParameter() {Name = "Account", Value = SR.Report_Account});
			Parameters.Add(new ReportParameter() {Name = "AccountId", Value = SR.Report_AccountId});
			Parameters.Add(new ReportParameter() {Name = "TransactionDate", Value = SR.Report_TransactionDate});
			Parameters.Add(new ReportParameter() {Name = "BankBalance", Value = SR.Report_BankBalance});
			Parameters.Add(new ReportParameter() {Name = "CashBalance", Value = SR.Report_CashBalance});
			Parameters.Add(new ReportParameter() {Name = "Difference", Value = SR.Report_Difference});
			Parameters.Add(new ReportParameter() {Name = "Period", Value = SR.Report_Period});
			Parameters.Add(new ReportParameter() {Name = "From", Value = SR.Report_From});
			Parameters.Add(new ReportParameter() {Name = "To", Value = SR.Report_To});
			Parameters.Add(new ReportParameter() {Name = "CashFlowStatus", Value = SR.Report_CashFlowStatus});
			Parameters.Add(new ReportParameter() {Name = "NA", Value = SR.Report_NA});
			Parameters.Add(new ReportParameter() {Name = "FromValue", Value = from});
			Parameters.Add(new ReportParameter() {Name = "ToValue", Value = to});
			Parameters.Add(new ReportParameter() {Name = "CashFlowStatusValue", Value = GetStatusesString()});
		}

		/// <summary>
		/// Nothing is mapped here; GetModel fills the model properties itself.
		/// </summary>
		protected override void MapMasterProperties(IMappingExpression<Account2Cash, DiscrepancyAnalysisReportModel> map)
		{
			// empty
		}

		protected override IEnumerable<DiscrepancyAnalysisReportModel> GetMasterCollectionBase()
		{
			foreach (var acc2Cash in MasterSource)
			{
				// Entries whose master is not an Account after unproxying produce no rows.
				var acc = acc2Cash.Master.GetUnproxied() as Account;
				if (acc == null)
				{
					continue;
				}

				foreach (var model in GetRecordsByAccount(acc))
				{
					yield return model;
				}
			}
		}

		/// <summary>
		/// Returns one model for each date that FromDate.Range(ToDate) yields, in that order.
		/// </summary>
		private IEnumerable<DiscrepancyAnalysisReportModel> GetRecordsByAccount(Account acc)
		{
			var models = new List<DiscrepancyAnalysisReportModel>();
			foreach (var dateTime in _filter.FromDate.Range(_filter.ToDate))
			{
				models.Add(GetModel(dateTime, acc));
			}

			return models;
		}

		private DiscrepancyAnalysisReportModel GetModel(DateTime date, Account acc)
		{
			var model = new DiscrepancyAnalysisReportModel();
			decimal? bankBalance = _bankBalanceFunc(date, acc);

			// Both the account id and the date must be keys in the preloaded cash balances.
			decimal cashBalance = _cashBalances[acc.Id][date].Balance;

			model.AccountCode = acc.Code;
			model.AccountDescription = GetAccountDescription(acc);
			model.AccountId = GetAccountId(acc);
			model.BankDescription = GetBankDescription(acc);
			model.CompanyDescription = GetCompanyDescription(acc);
			model.TransactionDate = date.ToString(_userCultureInfo.DateTimeFormat.ShortDatePattern, _userCultureInfo);

			model.CashBalance = cashBalance;

			// A missing bank balance still gives a row: the flag is false and the balance shows as
			// 0.
			model.IsBankBalanceAvailable = bankBalance != null;
			model.BankBalance = bankBalance ?? 0;

			// Bank minus cash, for example 1000 − 950 = 50; with no bank balance and cash 950 the
			// difference is −950.
			model.Difference = (bankBalance ?? 0) - cashBalance;
			model.DecimalsNumber = acc.Currency.DecimalsNumber;

			return model;
		}

		private static string GetAccountDescription(Account acc)
		{
			return acc.Code + " / " + acc.Description;
		}

		private static string GetBankDescription(Account acc)
		{
			return acc.Branch.Bank.Code + " / " + acc.Branch.Bank.Description;
		}

		private static string GetCompanyDescription(Account acc)
		{
			return acc.AccOwner.Code + " / " + acc.AccOwner.Description;
		}

		/// <summary>
		/// Takes the main identifier of IBAN type; if there is none, or no identifier list, the
		/// localized "not set" text is used.
		/// </summary>
		private static string GetAccountId(Account acc)
		{
			string id = acc.Identifiers?.FirstOrDefault(i => i.Main && i.IdentifierType == AccountIDType.Iban)?.Value;
			return id ?? SR.Report_AccountIdIsNotSet;
		}

		/// <summary>
		/// Joins the captions of the filter's statuses with ", "; an empty selection gives an empty
		/// string.
		/// </summary>
		private string GetStatusesString()
		{
			if (_filter.CashFlowStatuses.Count == 0)
			{
				return string.Empty;
			}

			var sb = PooledStringBuilder.Get(512);
			foreach (var cashFlowStatus in _filter.CashFlowStatuses)
			{
				sb.Append(cashFlowStatus.GetEnumElementCaption());
				sb.Append(", ");
			}

			// Every caption is followed by ", ", so the text ends with "A, B, " and the trailing
			// separator is trimmed to give "A, B".
			return sb.GetStringAndRelease().TrimEnd(", ");
		}

		/// <summary>
		/// Keyed by the Account2Cash entry's Id and holds every identifier value of the account,
		/// whatever its type; the Select stays lazy.
		/// </summary>
		private static IDictionary<long, IEnumerable<string>> GetIBANsByAccount(IEnumerable<Account2Cash> accounts)
		{
			return accounts.Where(x => x.Master.GetUnproxied() is Account).ToDictionary(k => k.Id,
				v => ((Account) v.Master.GetUnproxied()).Identifiers.Select(x => x.Value));
		}

		private decimal? GetCalculatedBankBalance(DateTime date, Account acc)
		{
			return _calculatedBankBalances[acc.Id][date].Balance;
		}

		/// <summary>
		/// Returns null when the account has no IBAN list or no file balance for that exact date
		/// and time.
		/// </summary>
		private decimal? GetBankBalanceFromFile(DateTime date, Account acc)
		{
			if (!_ibansByAccount.TryGetValue(acc.Id, out var ibans))
			{
				return null;
			}

			decimal? closingBalanceAmount = null;

			// Filters the already loaded statements in memory, matching any of the account's
			// identifiers and the exact date.
			var balancesFromFiles = _bankBalancesFromFile.Where(x => ibans.Contains(x.IBAN) && x.ClosingBalanceDateTime == date).ToList();
			if (balancesFromFiles.Count > 0)
			{
				// When several statements match, the one created last wins; for statements created
				// at 09:00 and 15:00, the 15:00 amount is used.
				closingBalanceAmount = balancesFromFiles.OrderByDescending(x => x.CreationDateTime).First().ClosingBalanceAmount;
			}

			return closingBalanceAmount;
		}

		private IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult>> GetCashBalancesTreasury(IEnumerable<Account2Cash> accounts)
		{
			return IocContainer.Get<IAccountCfBalanceRepository>().GetBalancesForPeriod(
					BalTypeCashCf.TransFlow,
					accounts.Select(x => x.Id),
					_filter.FromDate,
					_filter.ToDate,
					_filter.CashFlowStatuses.AsReadOnlyCollection(),
					true);
		}

		/// <summary>
		/// Estimated balance = treasury cash balance (Actual and Confirmed flows) + running balance
		/// of actual bank transactions.
		/// </summary>
		private IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult>> GetCashBalancesEstimatedTreasury(
			IReadOnlyCollection<Account2Cash> accounts)
		{
			var cashBalancesEstimatedTreasury =
					new Dictionary<long, IDictionary<DateTime, BalanceResult>>();

			var cashBalancesTreasury = IocContainer.Get<IAccountCfBalanceRepository>().GetBalancesForPeriod(
					BalTypeCashCf.TransFlow,
					accounts.Select(x => x.Id),
					_filter.FromDate,
					_filter.ToDate,
					_actualStatusCf,
					true);

			// Per account, maps each date to the running bank transaction balance.
			var bankBalanceOpeningDictionary = new Dictionary<long, Dictionary<DateTime, BalanceResult>>();

			var treasuryTransactionRepository = IocContainer.Get<IRepositoryExtended<BankTransaction, long>>();

			var ids = accounts.Select(a => a.Id);

			// A debit subtracts and a credit adds its amount.
			decimal SumFunc(decimal sum, BankTransaction bnkTrn) => sum + (bnkTrn.IsDebit ? -1 : 1) * bnkTrn.Amount;
			var bnkTransactions = treasuryTransactionRepository.Queryable
					.Where(x => ids.Contains(x.Account.Id)
							&& x.RecState == 0 //actuals
							&& x.TrnDate >= _filter.FromDate
							&& x.TrnDate <= _filter.ToDate)
					.ToList();

			foreach (Account2Cash account in accounts)
			{
				// Opening balance from all actual transactions before FromDate; SumFunc is a
				// delegate, not an expression, so the rows are summed in memory.
				decimal bnkBalanceOpening = treasuryTransactionRepository.Queryable
						.Where(x => x.Account.Id == account.Id
								&& x.RecState == 0 //actuals
								&& x.TrnDate < _filter.FromDate)
						.Aggregate(0M, SumFunc);

				var dateToBalance = new Dictionary<DateTime, BalanceResult>();

				// Running balance: with an opening of 100 and a day with a credit of 40 and a
				// debit of 15, that day and the following days start from 125.
				foreach (DateTime date in _filter.FromDate.Range(_filter.ToDate))
				{
					decimal amount = bnkTransactions
							.Where(x => x.Account.Id == account.Id && x.TrnDate == date)
							.Aggregate(0M, SumFunc);

					bnkBalanceOpening += amount;

					dateToBalance.Add(date, new BalanceResult {Balance = bnkBalanceOpening});
				}

				bankBalanceOpeningDictionary.Add(account.Id, dateToBalance);
			}

			foreach (var account in accounts)
			{
				long accId = account.Id;

				IDictionary<DateTime, BalanceResult> cashBalanceOpeningOneAccount = cashBalancesTreasury[accId];
				Dictionary<DateTime, BalanceResult> bankBalanceOpeningOneAccount = bankBalanceOpeningDictionary[accId];

				// Pairs entries by position and takes the date from the treasury side, so both
				// dictionaries must list the same dates in the same order. For example, treasury
				// 1000 plus bank 125 gives 1125.
				var summarized = cashBalanceOpeningOneAccount.Zip(bankBalanceOpeningOneAccount,
					(cashBal, bankBal) => new KeyValuePair<DateTime, BalanceResult>(cashBal.Key, new BalanceResult {Balance = cashBal.Value.Balance + bankBal.Value.Balance}));

				cashBalancesEstimatedTreasury.Add(accId, summarized.ToDictionary(k => k.Key, v => v.Value));
			}


			return cashBalancesEstimatedTreasury;
		}

		/// <summary>
		/// Bank balances for the period, counting only reconciled items.
		/// </summary>
		private IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult>> GetCalaculatedBankBalances(
			IEnumerable<Account2Cash> accounts)
		{
			return IocContainer.Get<IAccountBnkBalanceRepository>().GetBalancesForPeriod(
					BalTypeCashBnk.TransTp,
					accounts.Select(x => x.Id),
					_filter.FromDate,
					_filter.ToDate,
					_allStatusesBnk,
					true);
		}

		/// <summary>
		/// Loads once all file statements for the collected IBANs that have an amount, a credit
		/// indicator and a closing date within the period, inclusive at both ends.
		/// </summary>
		private IReadOnlyCollection<BankBalanceFromFile> GetBankBalancesFromFile()
		{
			IEnumerable<string> ibans = _ibansByAccount.Values.SelectMany(x => x);

			// A credit indicator of false makes the amount negative: 500 becomes −500.
			var bankBalancesFromFile = from bnkFlStm in IocContainer.Get<IRepository<BnkFileStatement, long>>().Queryable
				where ibans.Contains(bnkFlStm.IBANAccountId) && bnkFlStm.ClosingBalanceAmount != null &&
						bnkFlStm.ClosingBalanceCreditIndicator != null && bnkFlStm.ClosingBalanceDateTime != null &&
						bnkFlStm.ClosingBalanceDateTime >= _filter.FromDate && bnkFlStm.ClosingBalanceDateTime <= _filter.ToDate
				select new BankBalanceFromFile
				       {
					       IBAN = bnkFlStm.IBANAccountId,
					       ClosingBalanceAmount =
							       bnkFlStm.ClosingBalanceCreditIndicator.Value
									       ? bnkFlStm.ClosingBalanceAmount.Value
									       : bnkFlStm.ClosingBalanceAmount.Value * -1,
					       ClosingBalanceDateTime = bnkFlStm.ClosingBalanceDateTime.Value,
					       CreationDateTime = bnkFlStm.CreationDateTime
				       };

			return bankBalancesFromFile.ToList();
		}

		/// <summary>
		/// Projection of one file statement, with the closing balance already signed.
		/// </summary>
		private class BankBalanceFromFile
		{
			public string IBAN { get; set; }

			public decimal ClosingBalanceAmount { get; set; }

			public DateTime ClosingBalanceDateTime { get; set; }

			public DateTime CreationDateTime { get; set; }
		}
	}
}
