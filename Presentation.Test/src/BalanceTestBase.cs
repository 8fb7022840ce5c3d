/*
 * Shared MSTest fixture for tests of cash and reconciliation balance calculations run against a
 * test database. Before each test it builds an account with cash and reconciliation extenders and
 * a linked GL account, saves them, and stores the account id in the fields used by queries and
 * cleanup. Factory helpers then build unsaved balance records, bank transactions, cash flows, and
 * bank and GL statements bound to that account, and query helpers read balances back through the
 * balance repositories. After each test, cleanup deletes dependent rows before the GL and main
 * accounts, then disposes the validation and rights-check scopes opened at setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using FastEnumUtility;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using RALRENEX.BL.Setup.Accounts;

namespace Presentation.Test
{
  /// <summary>
  /// Abstract base class. Derived test classes inherit the setup and cleanup hooks and all the
  /// helpers, and they reach the fixture state through the protected fields.
  /// </summary>
  public abstract class BalanceTestBase
  {

    protected const string BALANCE_ENGINE = "BALANCE_ENGINE";

    #region properties



    /// <summary>
    /// Every repository is resolved from the container when the instance is constructed. MSTest
    /// creates a new instance for each test method, so each test gets its own resolved set.
    /// </summary>
    protected IRepository<FlowCode, int> FlowCodesRepo { get; } = IocContainer.Get<IRepository<FlowCode, int>>();
    protected IRepository<Account, long> AccountRepo { get; } = IocContainer.Get<IRepository<Account, long>>();
    protected IRepository<GlAccount, long> GlAccRepo { get; } = IocContainer.Get<IRepository<GlAccount, long>>();
    protected IRepository<Currency, string> CurrencyRepo { get; } = IocContainer.Get<IRepository<Currency, string>>();
    protected IRepository<CashFlow, long> CashFlowRepo { get; } = IocContainer.Get<IRepository<CashFlow, long>>();
    protected IRepository<Account2Cash, long> Account2CashRepo { get; } = IocContainer.Get<IRepository<Account2Cash, long>>();
    protected IRepository<Account2Rec, long> Account4RecRepo { get; } = IocContainer.Get<IRepository<Account2Rec, long>>();

    /// <summary>
    /// Used to clear the "UsersInfo" second-level cache before each test and to run the grouped
    /// deletes in cleanup inside transactions.
    /// </summary>
    protected ISessionHelper _session = IocContainer.Get<ISessionHelper>();

    protected IRepository<BankTransaction, long> TransactionRepo { get; } = IocContainer.Get<IRepository<BankTransaction, long>>();
    /// <summary>
    /// Holds the cash-flow balance rows. GetBalancesByDate and GetBalanceCf4Period query this
    /// repository, and cleanup deletes its rows by account id.
    /// </summary>
    protected IAccountCfBalanceRepository CasCfhBalanceRepo { get; } = IocContainer.Get<IAccountCfBalanceRepository>();
    protected IAccountBnkBalanceRepository CasBnkhBalanceRepo { get; } = IocContainer.Get<IAccountBnkBalanceRepository>();

    protected IAccountBalanceRepository RecBalanceRepo { get; } = IocContainer.Get<IAccountBalanceRepository>();
    protected IRepository<BnkStatement, long> BnkStatementRepo { get; } = IocContainer.Get<IRepository<BnkStatement, long>>();
    protected IAccountBalanceGlRepository RecGlBalanceRepo { get; } = IocContainer.Get<IAccountBalanceGlRepository>();
    protected IRepository<GlStatement, long> GlStatementRepo { get; } = IocContainer.Get<IRepository<GlStatement, long>>();
    protected IRcnRcnResultBaseRepository RecResultRepo { get; } = IocContainer.Get<IRcnRcnResultBaseRepository>();
    protected ICashRcnResultBaseRepository CashResultRepo { get; } = IocContainer.Get<ICashRcnResultBaseRepository>();

    /// <summary>
    /// Default amounts for derived tests. With CalculateBalance, a 200 debit against the 1000
    /// initial balance gives 800, and a 200 credit gives 1200.
    /// </summary>
    protected decimal _initialBalance = 1000M;
    protected decimal _cashFlowAmount = 200M;
    protected decimal _secondCashFlow = 300M;
    protected bool _isDebit = true;

    protected DateTime _currentDate = DateTimeHelper.UtcToday;

    /// <summary>
    /// Built in TestInitialize. After setup it carries only the Account2Cash and Account2Rec
    /// extenders, because the DI and Auth extenders are removed.
    /// </summary>
    protected EntityWithExtenders<Account, long> _account;
    protected EntityWithExtenders<GlAccount, long> GlAccount;
    /// <summary>
    /// Both scopes are opened in TestInitialize and disposed at the very end of TestCleanup, so
    /// every save and delete in between runs under them.
    /// </summary>
    protected IOprnContextHelper _oprnContext;
    protected IDisposable _functionalRightProcessor;

    protected long _accountId;
    /// <summary>
    /// A one-element array holding _accountId. The balance queries use it as their default account
    /// filter.
    /// </summary>
    protected long[] _accountIds;

    protected EntityWithExtenders<User, int> CurrentUser;
    /// <summary>
    /// Starts with the fixture account only. Every cleanup delete filters on this list, so a
    /// derived test that adds an id here also gets that account's balances, flows, statements and
    /// the account itself removed.
    /// </summary>
    protected IList<long> _accsToDelete;

    #endregion
    #region init test
    /// <summary>
    /// Recreates the test database once for the class, before any test instance runs.
    /// </summary>
    [ClassInitialize]
    public static void BaseClassInitialize(TestContext _)
    {
      // The arguments are passed to TestSchima unchanged. Their meaning is defined by that method.
      TestSchima.ReCreateTestDB(false, true, true, "en-US");
    }

    /// <summary>
    /// The order matters. The cache is cleared and the rights-check and validation-skip scopes are
    /// opened before any repository write. The account gets its extenders before the GL account is
    /// built, because CreateGlAccWithExtenders reads the account's Account2Rec.
    /// </summary>
    [TestInitialize]
    public void TestInitialize()
    {
      _session.Clear2LCache("UsersInfo");
      _functionalRightProcessor = IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck();
      _oprnContext = IocContainer.Get<IOprnContext>().AddContext<EntityValidationContext>(EntityValidationContext.Skip);
      // Creates the account with an Account2Cash extender, adds an Account2Rec extender, and then
      // drops the Account2DI and Account2Auth extenders.
      _account = CreateAccountWithExtender<Account2Cash>();
      CreateAccountExtender<Account2Rec, EntityWithExtenders<Account, long>>(_account);
      CleanAllUnnesessaryExtenders(_account);
      // The new GlAccount2Rec extender points back at _account's Account2Rec. glExt keeps that
      // extender so it can be linked from the account side after the save.
      GlAccount = CreateGlAccWithExtenders();
      var glExt = GlAccount.Extenders[typeof(GlAccount2Rec)] as GlAccount2Rec;

      // The current user is set before any balance factory runs. CreateInitialBalanceForAccount
      // falls back to CurrentUser.Entity when no user is given.
      CurrentUser = IocContainer.Get<IUserRepository>().ByCode("super");
      IocContainer.Get<IUserSession>().CurrentUser = CurrentUser;
      // The account is saved first. After that the GL extender is added to the account's
      // Account2Rec.GlAccounts and the GL account is saved.
      AccountRepo.Update(_account);

      (_account.Extenders[typeof(Account2Rec)] as Account2Rec).GlAccounts.Add(glExt);
      GlAccRepo.Update(GlAccount);
      // The id is read after the save above and feeds _accountIds, _accsToDelete and every factory
      // that loads the account by id.
      _accountId = _account.Entity.Id;
      _accountIds = new long[] {_accountId};
      _accsToDelete = new List<long>() {_accountId};
    }


    /// <summary>
    /// Virtual so derived classes can extend it. Child rows are deleted before the rows they point
    /// at: balances, reconciliation links and results, statements, flows and transactions come
    /// first, then GL accounts and accounts.
    /// </summary>
    [TestCleanup]
    public virtual void TestCleanup()
    {
      #region cash
      RecBalanceRepo.Delete(RecBalanceRepo.Queryable.Where(bal => _accsToDelete.Contains(bal.Acc.Id)));
      // This is null when the Account2Rec extender is absent, for example after
      // CleanAllExtendersExceptCash. Otherwise it holds the ids of the linked GL extenders.
      var glAccsIDs = _account.Extenders[typeof(Account2Rec)] is Account2Rec acc ? acc.GlAccounts.Select(x => x.Id).ToList() : null;
      // The check is false for both null and an empty list, so the whole reconciliation block is
      // skipped when there are no GL links.
      if (glAccsIDs?.Count > 0)
      {
        RecGlBalanceRepo.Delete(RecGlBalanceRepo.Queryable.Where(bal => glAccsIDs.Contains(bal.Acc.Id)));

        // ToList loads the matching results once, so the same list feeds the deletes of both link
        // sides and of the results themselves.
        var recsResults = RecResultRepo.Queryable.Where(x => x.Entities1.Any(t => _accsToDelete.Contains(t.Ent.Account.Id))).ToList();
        if (recsResults.Count > 0)
        {
          // Runs in one transaction. The bank-side links (Entities1) and GL-side links (Entities2)
          // are deleted first, then the results inside an UnRec reconciliation context, then the
          // engine stats of the accounts.
          _session.DoInTransaction(a =>
          {
            IocContainer.Get<IRepository<RcnBnkGl2Bnk, long>>().Delete(recsResults.SelectMany(x => x.Entities1));
            IocContainer.Get<IRepository<RcnBnkGl2Gl, long>>().Delete(recsResults.SelectMany(x => x.Entities2));
            using (IocContainer.Get<IOprnContext>().AddContext<ReconciliationContext>(ReconciliationContext.UnRec))
            {
              RecResultRepo.Delete(recsResults);
            }

            IocContainer.Get<IRepository<RcnEngineStat, long>>().Delete(IocContainer.Get<IRepository<RcnEngineStat, long>>().Queryable.Where(x => _accsToDelete.Contains(x.Account.Id)));
          });
        }

        // Statements are deleted only after the reconciliation links that point at them are gone.
        // GL statements are filtered by the GL account ids, not by _accsToDelete.
        BnkStatementRepo.Delete(BnkStatementRepo.Queryable.Where(state => _accsToDelete.Contains(state.Account.Id)));      
        GlStatementRepo.Delete(GlStatementRepo.Queryable.Where(state => glAccsIDs.Contains(state.Account.Id)));
      }

      // All cash-flow balance rows of these accounts are removed (balances carry no cash-flow type).
      CasCfhBalanceRepo.Delete(CasCfhBalanceRepo.Queryable.Where(bal => _accsToDelete.Contains(bal.Acc.Id)));
      // Cash flows and bank transactions are deleted after the balance rows computed from them.
      CashFlowRepo.Delete(CashFlowRepo.Queryable.Where(bal => _accsToDelete.Contains(bal.Account.Id)));

      CasBnkhBalanceRepo.Delete(CasBnkhBalanceRepo.Queryable.Where(bal => _accsToDelete.Contains(bal.Acc.Id)));
      TransactionRepo.Delete(TransactionRepo.Queryable.Where(bal => _accsToDelete.Contains(bal.Account.Id)));
      // Engine stats are deleted again outside the reconciliation block. This covers tests with no
      // GL links, where that block never runs.
      IocContainer.Get<IRepository<RcnEngineStat, long>>().Delete(IocContainer.Get<IRepository<RcnEngineStat, long>>().Queryable.Where(x => _accsToDelete.Contains(x.Account.Id)));
      #endregion

      // The second transaction removes the GL side, clears the account's GL link list and saves
      // the account, so the link is gone before the accounts themselves are deleted.
      _session.DoInTransaction(_ =>
      {
        if (glAccsIDs?.Count > 0)
        {
          // The GlAccount2Rec rows are selected by the GL account's own id and deleted before the
          // GlAccount row.
          var glAccounts = IocContainer.Get<IRepository<GlAccount2Rec, long>>().Queryable.Where(x => x.Id == GlAccount.Entity.Id).ToList();
          IocContainer.Get<IRepository<GlAccount2Rec, long>>().Delete(glAccounts);

          GlAccRepo.Delete(GlAccRepo.Queryable.Where(bal => bal.Id == GlAccount.Entity.Id));
          ((Account2Rec)this._account.Extenders[typeof(Account2Rec)]).GlAccounts.Clear();
          AccountRepo.Update(this._account);
        }

        AccountRepo.Delete(AccountRepo.Queryable.Where(x => _accsToDelete.Contains(x.Id)));
      });


      // Disposed last, so all of the cleanup above still runs with validation skipped and rights
      // checks disabled.
      _oprnContext.Dispose();
      _functionalRightProcessor.Dispose();
    }
    #endregion


    #region create secondary entities

    /// <summary>
    /// default(DateTime) means "not given". Each missing date becomes DateTimeHelper.UtcNow, read
    /// separately for TrnDate and for ValueDate. The returned record is not saved.
    /// </summary>
    private TBalance CreateCashBalanceBase<TBalance>(decimal startAmount, Account2Cash acc = null, DateTime valueDate = default(DateTime), DateTime trDate = default(DateTime), User user = null)
      where TBalance : AccountBalanceBaseCash<Account2Cash>, new()
    { 
      
      var ab = CreateInitialBalanceForAccount<TBalance, Account2Cash>(startAmount, user, acc);
      ab.TrnDate = trDate == default(DateTime) ? DateTimeHelper.UtcNow : trDate;
      ab.ValueDate = valueDate == default(DateTime) ? DateTimeHelper.UtcNow : valueDate;
      return ab;
    }

    /// <summary>
    /// creates AccountBalanceBnk
    /// </summary>
    protected AccountBalanceBnk CreateInitialAccountBalanceCashBnk(decimal startAmount, Account2Cash acc = null, DateTime valueDate = default(DateTime), DateTime trDate = default(DateTime), User user = null)
    {
      return CreateCashBalanceBase<AccountBalanceBnk>(startAmount, acc, valueDate, trDate, user);
    }

    /// <summary>
    /// Creates AccountBalanceCf
    /// </summary>
    protected AccountBalanceCf CreateInitialAccountBalanceCf(decimal startAmount, Account2Cash acc = null, DateTime valueDate = default(DateTime), DateTime trDate = default(DateTime), User user = null)
    {
      return CreateCashBalanceBase<AccountBalanceCf>(startAmount, acc, valueDate, trDate, user);
    }

    /// <summary>
    /// Reconciliation balances get only a transaction date. Unlike the cash variant, no value date
    /// is set.
    /// </summary>
    private TBalance CreateRecBalanceBase<TBalance, TAcc>(decimal startAmount, TAcc acc = null, DateTime trDate = default(DateTime), User user = null) 
      where TBalance : AccountBalanceBaseRec<TAcc>, new()
      where TAcc : class, IEntity<long>, IEntityExtender
    {
      var ab = CreateInitialBalanceForAccount<TBalance, TAcc>(startAmount, user, acc);
      ab.TrnDate = trDate == default(DateTime) ? DateTimeHelper.UtcNow : trDate;
      return ab;
    }

    /// <summary>
    /// creates AccountBalance
    /// </summary>
    protected AccountBalance CreateInitialAccountBalanceRec(decimal startAmount, DateTime trDate = default(DateTime), User user = null, Account2Rec acc = null)
    {
      return CreateRecBalanceBase<AccountBalance, Account2Rec>(startAmount, acc, trDate, user);
    }

    /// <summary>
    /// creates AccountBalanceGl
    /// </summary>
    protected AccountBalanceGl CreateInitialAccountBalanceRecGl(decimal startAmount, DateTime trDate = default(DateTime), User user = null, GlAccount2Rec acc = null)
    {
      // When no GL extender is passed, the balance is attached to the fixture GL account's
      // GlAccount2Rec.
      return CreateRecBalanceBase<AccountBalanceGl, GlAccount2Rec>(startAmount, acc ?? GlAccount.Extenders[typeof(GlAccount2Rec)] as GlAccount2Rec, trDate, user);
    }

    /// <summary>
    /// Builds an unsaved Initial-type record with AmountI set to startAmount and empty Notes. When
    /// acc is null, it uses _account's extender of type TAccount; the as cast yields null if that
    /// extender is not of type TAccount.
    /// </summary>
    protected TBalance CreateInitialBalanceForAccount<TBalance, TAccount>(decimal startAmount, User user = null, TAccount acc = null)
      where TBalance : AccountBalanceBase<TAccount>, new()
      where TAccount : class, IEntity<long>, IEntityExtender

    {
      var ab = new TBalance();
      ab.BalTp = BalRecordType.Initial;
      ab.AmountI = startAmount;
      // Example: with TAccount = Account2Cash and no acc argument, this reads
      // _account.Extenders[typeof(Account2Cash)].
      ab.Acc = acc ?? this._account.Extenders[typeof(TAccount)] as TAccount;
      ab.User = user ?? CurrentUser.Entity;
      ab.Notes = string.Empty;
      return ab;
    }


    /// <summary>
    /// Loads the cash extender by _accountId and defaults the currency to EUR. With no flow code
    /// given, it takes the first flow code whose subcategory direction matches isDebit; First
    /// throws if none exists. BTC uses FirstOrDefault and may stay null.
    /// </summary>
    protected BankTransaction CreateBankTransaction(decimal amount, bool isDebit, DateTime trDate = default(DateTime), DateTime valueDate = default(DateTime), Currency trCurrency = null, FlowCode flowCode = null)
    {
      return new BankTransaction()
      {
        Account = Account2CashRepo.Get(_accountId, EagerLoadingMode.None),
        Amount = amount,
        TrnAmount = amount,
        IsDebit = isDebit,
        TrnCurrency = trCurrency ?? CurrencyRepo.Get("EUR"),
        TrnDate = trDate == default(DateTime) ? DateTimeHelper.UtcNow : trDate,
        ValueDate = valueDate == default(DateTime) ? DateTimeHelper.UtcNow : valueDate,
        FlowCode = flowCode ?? FlowCodesRepo.Queryable.First(code => code.FlowSubcategory.Direction == (isDebit ? TrxDirection.Debit : TrxDirection.Credit)),
        BTC = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.FirstOrDefault(x => x.Direction == (isDebit ? TrxDirection.Debit : TrxDirection.Credit)),
        Origin = BankTransactionOrigin.Default
      };
    }


    /// <summary>
    /// The default flow code is the one coded "FEE", whatever the direction. First throws if no
    /// such code exists.
    /// </summary>
    protected CashFlow CreateCashFlow(decimal amount, bool isDebit, DateTime trDate = default(DateTime), DateTime valueDate = default(DateTime), Currency trCurrency = null, FlowCode flowCode = null)
    {
      return new CashFlow()
      {
        Account = Account2CashRepo.Get(_accountId, EagerLoadingMode.None),
        Amount = amount,
        TrnAmount = amount,
        IsDebit = isDebit,
        TrnCurrency = trCurrency ?? CurrencyRepo.Get("EUR"),
        TrnDate = trDate == default(DateTime) ? DateTimeHelper.UtcNow : trDate,
        ValueDate = valueDate == default(DateTime) ? DateTimeHelper.UtcNow : valueDate,
        FlowCode = flowCode ?? FlowCodesRepo.Queryable.First(code => code.Code == "FEE"),
        Origin = CashFlowOrigin.Default
      };
    }


    /// <summary>
    /// Loads the reconciliation extender by the same _accountId. The statement type is the first
    /// one matching the debit or credit direction, or null if there is none.
    /// </summary>
    protected BnkStatement CreateBnkStatement(decimal amount, bool isDebit, DateTime trDate = default(DateTime), DateTime valueDate = default(DateTime), Currency trCurrency = null)
    {

      var res = new BnkStatement()
      {
        Account = Account4RecRepo.Get(_accountId, EagerLoadingMode.None),
        Amount = amount,
        TrnAmount = amount,
        IsDebit = isDebit,
        TrnCurrency = trCurrency ?? CurrencyRepo.Get("EUR"),
        TrnDate = trDate == default(DateTime) ? DateTimeHelper.UtcNow : trDate,
        ValueDate = valueDate == default(DateTime) ? DateTimeHelper.UtcNow : valueDate,
        StatementTp = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.FirstOrDefault(state => state.Direction == (isDebit ? TrxDirection.Debit : TrxDirection.Credit)),
        Origin = BnkStatementOrigin.Default
      };
      return res;
    }

    /// <summary>
    /// Always attaches the statement to the fixture GL account's extender. The GL type is simply
    /// the first row in the repository, and no direction filter is applied.
    /// </summary>
    protected GlStatement CreateGlStatement(decimal amount, bool isDebit, DateTime trDate = default(DateTime), DateTime valueDate = default(DateTime), Currency trCurrency = null)
    {
      return new GlStatement()
      {
        Account = GlAccount.Extenders[typeof(GlAccount2Rec)] as GlAccount2Rec,
        Amount = amount,
        TrnAmount = amount,
        IsDebit = isDebit,
        TrnCurrency = trCurrency ?? CurrencyRepo.Get("EUR"),
        TrnDate = trDate == default(DateTime) ? DateTimeHelper.UtcNow : trDate,
        ValueDate = valueDate == default(DateTime) ? DateTimeHelper.UtcNow : valueDate,
        GlTp = IocContainer.Get<IRepository<GlType, short>>().Queryable.FirstOrDefault(),
        Origin = GlStatementOrigin.Default
      };
    }
    #endregion

    #region common utilities
    /// <summary>
    /// configureRecModule picks the reconciliation set of four settings or the cash set of four.
    /// Each setting is written only when its current Value differs, at level definedFor, for the
    /// current user's public profile id. Example: a call with all defaults sets the four cash
    /// settings to true at Organization level.
    /// </summary>
    protected void SetGlobalIbSettings(bool allowIBCorrection = true, bool createdBeforeIbExcludedFromBalCalc = true, bool beforeIbIncluded = true, bool allowEnitiesBeforeIb = true, SettingDefLevel definedFor = SettingDefLevel.Organization, bool configureRecModule = false)
    {
      // Depends on CurrentUser, which TestInitialize assigns.
      var org = CurrentUser.Entity.PublicProfile.Id;
      if (configureRecModule)
      {
        var recAllowCorrectionBalanceRecordsSetting = IocContainer.Get<RecAllowCorrectionBalanceRecordsSetting>();

        if (recAllowCorrectionBalanceRecordsSetting.Value != allowIBCorrection)
        {
          recAllowCorrectionBalanceRecordsSetting.SetValueFor(allowIBCorrection, definedFor, org);
        }

        var recEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculation = IocContainer.Get<RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>();
        if (recEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculation.Value != createdBeforeIbExcludedFromBalCalc)
        {
          recEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculation.SetValueFor(createdBeforeIbExcludedFromBalCalc, definedFor, org);
        }

        var recEntriesWithLessThenInitialDatesUsedInBalCalculationSetting = IocContainer.Get<RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting>();
        if (recEntriesWithLessThenInitialDatesUsedInBalCalculationSetting.Value != beforeIbIncluded)
        {
          recEntriesWithLessThenInitialDatesUsedInBalCalculationSetting.SetValueFor(beforeIbIncluded, definedFor, org);
        }

        var recAllowEntriesBeforeInitialBalanceSetting = IocContainer.Get<RecAllowEntriesBeforeInitialBalanceSetting>();
        if (recAllowEntriesBeforeInitialBalanceSetting.Value != allowEnitiesBeforeIb)
        {
          recAllowEntriesBeforeInitialBalanceSetting.SetValueFor(allowEnitiesBeforeIb, definedFor, org);
        }
      }
      else
      {
        var allowCorrectionCashCf = IocContainer.Get<CashAllowCorrectionBalanceRecordsSetting>();
        if (allowCorrectionCashCf.Value != allowIBCorrection)
        {
          allowCorrectionCashCf.SetValueFor(allowIBCorrection, definedFor, org);
        }

        var createdBeforeIbExcludedFromBalCalculationSetting = IocContainer.Get<CashEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>();
        if (createdBeforeIbExcludedFromBalCalculationSetting.Value != createdBeforeIbExcludedFromBalCalc)
        {
          createdBeforeIbExcludedFromBalCalculationSetting.SetValueFor(createdBeforeIbExcludedFromBalCalc, definedFor, org);
        }

        var beforeIbIncludedSetting = IocContainer.Get<CashEntriesWithLessThenInitialDatesUsedInBalCalculationSetting>();
        if (beforeIbIncludedSetting.Value != beforeIbIncluded)
        {
          beforeIbIncludedSetting.SetValueFor(beforeIbIncluded, definedFor, org);
        }

        var cashAllowEntriesBeforeInitialBalanceSetting = IocContainer.Get<CashAllowEntriesBeforeInitialBalanceSetting>();
        if (cashAllowEntriesBeforeInitialBalanceSetting.Value != allowEnitiesBeforeIb)
        {
          cashAllowEntriesBeforeInitialBalanceSetting.SetValueFor(allowEnitiesBeforeIb, definedFor, org);
        }
      }
    }

    /// <summary>
    /// A debit lowers the balance and a credit raises it. For example, (1000, 300, true) gives 700
    /// and (1000, 300, false) gives 1300.
    /// </summary>
    protected static decimal CalculateBalance(decimal startAmount, decimal cashFlowAmount, bool isDebit)
    {
      return isDebit ? startAmount - cashFlowAmount : startAmount + cashFlowAmount;
    }


    /// <summary>
    /// Queries the fixture account only, by transaction date unless bytr is false, and returns the
    /// CurrentBalance of the first result. First throws if no result comes back.
    /// </summary>
    protected decimal GetBalancesByDate(DateTime date, bool bytr = true)
    {
      return CasCfhBalanceRepo.GetBalancesByDate(_accountIds, date, byTransDate: bytr).First().CurrentBalance;
    }

    /// <summary>
    /// Falls back to the fixture account ids and returns the per-date map of the first entry in the
    /// result. With several account ids, only that first entry is returned.
    /// </summary>
    protected IDictionary<DateTime, BalanceResult1> GetBalanceCf4Period(DateTime fromDate, DateTime toDate, BalTypeCashCf balTp = default(BalTypeCashCf), IEnumerable<long> accIds = null, IReadOnlyCollection<CashFlowStatus> statuses = null, bool fillNoImpactDates = true)
    {
      accIds = accIds ?? _accountIds;
      var result = CasCfhBalanceRepo.GetBalancesForPeriod(balTp, accIds, fromDate, toDate, statuses, fillNoImpactDates);
      return result.First().Value;
    }

    /// <summary>
    /// The same as the cash variant, but over reconciliation balances, with BookTp as the default
    /// balance type.
    /// </summary>
    protected IDictionary<DateTime, BalanceResult1> GetBalance4Period(DateTime fromDate, DateTime toDate, BalTypeRec balTp = BalTypeRec.BookTp, IEnumerable<long> accIds = null, IReadOnlyCollection<ReconciledEntityDefStatus> statuses = null, bool fillNoImpactDates = true)
    {
      accIds = accIds ?? _accountIds;
      var result = RecBalanceRepo.GetBalancesForPeriod(balTp, accIds, fromDate, toDate, statuses, fillNoImpactDates);
      return result.First().Value;
    }

    /// <summary>
    /// Builds a new extender whose Master is the account entity. It replaces an existing extender
    /// of the same type or adds a new one, so calling it twice leaves one fresh instance. A null
    /// argument throws ArgumentNullException.
    /// </summary>
    protected static TAccount CreateAccountExtender<TAccount, TEntityExtended>(TEntityExtended accountExtended)
    where TAccount : class, IEntityExtender, new()
    where TEntityExtended : EntityWithExtenders<Account, long>
    {

      if (accountExtended == null)
      {
        throw new ArgumentNullException(nameof(accountExtended));
      }

      var accountExtenderType = typeof(TAccount);
      var accountExtender = new TAccount() { Master = accountExtended.Entity };

      if (accountExtended.Extenders.Keys.Any(key => key == accountExtenderType))
      {
        accountExtended.Extenders[typeof(TAccount)] = accountExtender;
      }
      else
      {
        accountExtended.AddExtender(accountExtenderType, accountExtender);
      }
      return accountExtender;
    }

    /// <summary>
    /// Reuses the stored account whose Code equals code, loaded with its extenders. Otherwise it
    /// builds a new template with a generated code, EUR currency, and the first company, branch and
    /// format that have a code. Company uses First, which throws when none exists; branch and
    /// format may be null. Nothing is saved here.
    /// </summary>
    protected EntityWithExtenders<Account, long> CreateAccountWithExtender<TAccount>(string code = null, Currency currency = null, BankBranch bBranch = null, AccountFormat aFormat = null, Company company = null)
    where TAccount : class, IEntityExtender, new()
    {
      var dbAccount = AccountRepo.Queryable.FirstOrDefault(acc => acc.Code == code);

      EntityWithExtenders<Account, long> res;

      if (dbAccount == null)
      {
        var account = new Account()
        {
          Code = code ?? AccountRepo.GetUniqueCodeValue(),
          Currency = currency ?? CurrencyRepo.Get("EUR"),
          AccOwner = company ?? IocContainer.Get<IRepository<Company, int>>().Queryable.First(owner => owner.Code != null),
          Branch = bBranch ?? IocContainer.Get<IRepository<BankBranch, int>>().Queryable.FirstOrDefault(branch => branch.Code != null),
          Format = aFormat ?? IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.FirstOrDefault(format => format.Code != null)
        };
        res = AccountRepo.CreateNewTemplateWithAllExtenders();
        // The entity is assigned before the extender is created below, so the extender's Master
        // refers to this new account.
        res.Entity = account;
      }
      else
      {
        res = AccountRepo.GetWithExtenders(dbAccount.Id);
      }
      CreateAccountExtender<TAccount, EntityWithExtenders<Account, long>>(res);
      return res;
    }


    /// <summary>
    /// Code and GlNumber each come from a separate GetUniqueCodeValue call. The GL extender links
    /// to _account's Account2Rec, so _account must already carry that extender. The result is not
    /// saved.
    /// </summary>
    protected EntityWithExtenders<GlAccount, long> CreateGlAccWithExtenders()
    {
      var glAcc = GlAccRepo.CreateNewTemplateWithAllExtenders();
      glAcc.Entity = new GlAccount()
      {
        AccOwner = IocContainer.Get<IRepository<Company, int>>().Queryable.First(owner => owner.Code != null),
        Code = GlAccRepo.GetUniqueCodeValue(),
        GlNumber = GlAccRepo.GetUniqueCodeValue(),
        Currency = CurrencyRepo.Get("EUR")
      };

      glAcc.Extenders[typeof(GlAccount2Rec)] = new GlAccount2Rec() { Master = glAcc.Entity, Account = _account.Extenders[typeof(Account2Rec)] as Account2Rec };
      return glAcc;
    }
    #endregion

    /// <summary>
    /// Leaves only the Account2Cash extender. Cleanup then sees no Account2Rec, so it skips the
    /// reconciliation and GL deletes.
    /// </summary>
    protected static void CleanAllExtendersExceptCash(EntityWithExtenders<Account, long> ent)
    {
      if (ent == null)
      {
        throw new ArgumentNullException(nameof(ent));
      }
      CleanAllUnnesessaryExtenders(ent);
      ent.Extenders.Remove(typeof(Account2Rec));
    }

    /// <summary>
    /// Leaves only the Account2Rec extender, which removes the cash side of the account.
    /// </summary>
    protected static void CleanAllExtendersExceptRec(EntityWithExtenders<Account, long> ent)
    {
      if (ent == null)
      {
        throw new ArgumentNullException(nameof(ent));
      }
      CleanAllUnnesessaryExtenders(ent);
      ent.Extenders.Remove(typeof(Account2Cash));
    }

    /// <summary>
    /// Removes the DI and Auth extenders. TestInitialize and both public variants call it.
    /// </summary>
    private static void CleanAllUnnesessaryExtenders(EntityWithExtenders<Account, long> ent)
    {
      ent.Extenders.Remove(typeof(Account2DI));
      ent.Extenders.Remove(typeof(Account2Auth));
    }
  }
}
