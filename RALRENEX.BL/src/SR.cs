/*
 * Exposes each localized text of the business layer as a read-only static string property whose
 * value is looked up afresh on every read. Each SR property passes the Keys_SR constant of the
 * same name to Keys_SR.GetString. That method asks LocalizationHelper.DisplayLocalizationConst()
 * which mode applies. When it returns 0, the shared ResourceManager resolves the key for
 * LocalizationHelper.CurrentUserCultureInfo; otherwise the result is "l:" followed by the key.
 * Nothing is cached, so every read repeats the mode check and the lookup and reflects the current
 * setting and culture. A second GetString overload also fills format placeholders from an argument
 * array, but only in the lookup mode.
 */
namespace RALRENEX.BL
{
  using System.Diagnostics;
  using System.Resources;

        /// <summary>
        /// GeneratedCodeAttribute marks SR as generated code for analyzers and code-metrics tools.
        /// DebuggerNonUserCodeAttribute makes a debugger with Just My Code enabled step over the
        /// members of this class instead of stopping in them. To break inside one of these getters,
        /// turn Just My Code off first.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    public class SR {
        
        /// <summary>
        /// The constructor is internal and empty, so code outside the assembly cannot create SR
        /// instances. No instance is ever needed because every member is static. Outside the class,
        /// the nested key class is reached as SR.Keys_SR.
        /// </summary>
        internal SR() {
        }

    /// <summary>
    /// Each read of SR.Account runs the getter, which passes Keys_SR.Account (the text "Account")
    /// to Keys_SR.GetString. If LocalizationHelper.DisplayLocalizationConst() returns 0, the result
    /// is the Account entry of the resource set for LocalizationHelper.CurrentUserCultureInfo. For
    /// any other value it is the literal "l:Account". Nothing is kept between two reads.
    /// </summary>
    public static string Account
      {
          // Only a getter is declared, so assigning to SR.Account does not compile. The text can
          // change only through the resource files or the localization setting and culture that
          // GetString consults.
          get
          {
              return Keys_SR.GetString(Keys_SR.Account);
          }
      }
    /// <summary>
    /// The property name, the constant name and the constant's value are all Account2DI. The
    /// compiler checks only that Keys_SR.Account2DI exists; the match against the resource file is
    /// made by string at run time. Changing the constant's value without renaming the resource
    /// entry makes the lookup miss, and the getter then returns null.
    /// </summary>
    public static string Account2DI
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Account2DI);
          }
      }
    /// <summary>
    /// This getter uses the one-argument GetString, which returns the resource text exactly as
    /// stored. If the entry contains placeholders such as {0}, the caller receives them literally.
    /// Filling them requires Keys_SR.GetString with Keys_SR.Account2DICantExistWithoutAccount2Cash
    /// and an argument array.
    /// </summary>
    public static string Account2DICantExistWithoutAccount2Cash
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Account2DICantExistWithoutAccount2Cash);
          }
      }
    public static string AccountBase2DI
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AccountBase2DI);
          }
      }
    /// <summary>
    /// AccountC and AccountCP are two separate keys, each resolved by its own resource entry.
    /// ResourceManager does no prefix or partial matching, so a missing AccountCP entry is not
    /// filled in by the AccountC text, and it yields null for AccountCP only.
    /// </summary>
    public static string AccountC
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AccountC);
          }
      }
    public static string AccountCP
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AccountCP);
          }
      }
    /// <summary>
    /// Accounts and Account differ only in the final letter, and resource names are compared
    /// exactly, so each needs its own entry. When a culture lacks the entry, ResourceManager falls
    /// back through the parent cultures to the neutral resources before giving up.
    /// </summary>
    public static string Accounts
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Accounts);
          }
      }
    public static string AccrIntBasis
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AccrIntBasis);
          }
      }
    /// <summary>
    /// Message-like keys such as this one are looked up exactly like short labels. The getter
    /// checks no condition and throws nothing; it only returns text for the current culture, or
    /// "l:ActionDuplicateCanBeAppliedForInitialTrnOnly" in key-display mode.
    /// </summary>
    public static string ActionDuplicateCanBeAppliedForInitialTrnOnly
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ActionDuplicateCanBeAppliedForInitialTrnOnly);
          }
      }
    public static string ActualAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ActualAmount);
          }
      }
    public static string AdditionalInfo
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AdditionalInfo);
          }
      }
    public static string AdjustFirstAmortization
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AdjustFirstAmortization);
          }
      }
    public static string AdjustInterests
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AdjustInterests);
          }
      }
    public static string AfterPeriods
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AfterPeriods);
          }
      }
    /// <summary>
    /// Key-display mode applies whenever DisplayLocalizationConst() returns something other than 0;
    /// 1, 2 and -1 behave alike. In that mode SR.All returns "l:All", the two-character prefix
    /// followed by the three letters of the key, so the label shows its key on screen.
    /// </summary>
    public static string All
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.All);
          }
      }
    public static string AllTransactions
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AllTransactions);
          }
      }
    public static string Amortization
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Amortization);
          }
      }
    public static string AmortizationAcc
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AmortizationAcc);
          }
      }
    public static string AmortizationCredit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AmortizationCredit);
          }
      }
    public static string AmortizationDebit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AmortizationDebit);
          }
      }
    public static string AmortizationRate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AmortizationRate);
          }
      }
    public static string Amortizations
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Amortizations);
          }
      }
    /// <summary>
    /// The getter looks up the text on every read. Code that copies SR.Amount into a static
    /// readonly field or a long-lived label keeps the text of the culture and display setting in
    /// force at that moment. Reading the property again picks up a changed
    /// LocalizationHelper.CurrentUserCultureInfo or display setting.
    /// </summary>
    public static string Amount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Amount);
          }
      }
    /// <summary>
    /// Short entries such as And are returned exactly as stored. The getter adds no spaces or
    /// punctuation, so any spacing around the word must come from the resource text or from the
    /// code that joins the strings.
    /// </summary>
    public static string And
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.And);
          }
      }
    /// <summary>
    /// If the resource set exists but has no ApplicationDate entry for the culture or any of its
    /// parents, ResourceManager.GetString returns null and so does this property. A caller that
    /// then calls a method on the result gets a NullReferenceException. The key-display branch
    /// cannot yield null here, because the key is a non-null constant.
    /// </summary>
    public static string ApplicationDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ApplicationDate);
          }
      }
    public static string AppliedRate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AppliedRate);
          }
      }
    public static string ApplyConversionForAuthorizationLine
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ApplyConversionForAuthorizationLine);
          }
      }
    /// <summary>
    /// ResourceManager compares names case-sensitively unless its IgnoreCase property is set, and
    /// Keys_SR does not set it. The entry must therefore be named ATDate with both leading
    /// capitals; an entry named AtDate is not found and the getter returns null.
    /// </summary>
    public static string ATDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ATDate);
          }
      }
    public static string Authorization
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Authorization);
          }
      }
    public static string AuthorizationLine
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AuthorizationLine);
          }
      }
    public static string AvailabilityCondition
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AvailabilityCondition);
          }
      }
    public static string Available
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Available);
          }
      }
    public static string AvgRate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AvgRate);
          }
      }
    /// <summary>
    /// AWP follows the same single-call pattern as its neighbours. The three-letter key reaches
    /// Keys_SR.GetString unchanged, and the result is the entry named AWP or, in key-display mode,
    /// "l:AWP".
    /// </summary>
    public static string AWP
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.AWP);
          }
      }
    public static string BalanceSheetNotes
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BalanceSheetNotes);
          }
      }
    /// <summary>
    /// BalanceSheetNotes, BalanceSheetNotesFilter and BalanceSheetNotesStructure are three
    /// independent lookups. No string here is derived from another, so changing the text of one
    /// entry leaves the other two as they are.
    /// </summary>
    public static string BalanceSheetNotesFilter
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BalanceSheetNotesFilter);
          }
      }
    public static string BalanceSheetNotesStructure
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BalanceSheetNotesStructure);
          }
      }
    public static string Bank
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Bank);
          }
      }
    public static string Bank2DI
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Bank2DI);
          }
      }
    public static string BankAccount2DI
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BankAccount2DI);
          }
      }
    public static string BankAccounts
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BankAccounts);
          }
      }
    public static string BankBranch2DI
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BankBranch2DI);
          }
      }
    public static string BankBranchAccount2DI
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BankBranchAccount2DI);
          }
      }
    /// <summary>
    /// The getter returns only the stored text and takes no input, so it cannot say which flow or
    /// field a message refers to. Naming a particular item requires the caller to build the string,
    /// for instance through the two-argument GetString if the resource text holds a placeholder.
    /// </summary>
    public static string BankFlowCodeIsRequired
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BankFlowCodeIsRequired);
          }
      }
    public static string BankFlows
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BankFlows);
          }
      }
    public static string BankQPs
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BankQPs);
          }
      }
    /// <summary>
    /// The underscore is part of the key. The constant holds "BaseFinancialLine_AllAccounts"
    /// exactly, and the resource entry must carry the same underscore and casing. In key-display
    /// mode the result is "l:BaseFinancialLine_AllAccounts".
    /// </summary>
    public static string BaseFinancialLine_AllAccounts
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BaseFinancialLine_AllAccounts);
          }
      }
    public static string BaseFinancialLine_AllCompanies
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BaseFinancialLine_AllCompanies);
          }
      }
    public static string BaseFinancialLine_AllCounterparties
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BaseFinancialLine_AllCounterparties);
          }
      }
    public static string BaseFinancialLine_AllTrnTypes
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BaseFinancialLine_AllTrnTypes);
          }
      }
    /// <summary>
    /// BondCredit and BondCreditFileStore are resolved separately. The FileStore text is not built
    /// by appending to the BondCredit text, so translating one entry does not translate the other.
    /// </summary>
    public static string BondCredit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BondCredit);
          }
      }
    public static string BondCreditFileStore
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BondCreditFileStore);
          }
      }
    /// <summary>
    /// Like every getter here, Both reads no field of SR. Two threads reading it at once each
    /// perform their own lookup through the one shared ResourceManager and get their own result
    /// string.
    /// </summary>
    public static string Both
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Both);
          }
      }
    public static string BrokenAtBeginning
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BrokenAtBeginning);
          }
      }
    public static string BrokenAtEnd
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BrokenAtEnd);
          }
      }
    public static string BrokenBeginningRates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BrokenBeginningRates);
          }
      }
    public static string BrokenEndRates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BrokenEndRates);
          }
      }
    /// <summary>
    /// A getter's result depends on three inputs read during the call: the key constant,
    /// DisplayLocalizationConst() and CurrentUserCultureInfo. For Bullet, the constant is fixed at
    /// compile time, so only the last two can make the returned text vary between reads.
    /// </summary>
    public static string Bullet
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Bullet);
          }
      }
    public static string BuyOptionExercise
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.BuyOptionExercise);
          }
      }
    /// <summary>
    /// CalcBasis, CalcRate and CalcType come before CalculateBy because the order compares names
    /// letter by letter without regard to case. At the fifth letter, b, r and t all precede the u
    /// of CalculateBy.
    /// </summary>
    public static string CalcBasis
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CalcBasis);
          }
      }
    public static string CalcRate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CalcRate);
          }
      }
    public static string CalcType
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CalcType);
          }
      }
    public static string CalculateBy
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CalculateBy);
          }
      }
    public static string CalculateFor
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CalculateFor);
          }
      }
    public static string CalculationMode
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CalculationMode);
          }
      }
    /// <summary>
    /// CarryForward and CarryForwardPayment share a prefix, and the shorter name sorts first. Each
    /// has its own constant and its own resource entry; neither text is formed from the other.
    /// </summary>
    public static string CarryForward
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CarryForward);
          }
      }
    public static string CarryForwardPayment
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CarryForwardPayment);
          }
      }
    public static string CashFlows
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CashFlows);
          }
      }
    public static string Categories
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Categories);
          }
      }
    public static string Category
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Category);
          }
      }
    public static string Ceiling
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Ceiling);
          }
      }
    /// <summary>
    /// ChangeCcyQP, ChangeCcyRate and ChangeCcyRateDate pass three different constants. Even when
    /// two of them hold the same wording in a resource file, each getter reads only its own entry.
    /// </summary>
    public static string ChangeCcyQP
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ChangeCcyQP);
          }
      }
    public static string ChangeCcyRate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ChangeCcyRate);
          }
      }
    public static string ChangeCcyRateDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ChangeCcyRateDate);
          }
      }
    public static string ChangeCurrency
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ChangeCurrency);
          }
      }
    public static string ChangeOnDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ChangeOnDate);
          }
      }
    public static string ChangeParticipants
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ChangeParticipants);
          }
      }
    public static string Charges
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Charges);
          }
      }
    /// <summary>
    /// A caller that stores the result in a local variable and uses it for the whole operation sees
    /// one consistent text. Reading SR.Code twice in a row gives different strings only if the
    /// display setting or the user culture changes between the two reads.
    /// </summary>
    public static string Code
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Code);
          }
      }
    public static string Coefficient
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Coefficient);
          }
      }
    /// <summary>
    /// Companies and Company are separate keys, so a plural label is not produced by adding a
    /// suffix to the singular. Each form needs its own entry in every culture that is to be
    /// translated.
    /// </summary>
    public static string Companies
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Companies);
          }
      }
    public static string Company
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Company);
          }
      }
    public static string Company2DI
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Company2DI);
          }
      }
    public static string Compounded
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Compounded);
          }
      }
    public static string ConstantAmortization
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ConstantAmortization);
          }
      }
    public static string ConstantAnnuity
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ConstantAnnuity);
          }
      }
    public static string ConstantAnnuityByLevel
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ConstantAnnuityByLevel);
          }
      }
    public static string ConstantAnnuityVarRate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ConstantAnnuityVarRate);
          }
      }
    /// <summary>
    /// ConterParties and the following Counterparties are distinct keys with distinct constants, so
    /// they map to two separate resource entries. Reading one never returns the text of the other,
    /// and each needs a translation of its own.
    /// </summary>
    public static string ConterParties
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ConterParties);
          }
      }
    public static string Counterparties
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Counterparties);
          }
      }
    public static string Counterparty
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Counterparty);
          }
      }
    /// <summary>
    /// CounterParty2DI uses a capital P where Counterparty does not. The constant value keeps that
    /// casing, and because the lookup is case-sensitive, the resource entry must match it exactly.
    /// </summary>
    public static string CounterParty2DI
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CounterParty2DI);
          }
      }
    public static string CounterPartyAccount2DI
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CounterPartyAccount2DI);
          }
      }
    public static string CounterpartyBank
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CounterpartyBank);
          }
      }
    public static string CounterpartyBranches
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CounterpartyBranches);
          }
      }
    /// <summary>
    /// CreditLimit is resolved like any other key. If the resource file for the user's culture has
    /// no entry but the neutral resources do, the neutral text is returned rather than null.
    /// </summary>
    public static string CreditLimit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CreditLimit);
          }
      }
    public static string CreditLine
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CreditLine);
          }
      }
    /// <summary>
    /// CreditLineReportFilter, CreditLineReportStructure and CreditLinesReport sit apart from
    /// CreditLine only because of the sort order. Each getter still passes exactly its own
    /// constant.
    /// </summary>
    public static string CreditLineReportFilter
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CreditLineReportFilter);
          }
      }
    public static string CreditLineReportStructure
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CreditLineReportStructure);
          }
      }
    public static string CreditLinesReport
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CreditLinesReport);
          }
      }
    /// <summary>
    /// The culture used here is LocalizationHelper.CurrentUserCultureInfo, not the thread's
    /// CurrentUICulture. Changing the thread culture alone does not change what SR.Currency returns
    /// unless CurrentUserCultureInfo follows it or returns null.
    /// </summary>
    public static string Currency
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Currency);
          }
      }
    public static string CurrencyRates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.CurrencyRates);
          }
      }
    /// <summary>
    /// In key-display mode, reading SR.Date neither consults the ResourceManager nor requires the
    /// resource set to exist. It returns "l:Date" even when no resources are embedded at all.
    /// </summary>
    public static string Date
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Date);
          }
      }
    public static string DateFrom
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DateFrom);
          }
      }
    public static string DateSteps
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DateSteps);
          }
      }
    /// <summary>
    /// If this message is meant to name an offending value, the one-argument path used here cannot
    /// insert it. Only the overload that takes an argument array applies string.Format.
    /// </summary>
    public static string DateStepsValidationMessage
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DateStepsValidationMessage);
          }
      }
    public static string DateTo
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DateTo);
          }
      }
    public static string DateType
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DateType);
          }
      }
    public static string Day
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Day);
          }
      }
    /// <summary>
    /// The five DayCountBasis_ keys differ only in the part after the prefix, and each getter
    /// passes its own full constant. A label for 30_365 therefore never comes from the 30_360
    /// entry, and a missing entry yields null for that one label only.
    /// </summary>
    public static string DayCountBasis_30_360
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DayCountBasis_30_360);
          }
      }
    public static string DayCountBasis_30_365
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DayCountBasis_30_365);
          }
      }
    public static string DayCountBasis_Exact_360
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DayCountBasis_Exact_360);
          }
      }
    public static string DayCountBasis_Exact_365
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DayCountBasis_Exact_365);
          }
      }
    public static string DayCountBasis_Exact_Exact
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DayCountBasis_Exact_Exact);
          }
      }
    public static string DaysNumber
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DaysNumber);
          }
      }
    public static string Decade
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Decade);
          }
      }
    public static string Deferment
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Deferment);
          }
      }
    public static string Delta
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Delta);
          }
      }
    /// <summary>
    /// Description and Details are independent entries. Since every getter reads just one entry, a
    /// longer text composed from several labels must be assembled by the caller.
    /// </summary>
    public static string Description
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Description);
          }
      }
    public static string Details
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Details);
          }
      }
    public static string Dimension
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Dimension);
          }
      }
    public static string DiOutstandingFilter
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DiOutstandingFilter);
          }
      }
    public static string Discount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Discount);
          }
      }
    public static string DiscountFileStore
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DiscountFileStore);
          }
      }
    public static string DisplayDetails
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DisplayDetails);
          }
      }
    /// <summary>
    /// DITransactionProperties_FinLineQP sorts after DisplayDetails and before DiTreasuryFilter.
    /// Ignoring case, "dit" follows "dis", and at the next letter r precedes the second r/e
    /// comparison of "ditreasury" versus "ditransaction", where a comes before e.
    /// </summary>
    public static string DITransactionProperties_FinLineQP
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DITransactionProperties_FinLineQP);
          }
      }
    public static string DiTreasuryFilter
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DiTreasuryFilter);
          }
      }
    public static string DiTreasuryStructure
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.DiTreasuryStructure);
          }
      }
    public static string EarlyRedemption
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.EarlyRedemption);
          }
      }
    public static string EndDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.EndDate);
          }
      }
    /// <summary>
    /// EndOfMonth, EndDate and the EndValidityPeriod keys share only a prefix. None of their texts
    /// is computed; each is read from its own resource entry when the property is read.
    /// </summary>
    public static string EndOfMonth
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.EndOfMonth);
          }
      }
    public static string EndValidityPeriodFrom
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.EndValidityPeriodFrom);
          }
      }
    public static string EndValidityPeriodTo
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.EndValidityPeriodTo);
          }
      }
    public static string Entity
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Entity);
          }
      }
    /// <summary>
    /// Error-named getters such as this one are plain lookups. Reading it raises no exception and
    /// records nothing; it only produces the text for the user's culture, or
    /// "l:ErrorAccountNotCorrespondToFinLine" in key-display mode.
    /// </summary>
    public static string ErrorAccountNotCorrespondToFinLine
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorAccountNotCorrespondToFinLine);
          }
      }
    public static string ErrorAmortizationsFictiousLengthLessThanAmortizationPayments
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorAmortizationsFictiousLengthLessThanAmortizationPayments);
          }
      }
    public static string ErrorAmortizationsFlowAccsDontBelongToSideA
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorAmortizationsFlowAccsDontBelongToSideA);
          }
      }
    public static string ErrorAmortizationsPeriodicityLessThanInterests
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorAmortizationsPeriodicityLessThanInterests);
          }
      }
    public static string ErrorAmortizationsPrepaidInterestsPostpaid
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorAmortizationsPrepaidInterestsPostpaid);
          }
      }
    public static string ErrorAmortizationsWithoutEndOfMonth
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorAmortizationsWithoutEndOfMonth);
          }
      }
    /// <summary>
    /// The getter supplies no number and performs no comparison. Any value the message is about is
    /// checked outside this property, and the property returns the same text whatever that value
    /// was.
    /// </summary>
    public static string ErrorAmountOfCreditLineMustBeGreaterThanZero
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorAmountOfCreditLineMustBeGreaterThanZero);
          }
      }
    public static string ErrorAtLeastOneEntityMustBeSelected
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorAtLeastOneEntityMustBeSelected);
          }
      }
    public static string ErrorAtLeastOneTypeOfRatesMustBeSelected
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorAtLeastOneTypeOfRatesMustBeSelected);
          }
      }
    public static string ErrorBankOrIntercoFlagIsRequired
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorBankOrIntercoFlagIsRequired);
          }
      }
    public static string ErrorBrokenBeginningNotAvailableForSuchDates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorBrokenBeginningNotAvailableForSuchDates);
          }
      }
    public static string ErrorBrokenEndNotAvailableForSuchDates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorBrokenEndNotAvailableForSuchDates);
          }
      }
    public static string ErrorCantUpdateTransactionWithActualFlows
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorCantUpdateTransactionWithActualFlows);
          }
      }
    public static string ErrorCapitalizationCantBeUsedForPrepaidTransactions
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorCapitalizationCantBeUsedForPrepaidTransactions);
          }
      }
    public static string ErrorCarryForwardAmountMustBeLessOrEqualToPrevVersion
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorCarryForwardAmountMustBeLessOrEqualToPrevVersion);
          }
      }
    public static string ErrorCarryForwardInvalidApplicationDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorCarryForwardInvalidApplicationDate);
          }
      }
    public static string ErrorCarryForwardTrnAmountMismatch
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorCarryForwardTrnAmountMismatch);
          }
      }
    public static string ErrorCompanyNotCorrespondToFinLine
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorCompanyNotCorrespondToFinLine);
          }
      }
    public static string ErrorCounterpartyNotCorrespondToFinLine
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorCounterpartyNotCorrespondToFinLine);
          }
      }
    public static string ErrorCreditLineInvalidCciesInEntityDetails
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorCreditLineInvalidCciesInEntityDetails);
          }
      }
    public static string ErrorCreditLineMustBeSelectedForTransaction
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorCreditLineMustBeSelectedForTransaction);
          }
      }
    /// <summary>
    /// The text is returned without formatting. If the entry contains a slot for a date, a caller
    /// can fill it with Keys_SR.GetString(Keys_SR.ErrorDateMustBeGreaterThan, new object[] { date
    /// }). In key-display mode that call returns "l:ErrorDateMustBeGreaterThan" and the date is
    /// dropped.
    /// </summary>
    public static string ErrorDateMustBeGreaterThan
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorDateMustBeGreaterThan);
          }
      }
    /// <summary>
    /// Key length makes no difference to this pattern. The whole long constant is passed and
    /// compared in full, so the resource entry must repeat every character of it, including the
    /// casing of each word.
    /// </summary>
    public static string ErrorEachAccountMustBelongToAtLeastOneBankBranchOfSelectedBanks
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorEachAccountMustBelongToAtLeastOneBankBranchOfSelectedBanks);
          }
      }
    public static string ErrorEachAccountMustBelongToAtLeastOneSelectedCompany
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorEachAccountMustBelongToAtLeastOneSelectedCompany);
          }
      }
    public static string ErrorEndDateMustBeEqualToStartDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorEndDateMustBeEqualToStartDate);
          }
      }
    public static string ErrorEndDateMustBeLaterThanStartDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorEndDateMustBeLaterThanStartDate);
          }
      }
    public static string ErrorEndOfMonthOptionIsNotAvailableForSuchDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorEndOfMonthOptionIsNotAvailableForSuchDate);
          }
      }
    public static string ErrorEntityCodeIsRequiredInFinLineDetails
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorEntityCodeIsRequiredInFinLineDetails);
          }
      }
    /// <summary>
    /// The key ends with If, but the getter takes no input and returns only this entry's text. Any
    /// condition that should follow it in a message has to be appended or formatted in by the
    /// caller.
    /// </summary>
    public static string ErrorExternalAccIsOptionalIf
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorExternalAccIsOptionalIf);
          }
      }
    public static string ErrorFeeFlowAccsDontBelongToSideA
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFeeFlowAccsDontBelongToSideA);
          }
      }
    public static string ErrorFinLineCollectionFieldIsUsedInTrn
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLineCollectionFieldIsUsedInTrn);
          }
      }
    public static string ErrorFinLineDetailInvalidAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLineDetailInvalidAmount);
          }
      }
    public static string ErrorFinLineDetailWithCcyDuplicates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLineDetailWithCcyDuplicates);
          }
      }
    public static string ErrorFinLineDetailWithInvalidEntity
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLineDetailWithInvalidEntity);
          }
      }
    public static string ErrorFinLineFeeEndDateIsLaterThanValidityToDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLineFeeEndDateIsLaterThanValidityToDate);
          }
      }
    public static string ErrorFinLineFeeStartDateIsEarlierThanValidityFromDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLineFeeStartDateIsEarlierThanValidityFromDate);
          }
      }
    public static string ErrorFinLineFieldIsUsedInTransaction
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLineFieldIsUsedInTransaction);
          }
      }
    public static string ErrorFinLineMembersOfStelLevelGroupWithDifferentCcyAndDates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLineMembersOfStelLevelGroupWithDifferentCcyAndDates);
          }
      }
    /// <summary>
    /// ErrorFinLineMoreThanOneStepLevelGroupForSameFeeType and the neighbouring ErrorFinLine keys
    /// are looked up one by one. Showing several such messages means reading several properties,
    /// and each read checks the display setting again.
    /// </summary>
    public static string ErrorFinLineMoreThanOneStepLevelGroupForSameFeeType
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLineMoreThanOneStepLevelGroupForSameFeeType);
          }
      }
    public static string ErrorFinLinePercentFeeNotInGlobalCurrency
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLinePercentFeeNotInGlobalCurrency);
          }
      }
    public static string ErrorFinLinePeriodicalFeeWithOverlappingPeriod
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLinePeriodicalFeeWithOverlappingPeriod);
          }
      }
    public static string ErrorFinLineSeveralOneTimeFeesOnTheSameDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLineSeveralOneTimeFeesOnTheSameDate);
          }
      }
    public static string ErrorFinLineStepLevelGroupWithoutFeeWithZeroCeiling
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFinLineStepLevelGroupWithoutFeeWithZeroCeiling);
          }
      }
    public static string ErrorFirstAmortizationsDateLaterThanEndDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFirstAmortizationsDateLaterThanEndDate);
          }
      }
    public static string ErrorFirstAmortizationsDateLessThanFirstInterestsDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFirstAmortizationsDateLessThanFirstInterestsDate);
          }
      }
    public static string ErrorFirstAmortizationsDateLessThanLastInitialPayment
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFirstAmortizationsDateLessThanLastInitialPayment);
          }
      }
    /// <summary>
    /// Digits inside a key, such as the 2 in ErrorFirstDateLaterThan2Periods, are plain characters
    /// of the resource name. The getter does not parse them, and the key-display result is
    /// "l:ErrorFirstDateLaterThan2Periods" unchanged.
    /// </summary>
    public static string ErrorFirstDateLaterThan2Periods
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFirstDateLaterThan2Periods);
          }
      }
    public static string ErrorFirstDateLessThanStartDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFirstDateLessThanStartDate);
          }
      }
    public static string ErrorFirstDateNotEqualToEndDateForBullet
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFirstDateNotEqualToEndDateForBullet);
          }
      }
    public static string ErrorFirstInterestsDateLaterThanEndDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFirstInterestsDateLaterThanEndDate);
          }
      }
    public static string ErrorFirstRedemptionAmountIsGreaterThanTrnAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFirstRedemptionAmountIsGreaterThanTrnAmount);
          }
      }
    public static string ErrorFlowAccountsDontBelongToSideA
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorFlowAccountsDontBelongToSideA);
          }
      }
    public static string ErrorGuarantyAmountMustBeLessThanTrnAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorGuarantyAmountMustBeLessThanTrnAmount);
          }
      }
    public static string ErrorGuarantyPaymentDateMoreThanStartDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorGuarantyPaymentDateMoreThanStartDate);
          }
      }
    public static string ErrorGuarantyRepaymentDateLessOrMoreThanEndDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorGuarantyRepaymentDateLessOrMoreThanEndDate);
          }
      }
    public static string ErrorIncorrectCalculatedTrnAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorIncorrectCalculatedTrnAmount);
          }
      }
    public static string ErrorIncorrectCounterpartyForIntercoTrn
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorIncorrectCounterpartyForIntercoTrn);
          }
      }
    public static string ErrorInitialFlowAccsDontBelongToSideA
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorInitialFlowAccsDontBelongToSideA);
          }
      }
    public static string ErrorInterestCreditCodeIsNotCredit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorInterestCreditCodeIsNotCredit);
          }
      }
    public static string ErrorInterestDebitCodeIsNotDebit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorInterestDebitCodeIsNotDebit);
          }
      }
    public static string ErrorInterestFlowAccsDontBelongToSideA
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorInterestFlowAccsDontBelongToSideA);
          }
      }
    public static string ErrorInvalidCategoryAndSubcategoryPair
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorInvalidCategoryAndSubcategoryPair);
          }
      }
    public static string ErrorInvalidFirstPaymentDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorInvalidFirstPaymentDate);
          }
      }
    public static string ErrorInvalidLastPaymentDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorInvalidLastPaymentDate);
          }
      }
    public static string ErrorInvalidPaymentsSum
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorInvalidPaymentsSum);
          }
      }
    public static string ErrorInvalidPeriodicityForTermTrn
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorInvalidPeriodicityForTermTrn);
          }
      }
    public static string ErrorInvalidRateCoefficient
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorInvalidRateCoefficient);
          }
      }
    public static string ErrorMaturityFlowAccsDontBelongToSideA
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorMaturityFlowAccsDontBelongToSideA);
          }
      }
    /// <summary>
    /// ErrorMustBeGreater is a shorter sibling of ErrorDateMustBeGreaterThan with its own entry. If
    /// its text expects values, those can only be supplied through the two-argument GetString, not
    /// through this property.
    /// </summary>
    public static string ErrorMustBeGreater
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorMustBeGreater);
          }
      }
    public static string ErrorOptionalPostingMaturityFromMustBeEarlierLatestCF
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorOptionalPostingMaturityFromMustBeEarlierLatestCF);
          }
      }
    public static string ErrorOptionalPostingMaturityToMustBeLaterThanMaturityFrom
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorOptionalPostingMaturityToMustBeLaterThanMaturityFrom);
          }
      }
    /// <summary>
    /// The getter does not know which pay date was duplicated. It returns the same stored text on
    /// every call with the same culture and setting, so listing the dates is left to the caller.
    /// </summary>
    public static string ErrorPaymentsWithDuplicatedPayDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorPaymentsWithDuplicatedPayDate);
          }
      }
    public static string ErrorPenaltyFlowCodeOfBankFlowsIsRequired
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorPenaltyFlowCodeOfBankFlowsIsRequired);
          }
      }
    public static string ErrorPenaltyFlowCodeOfIntercoFlowsIsRequired
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorPenaltyFlowCodeOfIntercoFlowsIsRequired);
          }
      }
    public static string ErrorRedemptionAmountCantBeZero
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorRedemptionAmountCantBeZero);
          }
      }
    public static string ErrorRedemptionAmountMustBeLessOrEqualToPrevOP
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorRedemptionAmountMustBeLessOrEqualToPrevOP);
          }
      }
    public static string ErrorRedemptionFlowCodeOfBankFlowsIsRequired
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorRedemptionFlowCodeOfBankFlowsIsRequired);
          }
      }
    public static string ErrorRedemptionFlowCodeOfIntercoFlowsIsRequired
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorRedemptionFlowCodeOfIntercoFlowsIsRequired);
          }
      }
    /// <summary>
    /// ErrorRenegotiationInvalidStartDateMaxBorder and the MinBorder key that follows are two
    /// separate lookups. A caller choosing between them decides which property to read; nothing
    /// here selects one by comparing dates.
    /// </summary>
    public static string ErrorRenegotiationInvalidStartDateMaxBorder
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorRenegotiationInvalidStartDateMaxBorder);
          }
      }
    public static string ErrorRenegotiationInvalidStartDateMinBorder
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorRenegotiationInvalidStartDateMinBorder);
          }
      }
    public static string ErrorRenegotiationIsNotAllowedForThisTransactionType
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorRenegotiationIsNotAllowedForThisTransactionType);
          }
      }
    public static string ErrorRenegotiationLastMaturityIsActual
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorRenegotiationLastMaturityIsActual);
          }
      }
    public static string ErrorResidualPaymentDateLessOrMoreThanEndDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorResidualPaymentDateLessOrMoreThanEndDate);
          }
      }
    public static string ErrorSideAParticipantCantBeIntermediary
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorSideAParticipantCantBeIntermediary);
          }
      }
    public static string ErrorSideBParticipantCantBeIntermediary
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorSideBParticipantCantBeIntermediary);
          }
      }
    public static string ErrorSingleTypeOfInterestsCapitalizationMustBeSelected
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorSingleTypeOfInterestsCapitalizationMustBeSelected);
          }
      }
    public static string ErrorStartDateLessThanTrnDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorStartDateLessThanTrnDate);
          }
      }
    public static string ErrorTaxFlowAccsDontBelongToSideA
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorTaxFlowAccsDontBelongToSideA);
          }
      }
    public static string ErrorTheSameParticipantsInTransaction
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorTheSameParticipantsInTransaction);
          }
      }
    public static string ErrorTransactionHasActualFlows
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorTransactionHasActualFlows);
          }
      }
    /// <summary>
    /// Like the other Error keys, this one only returns text. The getter touches no amount and
    /// cannot fail for a particular transaction value; its only failure is a missing resource set,
    /// which makes ResourceManager throw MissingManifestResourceException.
    /// </summary>
    public static string ErrorTrnAmountLessZero
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorTrnAmountLessZero);
          }
      }
    public static string ErrorTrnCcyMustBeEqualToFinLineCcy
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorTrnCcyMustBeEqualToFinLineCcy);
          }
      }
    public static string ErrorTrnTypeHasNotIntercoFlows
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorTrnTypeHasNotIntercoFlows);
          }
      }
    public static string ErrorTrnTypeNotCorrespondToFinLine
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorTrnTypeNotCorrespondToFinLine);
          }
      }
    /// <summary>
    /// ErrorValueCannotBeNone and the later None key are unrelated entries. The word None inside
    /// this key is part of its name, not a reference to the None entry's text.
    /// </summary>
    public static string ErrorValueCannotBeNone
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorValueCannotBeNone);
          }
      }
    public static string ErrorWrongFlowCodeDirection
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ErrorWrongFlowCodeDirection);
          }
      }
    /// <summary>
    /// ExternalAccount follows the error block in sort order. From here the keys return to short
    /// labels, which behave exactly like the messages: one lookup per read with no formatting.
    /// </summary>
    public static string ExternalAccount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ExternalAccount);
          }
      }
    public static string Fee
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Fee);
          }
      }
    public static string FeeAcc
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FeeAcc);
          }
      }
    public static string FeeCredit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FeeCredit);
          }
      }
    public static string FeeDebit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FeeDebit);
          }
      }
    public static string Fees
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Fees);
          }
      }
    /// <summary>
    /// FeesAndTaxes precedes FeeSingle because the ordering ignores case. Comparing "feesandtaxes"
    /// with "feesingle", the fifth letters a and i decide, and Fees sorts before both as their
    /// shorter prefix.
    /// </summary>
    public static string FeesAndTaxes
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FeesAndTaxes);
          }
      }
    public static string FeeSingle
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FeeSingle);
          }
      }
    public static string FictitiousLength
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FictitiousLength);
          }
      }
    public static string Files
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Files);
          }
      }
    public static string FinalDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FinalDate);
          }
      }
    public static string FinancialLine
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FinancialLine);
          }
      }
    public static string FinancialLineDetail
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FinancialLineDetail);
          }
      }
    /// <summary>
    /// FinancialLineDetail_DetailType and FinancialLineDetail_TrnType carry their underscore into
    /// the key. They are looked up separately from FinancialLineDetail, whose text is not a prefix
    /// of theirs unless the resource file makes it so.
    /// </summary>
    public static string FinancialLineDetail_DetailType
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FinancialLineDetail_DetailType);
          }
      }
    public static string FinancialLineDetail_TrnType
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FinancialLineDetail_TrnType);
          }
      }
    public static string Financing
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Financing);
          }
      }
    public static string FinancingMinusInvestment
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FinancingMinusInvestment);
          }
      }
    public static string FinLineConversion
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FinLineConversion);
          }
      }
    public static string FinLineFee
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FinLineFee);
          }
      }
    public static string FinLineRate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FinLineRate);
          }
      }
    public static string FirstAnnuity
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FirstAnnuity);
          }
      }
    public static string FirstDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FirstDate);
          }
      }
    public static string FirstRedemption
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FirstRedemption);
          }
      }
    /// <summary>
    /// Fixed and FixedRate are separate entries, as are Variable and VariableRate further down.
    /// Showing a rate label does not require reading the shorter one first.
    /// </summary>
    public static string Fixed
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Fixed);
          }
      }
    public static string FixedRate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FixedRate);
          }
      }
    public static string FlatFee
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FlatFee);
          }
      }
    public static string FlatFees
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FlatFees);
          }
      }
    public static string Floor
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Floor);
          }
      }
    public static string FlowCodeIsRequired
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FlowCodeIsRequired);
          }
      }
    public static string Folder
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Folder);
          }
      }
    public static string Folders
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Folders);
          }
      }
    public static string Fortnight
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Fortnight);
          }
      }
    public static string Frequency
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Frequency);
          }
      }
    /// <summary>
    /// FXRate keeps its two leading capitals in the constant value. A resource entry named FxRate
    /// would not match, and the getter would then return null.
    /// </summary>
    public static string FXRate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.FXRate);
          }
      }
    public static string GeneralInfo
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.GeneralInfo);
          }
      }
    public static string GenerateFlows
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.GenerateFlows);
          }
      }
    public static string Global
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Global);
          }
      }
    public static string GlobalLimit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.GlobalLimit);
          }
      }
    public static string GlobalLimits
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.GlobalLimits);
          }
      }
    /// <summary>
    /// GlobalPerCurrency sits among other Global keys only by alphabetical order. Each has its own
    /// getter and entry, and none is produced by combining Global with another label.
    /// </summary>
    public static string GlobalPerCurrency
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.GlobalPerCurrency);
          }
      }
    public static string GlobalSchedule
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.GlobalSchedule);
          }
      }
    public static string GlobalVersion
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.GlobalVersion);
          }
      }
    /// <summary>
    /// GuaranteePayment and GuaranteeRepayment are spelled with -ee, while Guaranty and
    /// GuarantyPayment use -y. These are four distinct keys, and GuaranteePayment and
    /// GuarantyPayment do not share an entry.
    /// </summary>
    public static string GuaranteePayment
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.GuaranteePayment);
          }
      }
    public static string GuaranteeRepayment
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.GuaranteeRepayment);
          }
      }
    public static string Guaranty
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Guaranty);
          }
      }
    public static string GuarantyPayment
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.GuarantyPayment);
          }
      }
    public static string HasFinLine
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.HasFinLine);
          }
      }
    public static string IndemnityOfCancellation
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IndemnityOfCancellation);
          }
      }
    public static string IndexRates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IndexRates);
          }
      }
    public static string Initial
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Initial);
          }
      }
    public static string InitialAccount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InitialAccount);
          }
      }
    public static string InitialAccs
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InitialAccs);
          }
      }
    public static string InitialCredit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InitialCredit);
          }
      }
    public static string InitialDebit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InitialDebit);
          }
      }
    public static string IntercoAccounts
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IntercoAccounts);
          }
      }
    public static string IntercoAccountsCmp
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IntercoAccountsCmp);
          }
      }
    public static string IntercoAccountsCntrp
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IntercoAccountsCntrp);
          }
      }
    /// <summary>
    /// IntercoAccountsNotConnectedByChartError carries Error at the end instead of the start. It
    /// therefore sorts among the Interco keys rather than in the Error block, but it is looked up
    /// the same way.
    /// </summary>
    public static string IntercoAccountsNotConnectedByChartError
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IntercoAccountsNotConnectedByChartError);
          }
      }
    public static string IntercoChart
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IntercoChart);
          }
      }
    public static string IntercoChartDoesntExistForSelectedCompanies
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IntercoChartDoesntExistForSelectedCompanies);
          }
      }
    public static string IntercoCmpQPs
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IntercoCmpQPs);
          }
      }
    public static string IntercoCntrpQPs
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IntercoCntrpQPs);
          }
      }
    public static string IntercoFlowCodeIsRequired
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IntercoFlowCodeIsRequired);
          }
      }
    public static string IntercoFlows
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IntercoFlows);
          }
      }
    public static string IntercoFlowsType
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IntercoFlowsType);
          }
      }
    public static string Interest
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Interest);
          }
      }
    public static string InterestAccount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InterestAccount);
          }
      }
    public static string InterestRate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InterestRate);
          }
      }
    public static string InterestRates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InterestRates);
          }
      }
    public static string Interests
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Interests);
          }
      }
    public static string InterestsAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InterestsAmount);
          }
      }
    public static string InterestsCredit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InterestsCredit);
          }
      }
    public static string InterestsDebit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InterestsDebit);
          }
      }
    public static string InterestToPay
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InterestToPay);
          }
      }
    public static string Intermediaries
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Intermediaries);
          }
      }
    public static string Intermediary
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Intermediary);
          }
      }
    public static string Investment
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Investment);
          }
      }
    public static string InvestmentMinusFinancing
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.InvestmentMinusFinancing);
          }
      }
    public static string IrrevocablePeriods
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IrrevocablePeriods);
          }
      }
    public static string IsCapitalized
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IsCapitalized);
          }
      }
    public static string IsCarryForward
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IsCarryForward);
          }
      }
    public static string IsDebit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IsDebit);
          }
      }
    public static string IsEarlyRedemption
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IsEarlyRedemption);
          }
      }
    public static string IsGlobal
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IsGlobal);
          }
      }
    /// <summary>
    /// Despite the leading I, IShortTermTransaction, ITermTransaction and ITransactionDI are
    /// ordinary string properties like the rest. Their keys are the plain strings
    /// "IShortTermTransaction" and so on, and nothing in this class refers to a type of those
    /// names. IShortTermTransaction sorts after IsGlobal because, ignoring case, "ish" follows
    /// "isg".
    /// </summary>
    public static string IShortTermTransaction
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IShortTermTransaction);
          }
      }
    public static string IsInterest
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IsInterest);
          }
      }
    public static string IsManuallyChanged
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IsManuallyChanged);
          }
      }
    public static string IsRegulatedInterest
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.IsRegulatedInterest);
          }
      }
    public static string ITermTransaction
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ITermTransaction);
          }
      }
    public static string ITransactionDI
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ITransactionDI);
          }
      }
    public static string LessorCredit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.LessorCredit);
          }
      }
    public static string MainCcyAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.MainCcyAmount);
          }
      }
    public static string Margin
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Margin);
          }
      }
    public static string Maturity
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Maturity);
          }
      }
    public static string MaturityAccount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.MaturityAccount);
          }
      }
    public static string MaturityAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.MaturityAmount);
          }
      }
    public static string MaturityDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.MaturityDate);
          }
      }
    public static string MaturityDates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.MaturityDates);
          }
      }
    public static string MaturityFrom
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.MaturityFrom);
          }
      }
    public static string MaturityTo
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.MaturityTo);
          }
      }
    public static string Maximum
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Maximum);
          }
      }
    public static string Minimum
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Minimum);
          }
      }
    /// <summary>
    /// Module_Description and Module_Name follow the same pattern. Read at any time, they reflect
    /// the localization state at that moment, so text captured once early on stays as it was even
    /// if the user culture is later set differently.
    /// </summary>
    public static string Module_Description
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Module_Description);
          }
      }
    public static string Module_Name
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Module_Name);
          }
      }
    public static string Month
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Month);
          }
      }
    public static string MovableLeasing
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.MovableLeasing);
          }
      }
    public static string MovableLeasingFileStore
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.MovableLeasingFileStore);
          }
      }
    public static string Multiple
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Multiple);
          }
      }
    /// <summary>
    /// MustBeGreaterThanZero is a general entry separate from
    /// ErrorAmountOfCreditLineMustBeGreaterThanZero. Changing one text leaves the other unchanged.
    /// </summary>
    public static string MustBeGreaterThanZero
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.MustBeGreaterThanZero);
          }
      }
    public static string NetFlows
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.NetFlows);
          }
      }
    public static string NetRent
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.NetRent);
          }
      }
    public static string Next
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Next);
          }
      }
    public static string NextCurrentMonth
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.NextCurrentMonth);
          }
      }
    /// <summary>
    /// None here is a key whose constant holds the text "None". It is neither null nor empty, and
    /// it resolves to the entry named None like any other label.
    /// </summary>
    public static string None
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.None);
          }
      }
    public static string NotDiscounted
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.NotDiscounted);
          }
      }
    public static string Number
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Number);
          }
      }
    public static string NumberOfDays
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.NumberOfDays);
          }
      }
    public static string NumberOfPayments
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.NumberOfPayments);
          }
      }
    public static string OneTimeAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.OneTimeAmount);
          }
      }
    public static string OPMinusAmort
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.OPMinusAmort);
          }
      }
    /// <summary>
    /// Or, like And, is returned exactly as stored, with no surrounding spaces added by the getter.
    /// </summary>
    public static string Or
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Or);
          }
      }
    public static string Outstanding
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Outstanding);
          }
      }
    public static string OutstandingStructure
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.OutstandingStructure);
          }
      }
    public static string Paid
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Paid);
          }
      }
    public static string Participants
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Participants);
          }
      }
    public static string PartyBase2DI
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PartyBase2DI);
          }
      }
    public static string PayDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PayDate);
          }
      }
    public static string Payment
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Payment);
          }
      }
    public static string PaymentAcc
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PaymentAcc);
          }
      }
    public static string PaymentAccount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PaymentAccount);
          }
      }
    public static string PaymentCcy
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PaymentCcy);
          }
      }
    public static string PaymentDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PaymentDate);
          }
      }
    public static string Payments
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Payments);
          }
      }
    public static string PaymentScheduleBase
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PaymentScheduleBase);
          }
      }
    public static string Penalties
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Penalties);
          }
      }
    public static string Penalty
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Penalty);
          }
      }
    public static string PenaltyCredit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PenaltyCredit);
          }
      }
    public static string PenaltyDebit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PenaltyDebit);
          }
      }
    public static string PercAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PercAmount);
          }
      }
    /// <summary>
    /// The PercentOf keys from here to PercentOfUtilization are ten separate entries. A caller
    /// picking a label for a choice reads the matching property, and a missing entry affects only
    /// that one choice.
    /// </summary>
    public static string PercentOfAmortization
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PercentOfAmortization);
          }
      }
    public static string PercentOfAnnuity
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PercentOfAnnuity);
          }
      }
    public static string PercentOfAuthorization
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PercentOfAuthorization);
          }
      }
    public static string PercentOfInitialPrincipal
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PercentOfInitialPrincipal);
          }
      }
    public static string PercentOfInterests
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PercentOfInterests);
          }
      }
    public static string PercentOfNonUtilization
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PercentOfNonUtilization);
          }
      }
    public static string PercentOfOutstandingPrincipal
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PercentOfOutstandingPrincipal);
          }
      }
    public static string PercentOfRedemption
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PercentOfRedemption);
          }
      }
    public static string PercentOfTrnAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PercentOfTrnAmount);
          }
      }
    public static string PercentOfUtilization
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PercentOfUtilization);
          }
      }
    public static string PeriodicAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PeriodicAmount);
          }
      }
    public static string Periodicity
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Periodicity);
          }
      }
    public static string Portfolio
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Portfolio);
          }
      }
    public static string Portfolios
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Portfolios);
          }
      }
    public static string Predetermined
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Predetermined);
          }
      }
    public static string Prepaid
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Prepaid);
          }
      }
    public static string PrevCcyAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PrevCcyAmount);
          }
      }
    public static string Previous
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Previous);
          }
      }
    public static string PrevVersion
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PrevVersion);
          }
      }
    public static string Principal
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Principal);
          }
      }
    public static string Properties
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Properties);
          }
      }
    /// <summary>
    /// PropertyMustBeChecked reads as a general message, but it is an ordinary fixed lookup. It
    /// names no property; that detail, if shown, must come from the caller.
    /// </summary>
    public static string PropertyMustBeChecked
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.PropertyMustBeChecked);
          }
      }
    public static string Quarter
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Quarter);
          }
      }
    public static string QuotationPlace
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.QuotationPlace);
          }
      }
    /// <summary>
    /// Rate, RateAmount, Rates, RateType, RateTypes, RateUpdateParams and RateValue are seven
    /// independent entries. Each getter passes its own full constant, so no text is formed from the
    /// shorter Rate entry.
    /// </summary>
    public static string Rate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Rate);
          }
      }
    public static string RateAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RateAmount);
          }
      }
    public static string Rates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Rates);
          }
      }
    public static string RateType
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RateType);
          }
      }
    public static string RateTypes
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RateTypes);
          }
      }
    public static string RateUpdateParams
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RateUpdateParams);
          }
      }
    public static string RateValue
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RateValue);
          }
      }
    /// <summary>
    /// A property read inside a loop repeats the display check and the ResourceManager lookup on
    /// every pass. For SR.RecalculateSchedule in a loop over many rows, reading it once before the
    /// loop gives the same text at one lookup.
    /// </summary>
    public static string RecalculateSchedule
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RecalculateSchedule);
          }
      }
    public static string Received
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Received);
          }
      }
    public static string Redemption
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Redemption);
          }
      }
    public static string RedemptionAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RedemptionAmount);
          }
      }
    public static string RedemptionCcy
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RedemptionCcy);
          }
      }
    public static string RedemptionCredit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RedemptionCredit);
          }
      }
    public static string RedemptionDebit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RedemptionDebit);
          }
      }
    public static string ReferenceCcy
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ReferenceCcy);
          }
      }
    public static string RegulatedInterests
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RegulatedInterests);
          }
      }
    public static string RenegotiationDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RenegotiationDate);
          }
      }
    public static string RenegotiationGroup
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RenegotiationGroup);
          }
      }
    public static string RenegotiationType
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RenegotiationType);
          }
      }
    public static string Rent
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Rent);
          }
      }
    public static string RentAccount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RentAccount);
          }
      }
    public static string RentIT
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RentIT);
          }
      }
    public static string Repayment
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Repayment);
          }
      }
    public static string RepaymentAccount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RepaymentAccount);
          }
      }
    public static string RepaymentDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RepaymentDate);
          }
      }
    public static string ReportCcy
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ReportCcy);
          }
      }
    public static string Residual
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Residual);
          }
      }
    public static string ResidualValue
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ResidualValue);
          }
      }
    public static string RiskDays
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.RiskDays);
          }
      }
    public static string Schedule
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Schedule);
          }
      }
    /// <summary>
    /// SelectInFilterOrSetInSettings is a single entry. Its text is not built from the Or entry and
    /// a setting name; it is returned whole from the resource file.
    /// </summary>
    public static string SelectInFilterOrSetInSettings
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.SelectInFilterOrSetInSettings);
          }
      }
    public static string Semester
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Semester);
          }
      }
    public static string SerieAuthorization
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.SerieAuthorization);
          }
      }
    public static string SerieAvailable
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.SerieAvailable);
          }
      }
    public static string SerieGroup
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.SerieGroup);
          }
      }
    public static string SerieUse
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.SerieUse);
          }
      }
    public static string Setup
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Setup);
          }
      }
    /// <summary>
    /// ShortTermTrn_Open and ShortTermTrn_Settle keep the underscore in both the constant and the
    /// expected resource name. In key-display mode they show as "l:ShortTermTrn_Open" and
    /// "l:ShortTermTrn_Settle".
    /// </summary>
    public static string ShortTermTrn_Open
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ShortTermTrn_Open);
          }
      }
    public static string ShortTermTrn_Settle
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ShortTermTrn_Settle);
          }
      }
    public static string SixMonths
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.SixMonths);
          }
      }
    public static string Standard
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Standard);
          }
      }
    public static string StartDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.StartDate);
          }
      }
    public static string StartValidityPeriodFrom
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.StartValidityPeriodFrom);
          }
      }
    public static string StartValidityPeriodTo
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.StartValidityPeriodTo);
          }
      }
    /// <summary>
    /// The three StatementOrigin_ keys are separate from BondCredit, Discount and StraightLoan.
    /// Reading StatementOrigin_BondCredit does not fall back to the BondCredit entry when its own
    /// entry is missing; it returns null.
    /// </summary>
    public static string StatementOrigin_BondCredit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.StatementOrigin_BondCredit);
          }
      }
    public static string StatementOrigin_Discount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.StatementOrigin_Discount);
          }
      }
    public static string StatementOrigin_StraightLoan
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.StatementOrigin_StraightLoan);
          }
      }
    public static string StatusDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.StatusDate);
          }
      }
    public static string Statuses
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Statuses);
          }
      }
    public static string StraightLoan
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.StraightLoan);
          }
      }
    public static string StraightLoanFileStore
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.StraightLoanFileStore);
          }
      }
    public static string StraightLoanSchedule
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.StraightLoanSchedule);
          }
      }
    public static string SubCategories
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.SubCategories);
          }
      }
    public static string SubCategory
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.SubCategory);
          }
      }
    public static string Subtotal
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Subtotal);
          }
      }
    public static string SubtotalFinancing
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.SubtotalFinancing);
          }
      }
    public static string SubtotalInvestment
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.SubtotalInvestment);
          }
      }
    public static string Tax
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Tax);
          }
      }
    public static string TaxAcc
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TaxAcc);
          }
      }
    public static string TaxCredit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TaxCredit);
          }
      }
    public static string TaxDebit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TaxDebit);
          }
      }
    public static string Taxes
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Taxes);
          }
      }
    public static string TermBorrowing
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TermBorrowing);
          }
      }
    public static string TermBorrowingFileStore
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TermBorrowingFileStore);
          }
      }
    public static string TermBorrowingSchedule
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TermBorrowingSchedule);
          }
      }
    public static string TermDeposit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TermDeposit);
          }
      }
    public static string TermDepositFileStore
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TermDepositFileStore);
          }
      }
    public static string TermDepositSchedule
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TermDepositSchedule);
          }
      }
    public static string TermLoan
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TermLoan);
          }
      }
    public static string TermLoanFileStore
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TermLoanFileStore);
          }
      }
    /// <summary>
    /// TermLoan, TermLoanFileStore and TermLoanSchedule follow the same triple pattern as the
    /// TermDeposit and TermBorrowing keys above. Each of the nine getters performs its own lookup.
    /// </summary>
    public static string TermLoanSchedule
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TermLoanSchedule);
          }
      }
    public static string TermTrnAmortizations
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TermTrnAmortizations);
          }
      }
    public static string TermTrnInterests
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TermTrnInterests);
          }
      }
    public static string TheorDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TheorDate);
          }
      }
    public static string TheoreticalInterest
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TheoreticalInterest);
          }
      }
    public static string Totalization
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Totalization);
          }
      }
    public static string TransactionAlreadyHasRenegotiation
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TransactionAlreadyHasRenegotiation);
          }
      }
    /// <summary>
    /// TransactionCode, TrnCode and TrxCode are three different keys with three constants and three
    /// resource entries, even if their texts coincide in some language. Each getter reads only its
    /// own entry.
    /// </summary>
    public static string TransactionCode
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TransactionCode);
          }
      }
    public static string TransactionDoesntSupportOptionalFlowPosting
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TransactionDoesntSupportOptionalFlowPosting);
          }
      }
    public static string TransactionFlowsWasNotGeneratedRenegotiationForbidden
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TransactionFlowsWasNotGeneratedRenegotiationForbidden);
          }
      }
    public static string Transactions
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Transactions);
          }
      }
    public static string TransactionsTypes
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TransactionsTypes);
          }
      }
    public static string TransactionType
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TransactionType);
          }
      }
    /// <summary>
    /// TransactionWasEntirelyRedeemed is fixed text with no parameters. The getter cannot tell
    /// which transaction it concerns and returns the same string for all of them.
    /// </summary>
    public static string TransactionWasEntirelyRedeemed
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TransactionWasEntirelyRedeemed);
          }
      }
    public static string TransactionWithRenegotiationCantBeModified
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TransactionWithRenegotiationCantBeModified);
          }
      }
    public static string TrnAmount
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnAmount);
          }
      }
    public static string TrnBankAccounts
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnBankAccounts);
          }
      }
    public static string TrnCode
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnCode);
          }
      }
    public static string TrnCurrencies
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnCurrencies);
          }
      }
    public static string TrnDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnDate);
          }
      }
    public static string TrnEndDateFromDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnEndDateFromDate);
          }
      }
    public static string TrnEndDateToDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnEndDateToDate);
          }
      }
    public static string TrnInterestMaturityDates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnInterestMaturityDates);
          }
      }
    public static string TrnInterests
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnInterests);
          }
      }
    public static string TrnMaturityDates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnMaturityDates);
          }
      }
    public static string TrnRates
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnRates);
          }
      }
    public static string TrnStartDateFromDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnStartDateFromDate);
          }
      }
    public static string TrnStartDateToDate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnStartDateToDate);
          }
      }
    public static string TrnTypes
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrnTypes);
          }
      }
    public static string TrxCode
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrxCode);
          }
      }
    public static string TrxCodes
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrxCodes);
          }
      }
    public static string TrxNumber
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TrxNumber);
          }
      }
    public static string TypeId
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.TypeId);
          }
      }
    public static string Use
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Use);
          }
      }
    public static string UseBankAccountBalance
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.UseBankAccountBalance);
          }
      }
    public static string UseFirstAnnuity
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.UseFirstAnnuity);
          }
      }
    public static string UseIntercoAccountBalance
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.UseIntercoAccountBalance);
          }
      }
    public static string UseOutstandingBalance
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.UseOutstandingBalance);
          }
      }
    public static string ValidationErrFeeFlowCodeDebit
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ValidationErrFeeFlowCodeDebit);
          }
      }
    public static string ValidationErrTaxAmortizationRequired
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ValidationErrTaxAmortizationRequired);
          }
      }
    public static string ValidationErrTaxFlagRequired
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ValidationErrTaxFlagRequired);
          }
      }
    public static string ValidationErrTaxInterestRequired
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ValidationErrTaxInterestRequired);
          }
      }
    /// <summary>
    /// The key ends in lowercase "to". Because the lookup is case-sensitive, the resource entry
    /// must be named ValidationSelectedValuesNotCorrespondingto with that lowercase ending, or the
    /// getter returns null.
    /// </summary>
    public static string ValidationSelectedValuesNotCorrespondingto
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ValidationSelectedValuesNotCorrespondingto);
          }
      }
    /// <summary>
    /// ValidFrom, ValidityFrom and ValidityPeriodFrom, with their To counterparts below, are six
    /// separate keys. Picking the wrong property shows a different entry, because none of them is
    /// derived from another.
    /// </summary>
    public static string ValidFrom
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ValidFrom);
          }
      }
    public static string ValidityFrom
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ValidityFrom);
          }
      }
    public static string ValidityPeriodFrom
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ValidityPeriodFrom);
          }
      }
    public static string ValidityPeriodTo
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ValidityPeriodTo);
          }
      }
    public static string ValidityTo
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ValidityTo);
          }
      }
    public static string ValidTo
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ValidTo);
          }
      }
    public static string Variable
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Variable);
          }
      }
    public static string VariableRate
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.VariableRate);
          }
      }
    /// <summary>
    /// VAT is kept in capitals in the constant, so the resource entry must be named VAT exactly;
    /// Vat would not match.
    /// </summary>
    public static string VAT
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.VAT);
          }
      }
    public static string ViewType
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ViewType);
          }
      }
    public static string Week
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Week);
          }
      }
    /// <summary>
    /// Week and Year sit with the other period labels such as Day, Month and Quarter. Each is an
    /// independent lookup, with no numeric value attached to any of them.
    /// </summary>
    public static string Year
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Year);
          }
      }
    public static string Yield
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.Yield);
          }
      }
    /// <summary>
    /// ZeroCoupon is the last property. A new key placed after it in sort order would also go after
    /// the last constant in Keys_SR.
    /// </summary>
    public static string ZeroCoupon
      {
          get
          {
              return Keys_SR.GetString(Keys_SR.ZeroCoupon);
          }
      }
    /// <summary>
    /// Keys_SR is nested in SR and holds the resource names together with the lookup. The constants
    /// are the names SR's getters pass on, while resourceManager and the two GetString overloads do
    /// the work. Code elsewhere can pass one of these constants to the second overload when a text
    /// needs arguments, which no SR property supplies.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
    public class Keys_SR
    {

      /// <summary>
      /// Each constant's value repeats its own name, so Keys_SR.Account is "Account". Being const,
      /// the value is copied into every compiled caller, including other assemblies, and a changed
      /// value reaches those callers only after they are rebuilt. Reading a constant does not run
      /// the class initializer, so it does not create the ResourceManager.
      /// </summary>
      public const string Account = "Account";
      public const string Account2DI = "Account2DI";
      public const string Account2DICantExistWithoutAccount2Cash = "Account2DICantExistWithoutAccount2Cash";
      public const string AccountBase2DI = "AccountBase2DI";
      public const string AccountC = "AccountC";
      public const string AccountCP = "AccountCP";
      public const string Accounts = "Accounts";
      public const string AccrIntBasis = "AccrIntBasis";
      public const string ActionDuplicateCanBeAppliedForInitialTrnOnly = "ActionDuplicateCanBeAppliedForInitialTrnOnly";
      public const string ActualAmount = "ActualAmount";
      public const string AdditionalInfo = "AdditionalInfo";
      public const string AdjustFirstAmortization = "AdjustFirstAmortization";
      public const string AdjustInterests = "AdjustInterests";
      public const string AfterPeriods = "AfterPeriods";
      /// <summary>
      /// The constants follow the same case-insensitive order as SR's properties. Adding a key
      /// means adding three things that must agree: the constant here, the getter in SR, and the
      /// resource entry with the same name.
      /// </summary>
      public const string All = "All";
      public const string AllTransactions = "AllTransactions";
      public const string Amortization = "Amortization";
      public const string AmortizationAcc = "AmortizationAcc";
      public const string AmortizationCredit = "AmortizationCredit";
      public const string AmortizationDebit = "AmortizationDebit";
      public const string AmortizationRate = "AmortizationRate";
      public const string Amortizations = "Amortizations";
      public const string Amount = "Amount";
      public const string And = "And";
      public const string ApplicationDate = "ApplicationDate";
      public const string AppliedRate = "AppliedRate";
      public const string ApplyConversionForAuthorizationLine = "ApplyConversionForAuthorizationLine";
      public const string ATDate = "ATDate";
      public const string Authorization = "Authorization";
      public const string AuthorizationLine = "AuthorizationLine";
      public const string AvailabilityCondition = "AvailabilityCondition";
      public const string Available = "Available";
      public const string AvgRate = "AvgRate";
      public const string AWP = "AWP";
      public const string BalanceSheetNotes = "BalanceSheetNotes";
      public const string BalanceSheetNotesFilter = "BalanceSheetNotesFilter";
      public const string BalanceSheetNotesStructure = "BalanceSheetNotesStructure";
      public const string Bank = "Bank";
      public const string Bank2DI = "Bank2DI";
      public const string BankAccount2DI = "BankAccount2DI";
      public const string BankAccounts = "BankAccounts";
      public const string BankBranch2DI = "BankBranch2DI";
      public const string BankBranchAccount2DI = "BankBranchAccount2DI";
      public const string BankFlowCodeIsRequired = "BankFlowCodeIsRequired";
      public const string BankFlows = "BankFlows";
      public const string BankQPs = "BankQPs";
      public const string BaseFinancialLine_AllAccounts = "BaseFinancialLine_AllAccounts";
      public const string BaseFinancialLine_AllCompanies = "BaseFinancialLine_AllCompanies";
      public const string BaseFinancialLine_AllCounterparties = "BaseFinancialLine_AllCounterparties";
      public const string BaseFinancialLine_AllTrnTypes = "BaseFinancialLine_AllTrnTypes";
      public const string BondCredit = "BondCredit";
      public const string BondCreditFileStore = "BondCreditFileStore";
      public const string Both = "Both";
      public const string BrokenAtBeginning = "BrokenAtBeginning";
      public const string BrokenAtEnd = "BrokenAtEnd";
      public const string BrokenBeginningRates = "BrokenBeginningRates";
      public const string BrokenEndRates = "BrokenEndRates";
      public const string Bullet = "Bullet";
      public const string BuyOptionExercise = "BuyOptionExercise";
      public const string CalcBasis = "CalcBasis";
      public const string CalcRate = "CalcRate";
      public const string CalcType = "CalcType";
      public const string CalculateBy = "CalculateBy";
      public const string CalculateFor = "CalculateFor";
      public const string CalculationMode = "CalculationMode";
      public const string CarryForward = "CarryForward";
      public const string CarryForwardPayment = "CarryForwardPayment";
      public const string CashFlows = "CashFlows";
      public const string Categories = "Categories";
      public const string Category = "Category";
      public const string Ceiling = "Ceiling";
      public const string ChangeCcyQP = "ChangeCcyQP";
      public const string ChangeCcyRate = "ChangeCcyRate";
      public const string ChangeCcyRateDate = "ChangeCcyRateDate";
      public const string ChangeCurrency = "ChangeCurrency";
      public const string ChangeOnDate = "ChangeOnDate";
      public const string ChangeParticipants = "ChangeParticipants";
      public const string Charges = "Charges";
      public const string Code = "Code";
      public const string Coefficient = "Coefficient";
      public const string Companies = "Companies";
      public const string Company = "Company";
      public const string Company2DI = "Company2DI";
      public const string Compounded = "Compounded";
      public const string ConstantAmortization = "ConstantAmortization";
      public const string ConstantAnnuity = "ConstantAnnuity";
      public const string ConstantAnnuityByLevel = "ConstantAnnuityByLevel";
      public const string ConstantAnnuityVarRate = "ConstantAnnuityVarRate";
      /// <summary>
      /// ConterParties and Counterparties are two constants with different values, so they name two
      /// resource entries; neither is an alias of the other.
      /// </summary>
      public const string ConterParties = "ConterParties";
      public const string Counterparties = "Counterparties";
      public const string Counterparty = "Counterparty";
      public const string CounterParty2DI = "CounterParty2DI";
      public const string CounterPartyAccount2DI = "CounterPartyAccount2DI";
      public const string CounterpartyBank = "CounterpartyBank";
      public const string CounterpartyBranches = "CounterpartyBranches";
      public const string CreditLimit = "CreditLimit";
      public const string CreditLine = "CreditLine";
      public const string CreditLineReportFilter = "CreditLineReportFilter";
      public const string CreditLineReportStructure = "CreditLineReportStructure";
      public const string CreditLinesReport = "CreditLinesReport";
      public const string Currency = "Currency";
      public const string CurrencyRates = "CurrencyRates";
      public const string Date = "Date";
      public const string DateFrom = "DateFrom";
      public const string DateSteps = "DateSteps";
      public const string DateStepsValidationMessage = "DateStepsValidationMessage";
      public const string DateTo = "DateTo";
      public const string DateType = "DateType";
      public const string Day = "Day";
      /// <summary>
      /// The DayCountBasis_ values contain underscores and digits, which are legal both in C#
      /// identifiers and in resource names. The constants can therefore repeat the key text
      /// exactly.
      /// </summary>
      public const string DayCountBasis_30_360 = "DayCountBasis_30_360";
      public const string DayCountBasis_30_365 = "DayCountBasis_30_365";
      public const string DayCountBasis_Exact_360 = "DayCountBasis_Exact_360";
      public const string DayCountBasis_Exact_365 = "DayCountBasis_Exact_365";
      public const string DayCountBasis_Exact_Exact = "DayCountBasis_Exact_Exact";
      public const string DaysNumber = "DaysNumber";
      public const string Decade = "Decade";
      public const string Deferment = "Deferment";
      public const string Delta = "Delta";
      public const string Description = "Description";
      public const string Details = "Details";
      public const string Dimension = "Dimension";
      public const string DiOutstandingFilter = "DiOutstandingFilter";
      public const string Discount = "Discount";
      public const string DiscountFileStore = "DiscountFileStore";
      public const string DisplayDetails = "DisplayDetails";
      public const string DITransactionProperties_FinLineQP = "DITransactionProperties_FinLineQP";
      public const string DiTreasuryFilter = "DiTreasuryFilter";
      public const string DiTreasuryStructure = "DiTreasuryStructure";
      public const string EarlyRedemption = "EarlyRedemption";
      public const string EndDate = "EndDate";
      public const string EndOfMonth = "EndOfMonth";
      public const string EndValidityPeriodFrom = "EndValidityPeriodFrom";
      public const string EndValidityPeriodTo = "EndValidityPeriodTo";
      public const string Entity = "Entity";
      /// <summary>
      /// The Error-prefixed constants form one run only because of the alphabetical order; nothing
      /// in the code groups them. Their values are looked up the same way as any label.
      /// </summary>
      public const string ErrorAccountNotCorrespondToFinLine = "ErrorAccountNotCorrespondToFinLine";
      public const string ErrorAmortizationsFictiousLengthLessThanAmortizationPayments = "ErrorAmortizationsFictiousLengthLessThanAmortizationPayments";
      public const string ErrorAmortizationsFlowAccsDontBelongToSideA = "ErrorAmortizationsFlowAccsDontBelongToSideA";
      public const string ErrorAmortizationsPeriodicityLessThanInterests = "ErrorAmortizationsPeriodicityLessThanInterests";
      public const string ErrorAmortizationsPrepaidInterestsPostpaid = "ErrorAmortizationsPrepaidInterestsPostpaid";
      public const string ErrorAmortizationsWithoutEndOfMonth = "ErrorAmortizationsWithoutEndOfMonth";
      public const string ErrorAmountOfCreditLineMustBeGreaterThanZero = "ErrorAmountOfCreditLineMustBeGreaterThanZero";
      public const string ErrorAtLeastOneEntityMustBeSelected = "ErrorAtLeastOneEntityMustBeSelected";
      public const string ErrorAtLeastOneTypeOfRatesMustBeSelected = "ErrorAtLeastOneTypeOfRatesMustBeSelected";
      public const string ErrorBankOrIntercoFlagIsRequired = "ErrorBankOrIntercoFlagIsRequired";
      public const string ErrorBrokenBeginningNotAvailableForSuchDates = "ErrorBrokenBeginningNotAvailableForSuchDates";
      public const string ErrorBrokenEndNotAvailableForSuchDates = "ErrorBrokenEndNotAvailableForSuchDates";
      public const string ErrorCantUpdateTransactionWithActualFlows = "ErrorCantUpdateTransactionWithActualFlows";
      public const string ErrorCapitalizationCantBeUsedForPrepaidTransactions = "ErrorCapitalizationCantBeUsedForPrepaidTransactions";
      public const string ErrorCarryForwardAmountMustBeLessOrEqualToPrevVersion = "ErrorCarryForwardAmountMustBeLessOrEqualToPrevVersion";
      public const string ErrorCarryForwardInvalidApplicationDate = "ErrorCarryForwardInvalidApplicationDate";
      public const string ErrorCarryForwardTrnAmountMismatch = "ErrorCarryForwardTrnAmountMismatch";
      public const string ErrorCompanyNotCorrespondToFinLine = "ErrorCompanyNotCorrespondToFinLine";
      public const string ErrorCounterpartyNotCorrespondToFinLine = "ErrorCounterpartyNotCorrespondToFinLine";
      public const string ErrorCreditLineInvalidCciesInEntityDetails = "ErrorCreditLineInvalidCciesInEntityDetails";
      public const string ErrorCreditLineMustBeSelectedForTransaction = "ErrorCreditLineMustBeSelectedForTransaction";
      public const string ErrorDateMustBeGreaterThan = "ErrorDateMustBeGreaterThan";
      public const string ErrorEachAccountMustBelongToAtLeastOneBankBranchOfSelectedBanks = "ErrorEachAccountMustBelongToAtLeastOneBankBranchOfSelectedBanks";
      public const string ErrorEachAccountMustBelongToAtLeastOneSelectedCompany = "ErrorEachAccountMustBelongToAtLeastOneSelectedCompany";
      public const string ErrorEndDateMustBeEqualToStartDate = "ErrorEndDateMustBeEqualToStartDate";
      public const string ErrorEndDateMustBeLaterThanStartDate = "ErrorEndDateMustBeLaterThanStartDate";
      public const string ErrorEndOfMonthOptionIsNotAvailableForSuchDate = "ErrorEndOfMonthOptionIsNotAvailableForSuchDate";
      public const string ErrorEntityCodeIsRequiredInFinLineDetails = "ErrorEntityCodeIsRequiredInFinLineDetails";
      public const string ErrorExternalAccIsOptionalIf = "ErrorExternalAccIsOptionalIf";
      public const string ErrorFeeFlowAccsDontBelongToSideA = "ErrorFeeFlowAccsDontBelongToSideA";
      public const string ErrorFinLineCollectionFieldIsUsedInTrn = "ErrorFinLineCollectionFieldIsUsedInTrn";
      public const string ErrorFinLineDetailInvalidAmount = "ErrorFinLineDetailInvalidAmount";
      public const string ErrorFinLineDetailWithCcyDuplicates = "ErrorFinLineDetailWithCcyDuplicates";
      public const string ErrorFinLineDetailWithInvalidEntity = "ErrorFinLineDetailWithInvalidEntity";
      public const string ErrorFinLineFeeEndDateIsLaterThanValidityToDate = "ErrorFinLineFeeEndDateIsLaterThanValidityToDate";
      public const string ErrorFinLineFeeStartDateIsEarlierThanValidityFromDate = "ErrorFinLineFeeStartDateIsEarlierThanValidityFromDate";
      public const string ErrorFinLineFieldIsUsedInTransaction = "ErrorFinLineFieldIsUsedInTransaction";
      public const string ErrorFinLineMembersOfStelLevelGroupWithDifferentCcyAndDates = "ErrorFinLineMembersOfStelLevelGroupWithDifferentCcyAndDates";
      public const string ErrorFinLineMoreThanOneStepLevelGroupForSameFeeType = "ErrorFinLineMoreThanOneStepLevelGroupForSameFeeType";
      public const string ErrorFinLinePercentFeeNotInGlobalCurrency = "ErrorFinLinePercentFeeNotInGlobalCurrency";
      public const string ErrorFinLinePeriodicalFeeWithOverlappingPeriod = "ErrorFinLinePeriodicalFeeWithOverlappingPeriod";
      public const string ErrorFinLineSeveralOneTimeFeesOnTheSameDate = "ErrorFinLineSeveralOneTimeFeesOnTheSameDate";
      public const string ErrorFinLineStepLevelGroupWithoutFeeWithZeroCeiling = "ErrorFinLineStepLevelGroupWithoutFeeWithZeroCeiling";
      public const string ErrorFirstAmortizationsDateLaterThanEndDate = "ErrorFirstAmortizationsDateLaterThanEndDate";
      public const string ErrorFirstAmortizationsDateLessThanFirstInterestsDate = "ErrorFirstAmortizationsDateLessThanFirstInterestsDate";
      public const string ErrorFirstAmortizationsDateLessThanLastInitialPayment = "ErrorFirstAmortizationsDateLessThanLastInitialPayment";
      public const string ErrorFirstDateLaterThan2Periods = "ErrorFirstDateLaterThan2Periods";
      public const string ErrorFirstDateLessThanStartDate = "ErrorFirstDateLessThanStartDate";
      public const string ErrorFirstDateNotEqualToEndDateForBullet = "ErrorFirstDateNotEqualToEndDateForBullet";
      public const string ErrorFirstInterestsDateLaterThanEndDate = "ErrorFirstInterestsDateLaterThanEndDate";
      public const string ErrorFirstRedemptionAmountIsGreaterThanTrnAmount = "ErrorFirstRedemptionAmountIsGreaterThanTrnAmount";
      public const string ErrorFlowAccountsDontBelongToSideA = "ErrorFlowAccountsDontBelongToSideA";
      public const string ErrorGuarantyAmountMustBeLessThanTrnAmount = "ErrorGuarantyAmountMustBeLessThanTrnAmount";
      public const string ErrorGuarantyPaymentDateMoreThanStartDate = "ErrorGuarantyPaymentDateMoreThanStartDate";
      public const string ErrorGuarantyRepaymentDateLessOrMoreThanEndDate = "ErrorGuarantyRepaymentDateLessOrMoreThanEndDate";
      public const string ErrorIncorrectCalculatedTrnAmount = "ErrorIncorrectCalculatedTrnAmount";
      public const string ErrorIncorrectCounterpartyForIntercoTrn = "ErrorIncorrectCounterpartyForIntercoTrn";
      public const string ErrorInitialFlowAccsDontBelongToSideA = "ErrorInitialFlowAccsDontBelongToSideA";
      public const string ErrorInterestCreditCodeIsNotCredit = "ErrorInterestCreditCodeIsNotCredit";
      public const string ErrorInterestDebitCodeIsNotDebit = "ErrorInterestDebitCodeIsNotDebit";
      public const string ErrorInterestFlowAccsDontBelongToSideA = "ErrorInterestFlowAccsDontBelongToSideA";
      public const string ErrorInvalidCategoryAndSubcategoryPair = "ErrorInvalidCategoryAndSubcategoryPair";
      public const string ErrorInvalidFirstPaymentDate = "ErrorInvalidFirstPaymentDate";
      public const string ErrorInvalidLastPaymentDate = "ErrorInvalidLastPaymentDate";
      public const string ErrorInvalidPaymentsSum = "ErrorInvalidPaymentsSum";
      public const string ErrorInvalidPeriodicityForTermTrn = "ErrorInvalidPeriodicityForTermTrn";
      public const string ErrorInvalidRateCoefficient = "ErrorInvalidRateCoefficient";
      public const string ErrorMaturityFlowAccsDontBelongToSideA = "ErrorMaturityFlowAccsDontBelongToSideA";
      public const string ErrorMustBeGreater = "ErrorMustBeGreater";
      public const string ErrorOptionalPostingMaturityFromMustBeEarlierLatestCF = "ErrorOptionalPostingMaturityFromMustBeEarlierLatestCF";
      public const string ErrorOptionalPostingMaturityToMustBeLaterThanMaturityFrom = "ErrorOptionalPostingMaturityToMustBeLaterThanMaturityFrom";
      public const string ErrorPaymentsWithDuplicatedPayDate = "ErrorPaymentsWithDuplicatedPayDate";
      public const string ErrorPenaltyFlowCodeOfBankFlowsIsRequired = "ErrorPenaltyFlowCodeOfBankFlowsIsRequired";
      public const string ErrorPenaltyFlowCodeOfIntercoFlowsIsRequired = "ErrorPenaltyFlowCodeOfIntercoFlowsIsRequired";
      public const string ErrorRedemptionAmountCantBeZero = "ErrorRedemptionAmountCantBeZero";
      public const string ErrorRedemptionAmountMustBeLessOrEqualToPrevOP = "ErrorRedemptionAmountMustBeLessOrEqualToPrevOP";
      public const string ErrorRedemptionFlowCodeOfBankFlowsIsRequired = "ErrorRedemptionFlowCodeOfBankFlowsIsRequired";
      public const string ErrorRedemptionFlowCodeOfIntercoFlowsIsRequired = "ErrorRedemptionFlowCodeOfIntercoFlowsIsRequired";
      public const string ErrorRenegotiationInvalidStartDateMaxBorder = "ErrorRenegotiationInvalidStartDateMaxBorder";
      public const string ErrorRenegotiationInvalidStartDateMinBorder = "ErrorRenegotiationInvalidStartDateMinBorder";
      public const string ErrorRenegotiationIsNotAllowedForThisTransactionType = "ErrorRenegotiationIsNotAllowedForThisTransactionType";
      public const string ErrorRenegotiationLastMaturityIsActual = "ErrorRenegotiationLastMaturityIsActual";
      public const string ErrorResidualPaymentDateLessOrMoreThanEndDate = "ErrorResidualPaymentDateLessOrMoreThanEndDate";
      public const string ErrorSideAParticipantCantBeIntermediary = "ErrorSideAParticipantCantBeIntermediary";
      public const string ErrorSideBParticipantCantBeIntermediary = "ErrorSideBParticipantCantBeIntermediary";
      public const string ErrorSingleTypeOfInterestsCapitalizationMustBeSelected = "ErrorSingleTypeOfInterestsCapitalizationMustBeSelected";
      public const string ErrorStartDateLessThanTrnDate = "ErrorStartDateLessThanTrnDate";
      public const string ErrorTaxFlowAccsDontBelongToSideA = "ErrorTaxFlowAccsDontBelongToSideA";
      public const string ErrorTheSameParticipantsInTransaction = "ErrorTheSameParticipantsInTransaction";
      public const string ErrorTransactionHasActualFlows = "ErrorTransactionHasActualFlows";
      public const string ErrorTrnAmountLessZero = "ErrorTrnAmountLessZero";
      public const string ErrorTrnCcyMustBeEqualToFinLineCcy = "ErrorTrnCcyMustBeEqualToFinLineCcy";
      public const string ErrorTrnTypeHasNotIntercoFlows = "ErrorTrnTypeHasNotIntercoFlows";
      public const string ErrorTrnTypeNotCorrespondToFinLine = "ErrorTrnTypeNotCorrespondToFinLine";
      public const string ErrorValueCannotBeNone = "ErrorValueCannotBeNone";
      public const string ErrorWrongFlowCodeDirection = "ErrorWrongFlowCodeDirection";
      public const string ExternalAccount = "ExternalAccount";
      public const string Fee = "Fee";
      public const string FeeAcc = "FeeAcc";
      public const string FeeCredit = "FeeCredit";
      public const string FeeDebit = "FeeDebit";
      public const string Fees = "Fees";
      public const string FeesAndTaxes = "FeesAndTaxes";
      public const string FeeSingle = "FeeSingle";
      public const string FictitiousLength = "FictitiousLength";
      public const string Files = "Files";
      public const string FinalDate = "FinalDate";
      public const string FinancialLine = "FinancialLine";
      public const string FinancialLineDetail = "FinancialLineDetail";
      /// <summary>
      /// Underscored names such as FinancialLineDetail_DetailType are single keys. The part after
      /// the underscore is not looked up separately and does not select a sub-entry.
      /// </summary>
      public const string FinancialLineDetail_DetailType = "FinancialLineDetail_DetailType";
      public const string FinancialLineDetail_TrnType = "FinancialLineDetail_TrnType";
      public const string Financing = "Financing";
      public const string FinancingMinusInvestment = "FinancingMinusInvestment";
      public const string FinLineConversion = "FinLineConversion";
      public const string FinLineFee = "FinLineFee";
      public const string FinLineRate = "FinLineRate";
      public const string FirstAnnuity = "FirstAnnuity";
      public const string FirstDate = "FirstDate";
      public const string FirstRedemption = "FirstRedemption";
      public const string Fixed = "Fixed";
      public const string FixedRate = "FixedRate";
      public const string FlatFee = "FlatFee";
      public const string FlatFees = "FlatFees";
      public const string Floor = "Floor";
      public const string FlowCodeIsRequired = "FlowCodeIsRequired";
      public const string Folder = "Folder";
      public const string Folders = "Folders";
      public const string Fortnight = "Fortnight";
      public const string Frequency = "Frequency";
      public const string FXRate = "FXRate";
      public const string GeneralInfo = "GeneralInfo";
      public const string GenerateFlows = "GenerateFlows";
      public const string Global = "Global";
      public const string GlobalLimit = "GlobalLimit";
      public const string GlobalLimits = "GlobalLimits";
      public const string GlobalPerCurrency = "GlobalPerCurrency";
      public const string GlobalSchedule = "GlobalSchedule";
      public const string GlobalVersion = "GlobalVersion";
      public const string GuaranteePayment = "GuaranteePayment";
      public const string GuaranteeRepayment = "GuaranteeRepayment";
      public const string Guaranty = "Guaranty";
      public const string GuarantyPayment = "GuarantyPayment";
      public const string HasFinLine = "HasFinLine";
      public const string IndemnityOfCancellation = "IndemnityOfCancellation";
      public const string IndexRates = "IndexRates";
      public const string Initial = "Initial";
      public const string InitialAccount = "InitialAccount";
      public const string InitialAccs = "InitialAccs";
      public const string InitialCredit = "InitialCredit";
      public const string InitialDebit = "InitialDebit";
      public const string IntercoAccounts = "IntercoAccounts";
      public const string IntercoAccountsCmp = "IntercoAccountsCmp";
      public const string IntercoAccountsCntrp = "IntercoAccountsCntrp";
      public const string IntercoAccountsNotConnectedByChartError = "IntercoAccountsNotConnectedByChartError";
      public const string IntercoChart = "IntercoChart";
      public const string IntercoChartDoesntExistForSelectedCompanies = "IntercoChartDoesntExistForSelectedCompanies";
      public const string IntercoCmpQPs = "IntercoCmpQPs";
      public const string IntercoCntrpQPs = "IntercoCntrpQPs";
      public const string IntercoFlowCodeIsRequired = "IntercoFlowCodeIsRequired";
      public const string IntercoFlows = "IntercoFlows";
      public const string IntercoFlowsType = "IntercoFlowsType";
      public const string Interest = "Interest";
      public const string InterestAccount = "InterestAccount";
      public const string InterestRate = "InterestRate";
      public const string InterestRates = "InterestRates";
      public const string Interests = "Interests";
      public const string InterestsAmount = "InterestsAmount";
      public const string InterestsCredit = "InterestsCredit";
      public const string InterestsDebit = "InterestsDebit";
      public const string InterestToPay = "InterestToPay";
      public const string Intermediaries = "Intermediaries";
      public const string Intermediary = "Intermediary";
      public const string Investment = "Investment";
      public const string InvestmentMinusFinancing = "InvestmentMinusFinancing";
      public const string IrrevocablePeriods = "IrrevocablePeriods";
      public const string IsCapitalized = "IsCapitalized";
      public const string IsCarryForward = "IsCarryForward";
      public const string IsDebit = "IsDebit";
      public const string IsEarlyRedemption = "IsEarlyRedemption";
      public const string IsGlobal = "IsGlobal";
      public const string IShortTermTransaction = "IShortTermTransaction";
      public const string IsInterest = "IsInterest";
      public const string IsManuallyChanged = "IsManuallyChanged";
      public const string IsRegulatedInterest = "IsRegulatedInterest";
      public const string ITermTransaction = "ITermTransaction";
      public const string ITransactionDI = "ITransactionDI";
      public const string LessorCredit = "LessorCredit";
      public const string MainCcyAmount = "MainCcyAmount";
      public const string Margin = "Margin";
      public const string Maturity = "Maturity";
      public const string MaturityAccount = "MaturityAccount";
      public const string MaturityAmount = "MaturityAmount";
      public const string MaturityDate = "MaturityDate";
      public const string MaturityDates = "MaturityDates";
      public const string MaturityFrom = "MaturityFrom";
      public const string MaturityTo = "MaturityTo";
      public const string Maximum = "Maximum";
      public const string Minimum = "Minimum";
      /// <summary>
      /// Module_Description and Module_Name are public constants like the others, so any code that
      /// can see Keys_SR can look them up directly with GetString without going through SR.
      /// </summary>
      public const string Module_Description = "Module_Description";
      public const string Module_Name = "Module_Name";
      public const string Month = "Month";
      public const string MovableLeasing = "MovableLeasing";
      public const string MovableLeasingFileStore = "MovableLeasingFileStore";
      public const string Multiple = "Multiple";
      public const string MustBeGreaterThanZero = "MustBeGreaterThanZero";
      public const string NetFlows = "NetFlows";
      public const string NetRent = "NetRent";
      public const string Next = "Next";
      public const string NextCurrentMonth = "NextCurrentMonth";
      /// <summary>
      /// The value of None is the four-letter string "None", so GetString(None) looks up an entry
      /// named None. It never takes the empty string or null path.
      /// </summary>
      public const string None = "None";
      public const string NotDiscounted = "NotDiscounted";
      public const string Number = "Number";
      public const string NumberOfDays = "NumberOfDays";
      public const string NumberOfPayments = "NumberOfPayments";
      public const string OneTimeAmount = "OneTimeAmount";
      public const string OPMinusAmort = "OPMinusAmort";
      public const string Or = "Or";
      public const string Outstanding = "Outstanding";
      public const string OutstandingStructure = "OutstandingStructure";
      public const string Paid = "Paid";
      public const string Participants = "Participants";
      public const string PartyBase2DI = "PartyBase2DI";
      public const string PayDate = "PayDate";
      public const string Payment = "Payment";
      public const string PaymentAcc = "PaymentAcc";
      public const string PaymentAccount = "PaymentAccount";
      public const string PaymentCcy = "PaymentCcy";
      public const string PaymentDate = "PaymentDate";
      public const string Payments = "Payments";
      public const string PaymentScheduleBase = "PaymentScheduleBase";
      public const string Penalties = "Penalties";
      public const string Penalty = "Penalty";
      public const string PenaltyCredit = "PenaltyCredit";
      public const string PenaltyDebit = "PenaltyDebit";
      public const string PercAmount = "PercAmount";
      public const string PercentOfAmortization = "PercentOfAmortization";
      public const string PercentOfAnnuity = "PercentOfAnnuity";
      public const string PercentOfAuthorization = "PercentOfAuthorization";
      public const string PercentOfInitialPrincipal = "PercentOfInitialPrincipal";
      public const string PercentOfInterests = "PercentOfInterests";
      public const string PercentOfNonUtilization = "PercentOfNonUtilization";
      public const string PercentOfOutstandingPrincipal = "PercentOfOutstandingPrincipal";
      public const string PercentOfRedemption = "PercentOfRedemption";
      public const string PercentOfTrnAmount = "PercentOfTrnAmount";
      public const string PercentOfUtilization = "PercentOfUtilization";
      public const string PeriodicAmount = "PeriodicAmount";
      public const string Periodicity = "Periodicity";
      public const string Portfolio = "Portfolio";
      public const string Portfolios = "Portfolios";
      public const string Predetermined = "Predetermined";
      public const string Prepaid = "Prepaid";
      public const string PrevCcyAmount = "PrevCcyAmount";
      public const string Previous = "Previous";
      public const string PrevVersion = "PrevVersion";
      public const string Principal = "Principal";
      public const string Properties = "Properties";
      public const string PropertyMustBeChecked = "PropertyMustBeChecked";
      public const string Quarter = "Quarter";
      public const string QuotationPlace = "QuotationPlace";
      public const string Rate = "Rate";
      public const string RateAmount = "RateAmount";
      public const string Rates = "Rates";
      public const string RateType = "RateType";
      public const string RateTypes = "RateTypes";
      public const string RateUpdateParams = "RateUpdateParams";
      public const string RateValue = "RateValue";
      public const string RecalculateSchedule = "RecalculateSchedule";
      public const string Received = "Received";
      public const string Redemption = "Redemption";
      public const string RedemptionAmount = "RedemptionAmount";
      public const string RedemptionCcy = "RedemptionCcy";
      public const string RedemptionCredit = "RedemptionCredit";
      public const string RedemptionDebit = "RedemptionDebit";
      public const string ReferenceCcy = "ReferenceCcy";
      public const string RegulatedInterests = "RegulatedInterests";
      public const string RenegotiationDate = "RenegotiationDate";
      public const string RenegotiationGroup = "RenegotiationGroup";
      public const string RenegotiationType = "RenegotiationType";
      public const string Rent = "Rent";
      public const string RentAccount = "RentAccount";
      public const string RentIT = "RentIT";
      public const string Repayment = "Repayment";
      public const string RepaymentAccount = "RepaymentAccount";
      public const string RepaymentDate = "RepaymentDate";
      public const string ReportCcy = "ReportCcy";
      public const string Residual = "Residual";
      public const string ResidualValue = "ResidualValue";
      public const string RiskDays = "RiskDays";
      public const string Schedule = "Schedule";
      /// <summary>
      /// Because every constant here is public, a caller can choose a key at run time, for example
      /// from a list of these constants, and pass it to GetString. Only keys with entries in the
      /// resources return text in lookup mode.
      /// </summary>
      public const string SelectInFilterOrSetInSettings = "SelectInFilterOrSetInSettings";
      public const string Semester = "Semester";
      public const string SerieAuthorization = "SerieAuthorization";
      public const string SerieAvailable = "SerieAvailable";
      public const string SerieGroup = "SerieGroup";
      public const string SerieUse = "SerieUse";
      public const string Setup = "Setup";
      public const string ShortTermTrn_Open = "ShortTermTrn_Open";
      public const string ShortTermTrn_Settle = "ShortTermTrn_Settle";
      public const string SixMonths = "SixMonths";
      public const string Standard = "Standard";
      public const string StartDate = "StartDate";
      public const string StartValidityPeriodFrom = "StartValidityPeriodFrom";
      public const string StartValidityPeriodTo = "StartValidityPeriodTo";
      public const string StatementOrigin_BondCredit = "StatementOrigin_BondCredit";
      public const string StatementOrigin_Discount = "StatementOrigin_Discount";
      public const string StatementOrigin_StraightLoan = "StatementOrigin_StraightLoan";
      public const string StatusDate = "StatusDate";
      public const string Statuses = "Statuses";
      public const string StraightLoan = "StraightLoan";
      public const string StraightLoanFileStore = "StraightLoanFileStore";
      public const string StraightLoanSchedule = "StraightLoanSchedule";
      public const string SubCategories = "SubCategories";
      public const string SubCategory = "SubCategory";
      public const string Subtotal = "Subtotal";
      public const string SubtotalFinancing = "SubtotalFinancing";
      public const string SubtotalInvestment = "SubtotalInvestment";
      public const string Tax = "Tax";
      public const string TaxAcc = "TaxAcc";
      public const string TaxCredit = "TaxCredit";
      public const string TaxDebit = "TaxDebit";
      public const string Taxes = "Taxes";
      public const string TermBorrowing = "TermBorrowing";
      public const string TermBorrowingFileStore = "TermBorrowingFileStore";
      public const string TermBorrowingSchedule = "TermBorrowingSchedule";
      public const string TermDeposit = "TermDeposit";
      public const string TermDepositFileStore = "TermDepositFileStore";
      public const string TermDepositSchedule = "TermDepositSchedule";
      public const string TermLoan = "TermLoan";
      public const string TermLoanFileStore = "TermLoanFileStore";
      public const string TermLoanSchedule = "TermLoanSchedule";
      public const string TermTrnAmortizations = "TermTrnAmortizations";
      public const string TermTrnInterests = "TermTrnInterests";
      public const string TheorDate = "TheorDate";
      public const string TheoreticalInterest = "TheoreticalInterest";
      public const string Totalization = "Totalization";
      public const string TransactionAlreadyHasRenegotiation = "TransactionAlreadyHasRenegotiation";
      public const string TransactionCode = "TransactionCode";
      public const string TransactionDoesntSupportOptionalFlowPosting = "TransactionDoesntSupportOptionalFlowPosting";
      public const string TransactionFlowsWasNotGeneratedRenegotiationForbidden = "TransactionFlowsWasNotGeneratedRenegotiationForbidden";
      public const string Transactions = "Transactions";
      public const string TransactionsTypes = "TransactionsTypes";
      public const string TransactionType = "TransactionType";
      public const string TransactionWasEntirelyRedeemed = "TransactionWasEntirelyRedeemed";
      public const string TransactionWithRenegotiationCantBeModified = "TransactionWithRenegotiationCantBeModified";
      public const string TrnAmount = "TrnAmount";
      public const string TrnBankAccounts = "TrnBankAccounts";
      public const string TrnCode = "TrnCode";
      public const string TrnCurrencies = "TrnCurrencies";
      public const string TrnDate = "TrnDate";
      public const string TrnEndDateFromDate = "TrnEndDateFromDate";
      public const string TrnEndDateToDate = "TrnEndDateToDate";
      public const string TrnInterestMaturityDates = "TrnInterestMaturityDates";
      public const string TrnInterests = "TrnInterests";
      public const string TrnMaturityDates = "TrnMaturityDates";
      public const string TrnRates = "TrnRates";
      public const string TrnStartDateFromDate = "TrnStartDateFromDate";
      public const string TrnStartDateToDate = "TrnStartDateToDate";
      public const string TrnTypes = "TrnTypes";
      public const string TrxCode = "TrxCode";
      public const string TrxCodes = "TrxCodes";
      public const string TrxNumber = "TrxNumber";
      public const string TypeId = "TypeId";
      public const string Use = "Use";
      public const string UseBankAccountBalance = "UseBankAccountBalance";
      public const string UseFirstAnnuity = "UseFirstAnnuity";
      public const string UseIntercoAccountBalance = "UseIntercoAccountBalance";
      public const string UseOutstandingBalance = "UseOutstandingBalance";
      public const string ValidationErrFeeFlowCodeDebit = "ValidationErrFeeFlowCodeDebit";
      public const string ValidationErrTaxAmortizationRequired = "ValidationErrTaxAmortizationRequired";
      public const string ValidationErrTaxFlagRequired = "ValidationErrTaxFlagRequired";
      public const string ValidationErrTaxInterestRequired = "ValidationErrTaxInterestRequired";
      /// <summary>
      /// The value keeps the same lowercase "to" as the constant name, which is what the resource
      /// entry has to match.
      /// </summary>
      public const string ValidationSelectedValuesNotCorrespondingto = "ValidationSelectedValuesNotCorrespondingto";
      public const string ValidFrom = "ValidFrom";
      public const string ValidityFrom = "ValidityFrom";
      public const string ValidityPeriodFrom = "ValidityPeriodFrom";
      public const string ValidityPeriodTo = "ValidityPeriodTo";
      public const string ValidityTo = "ValidityTo";
      public const string ValidTo = "ValidTo";
      public const string Variable = "Variable";
      public const string VariableRate = "VariableRate";
      public const string VAT = "VAT";
      public const string ViewType = "ViewType";
      public const string Week = "Week";
      public const string Year = "Year";
      public const string Yield = "Yield";
      /// <summary>
      /// ZeroCoupon is the last constant. The lookup members follow, and they rely on nothing from
      /// the constants except that callers pass one of them or another string key.
      /// </summary>
      public const string ZeroCoupon = "ZeroCoupon";
      
      /// <summary>
      /// Created once by the class initializer, no later than the first GetString call or the first
      /// read of this field. The base name is joined with ".resources" to locate the neutral
      /// resource set embedded in the assembly that defines SR, and culture-specific sets come from
      /// that assembly's satellite assemblies. If the neutral set is missing and no
      /// culture-specific set matches, GetString throws MissingManifestResourceException instead of
      /// returning null.
      /// </summary>
      public static System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("RALRENEX.BL.SR.srt", typeof(SR).Assembly);

      /// <summary>
      /// Returns the display text for key. It asks LocalizationHelper.DisplayLocalizationConst()
      /// first, and only a result of exactly 0 leads to the resource lookup; any other value goes
      /// straight to the key-display string, so no resource is touched in that mode. For example,
      /// GetString("Bank") gives the Bank entry for the user's culture when the setting is 0, and
      /// "l:Bank" when it is 1.
      /// </summary>
      public static string GetString(string key)
      {
        // CurrentUserCultureInfo is passed as the culture, so the lookup follows the user's
        // culture rather than the thread's CurrentUICulture. If that culture is null,
        // ResourceManager uses the thread's CurrentUICulture instead. The requested culture falls
        // back through its parents to the neutral resources, and the result is null when no level
        // holds the key.
        if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() == 0)
          return resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo);
        
        // Concatenating with a non-null key yields "l:" followed by the key, for example
        // "l:TrnDate". With a null key the result is just "l:", since C# treats a null string
        // operand as empty; the SR getters never pass null.
        return "l:"+key;
      }

      /// <summary>
      /// Performs the same lookup, then string.Format(text, args) fills {0}, {1} and so on from
      /// args. The test is written as != 0 with the early return first, but the decision matches
      /// the one-argument overload: only 0 leads to a resource lookup. In key-display mode args are
      /// ignored, so GetString("ErrorMustBeGreater", new object[] { 5 }) returns
      /// "l:ErrorMustBeGreater" and the 5 is dropped.
      /// </summary>
      public static string GetString(string key, object[] args)
      {
          if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() != 0)
              return "l:" + key;
          // string.Format throws ArgumentNullException when the looked-up text is null (the key
          // has no entry), whereas the one-argument overload would return null. It also throws
          // ArgumentNullException when args is null, and FormatException when the text holds a
          // placeholder index beyond args, such as {1} with a one-element array. No
          // IFormatProvider is passed, so numbers and dates are formatted with the thread's
          // CurrentCulture, not CurrentUserCultureInfo.
          return string.Format(resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo), args);
      }
    }

  }
}
