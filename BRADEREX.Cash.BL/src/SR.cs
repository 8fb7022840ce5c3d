/*
 * Serves a fixed set of display and message texts as static read-only properties, each fetched on
 * demand by handing a literal key to Keys_SR.GetString. One method, Confirm_FlowCodeOppositeToBtc,
 * also passes two formatting arguments along with its key. Nothing is stored in the class: every
 * property read and every method call runs a fresh lookup, so the text returned is whatever
 * Keys_SR gives at that moment. The members share no state, so callers can read any of them, in
 * any order, wherever a text is needed.
 */
using System;
using System.Text;
namespace BRADEREX.Cash.BL {
    public partial class SR {
        /// <summary>
        /// Each property here passes a key to Keys_SR.GetString that spells the property's own name
        /// exactly, including its casing. Renaming a property does not rename the key, so both have
        /// to change together or the lookup will miss.
        /// </summary>
        public static string CntrvAmountWithDir {
            // The property has only a getter, so callers can read the text but never assign it.
            // Each read calls GetString again rather than reusing an earlier result, so the class
            // never holds a copy that could go stale.
            get {
                // The key is the literal "CntrvAmountWithDir". It is not derived from the
                // property, so a typo in either place goes unnoticed until the text is looked up.
                return Keys_SR.GetString("CntrvAmountWithDir");
            }
        }
        /// <summary>
        /// CntrvCcy and CntrvCurrency, declared next, are two different keys. A caller gets
        /// whichever entry is stored under the exact name it reads, and neither one falls back to
        /// the other.
        /// </summary>
        public static string CntrvCcy {
            get {
                return Keys_SR.GetString("CntrvCcy");
            }
        }
        public static string CntrvCurrency {
            get {
                return Keys_SR.GetString("CntrvCurrency");
            }
        }
        /// <summary>
        /// A short key such as Code is matched as a whole string. It does not act as a prefix for
        /// longer keys like CreditorCode or DebtorCode further down, which each carry their own
        /// complete literal.
        /// </summary>
        public static string Code {
            get {
                return Keys_SR.GetString("Code");
            }
        }
        /// <summary>
        /// CollFlow and DisbFlow, further down, share the Flow ending but are separate keys.
        /// Reading one never returns the other's entry.
        /// </summary>
        public static string CollFlow {
            get {
                return Keys_SR.GetString("CollFlow");
            }
        }
        /// <summary>
        /// ColorCurrentDay and ColorHoliday return strings like every other member here. Nothing in
        /// this class turns the result into a color value, so any parsing of the returned text is
        /// the caller's job.
        /// </summary>
        public static string ColorCurrentDay {
            get {
                return Keys_SR.GetString("ColorCurrentDay");
            }
        }
        public static string ColorHoliday {
            get {
                return Keys_SR.GetString("ColorHoliday");
            }
        }
        /// <summary>
        /// Commission, CommissionAmount, CommissionRule and the two CommissionDiscrepancy keys
        /// share only a prefix. Each string literal is complete in itself, and no key in this class
        /// is built by joining pieces at run time.
        /// </summary>
        public static string Commission {
            get {
                return Keys_SR.GetString("Commission");
            }
        }
        public static string CommissionAmount {
            get {
                return Keys_SR.GetString("CommissionAmount");
            }
        }
        /// <summary>
        /// CommissionDiscrepancyFirstPhrase is returned without arguments. If a caller combines it
        /// with other text, such as the NoData text below, that joining happens outside this class.
        /// </summary>
        public static string CommissionDiscrepancyFirstPhrase {
            get {
                return Keys_SR.GetString("CommissionDiscrepancyFirstPhrase");
            }
        }
        public static string CommissionDiscrepancyNoData {
            get {
                return Keys_SR.GetString("CommissionDiscrepancyNoData");
            }
        }
        public static string CommissionRule {
            get {
                return Keys_SR.GetString("CommissionRule");
            }
        }
        /// <summary>
        /// Companies and Company are separate keys that differ only by the plural ending. Choosing
        /// singular or plural is left to the caller, since this class does no pluralising of its
        /// own.
        /// </summary>
        public static string Companies {
            get {
                return Keys_SR.GetString("Companies");
            }
        }
        public static string Company {
            get {
                return Keys_SR.GetString("Company");
            }
        }
        /// <summary>
        /// The digit in Company2Cash is ordinary key text, matched as written. The same holds for
        /// CounterPartyAccount2Cash further down.
        /// </summary>
        public static string Company2Cash {
            get {
                return Keys_SR.GetString("Company2Cash");
            }
        }
        /// <summary>
        /// CompanyGroups is its own key and is not derived from Company or Companies above it.
        /// </summary>
        public static string CompanyGroups {
            get {
                return Keys_SR.GetString("CompanyGroups");
            }
        }
        public static string ComparCalculations {
            get {
                return Keys_SR.GetString("ComparCalculations");
            }
        }
        /// <summary>
        /// Comparison and ComparCalculations above it are two unrelated lookups, even though one
        /// name looks like a shortened form of the other.
        /// </summary>
        public static string Comparison {
            get {
                return Keys_SR.GetString("Comparison");
            }
        }
        /// <summary>
        /// Completed is a plain one-word key. Like every property here, it returns the looked-up
        /// string as it comes back, with nothing trimmed or formatted.
        /// </summary>
        public static string Completed {
            get {
                return Keys_SR.GetString("Completed");
            }
        }
        /// <summary>
        /// Note the casing of this key. "ComPostingMode" uses a capital P, and the lookup is given
        /// exactly this spelling.
        /// </summary>
        public static string ComPostingMode {
            get {
                return Keys_SR.GetString("ComPostingMode");
            }
        }
        /// <summary>
        /// Keys beginning with "Conf_" and "Confirm_" keep their underscore. The underscore is part
        /// of the key text, so it must stay in the stored entry.
        /// </summary>
        public static string Conf_DiscrExceeds {
            // Unlike Confirm_FlowCodeOppositeToBtc below, this Conf_ member is a property and
            // passes no arguments, so its text is returned exactly as GetString gives it.
            get {
                return Keys_SR.GetString("Conf_DiscrExceeds");
            }
        }
        /// <summary>
        /// Conf_MultiAccRec likewise takes no arguments. Any account detail a caller wants in the
        /// text has to be added after the lookup.
        /// </summary>
        public static string Conf_MultiAccRec {
            get {
                return Keys_SR.GetString("Conf_MultiAccRec");
            }
        }
        /// <summary>
        /// The only member in this part of the class that takes arguments. Both are passed through
        /// to Keys_SR.GetString along with the key, so the stored text is expected to place them by
        /// position: flowCodeCaption first, flowCodeValue second. Reordering the parameters or the
        /// arguments swaps them in the text.
        /// </summary>
        public static string Confirm_FlowCodeOppositeToBtc(Object flowCodeCaption, Object flowCodeValue) {
            // A new two-element object array is built on every call, holding the arguments in
            // parameter order. For example, Confirm_FlowCodeOppositeToBtc("Flow code", 42) passes
            // { "Flow code", 42 }, with the int boxed. Because both parameters are typed Object,
            // any value is accepted at compile time, and how each one is rendered is left to
            // GetString.
            return Keys_SR.GetString("Confirm_FlowCodeOppositeToBtc", new[] { flowCodeCaption, flowCodeValue });
        }
        /// <summary>
        /// Contract and ContractStartDate, next, are independent keys. The second is not built by
        /// appending to the first.
        /// </summary>
        public static string Contract {
            get {
                return Keys_SR.GetString("Contract");
            }
        }
        public static string ContractStartDate {
            get {
                return Keys_SR.GetString("ContractStartDate");
            }
        }
        /// <summary>
        /// ConversionCurrency is distinct from CntrvCurrency and Currency. These are three keys
        /// with three entries, and no lookup is shared between them.
        /// </summary>
        public static string ConversionCurrency {
            get {
                return Keys_SR.GetString("ConversionCurrency");
            }
        }
        /// <summary>
        /// CopySchema and CopyScheme are separate keys. Each returns its own entry, and removing
        /// one does not redirect the other.
        /// </summary>
        public static string CopySchema {
            get {
                // Both spellings stay in use side by side, so deleting either property breaks only
                // the callers of that one, not the other.
                return Keys_SR.GetString("CopySchema");
            }
        }
        public static string CopyScheme {
            get {
                return Keys_SR.GetString("CopyScheme");
            }
        }
        /// <summary>
        /// The CopyScheme_* keys share the prefix of the property names below them. Each one still
        /// needs its own entry under the same name.
        /// </summary>
        public static string CopyScheme_CopyUDFsWithSameName {
            get {
                // UDFs is written in capitals inside this key, and the lookup is given exactly
                // that casing.
                return Keys_SR.GetString("CopyScheme_CopyUDFsWithSameName");
            }
        }
        public static string CopyScheme_IsDefault {
            get {
                return Keys_SR.GetString("CopyScheme_IsDefault");
            }
        }
        public static string CopyScheme_Name {
            get {
                return Keys_SR.GetString("CopyScheme_Name");
            }
        }
        public static string CopyScheme_Number {
            get {
                return Keys_SR.GetString("CopyScheme_Number");
            }
        }
        /// <summary>
        /// SEPAInfo keeps SEPA in capitals followed by Info in mixed case, so the stored entry must
        /// match that exact mix.
        /// </summary>
        public static string CopyScheme_SEPAInfo {
            get {
                return Keys_SR.GetString("CopyScheme_SEPAInfo");
            }
        }
        public static string CopyScheme_Type {
            get {
                return Keys_SR.GetString("CopyScheme_Type");
            }
        }
        /// <summary>
        /// CopySchemeFieldMatch has no underscore, so it is not one of the CopyScheme_ keys above,
        /// even though it sorts beside them. A search by the CopyScheme_ prefix would skip it.
        /// </summary>
        public static string CopySchemeFieldMatch {
            get {
                return Keys_SR.GetString("CopySchemeFieldMatch");
            }
        }
        /// <summary>
        /// Correspondence, Correspondences and CorrespondenceType are three keys. The plural is its
        /// own entry rather than the singular with an s added.
        /// </summary>
        public static string Correspondence {
            get {
                return Keys_SR.GetString("Correspondence");
            }
        }
        public static string Correspondences {
            get {
                return Keys_SR.GetString("Correspondences");
            }
        }
        public static string CorrespondenceType {
            get {
                return Keys_SR.GetString("CorrespondenceType");
            }
        }
        /// <summary>
        /// Counterparty here uses a lowercase p. ErrCounterpartyShouldBeActive matches this casing,
        /// while ErrCounterPartyIsNotValid further down does not.
        /// </summary>
        public static string Counterparty {
            get {
                return Keys_SR.GetString("Counterparty");
            }
        }
        /// <summary>
        /// Note the casing of this key. "CounterPartyAccount2Cash" has a capital P, while
        /// "Counterparty" just above it does not, and the two spellings are looked up exactly as
        /// written.
        /// </summary>
        public static string CounterPartyAccount2Cash {
            get {
                return Keys_SR.GetString("CounterPartyAccount2Cash");
            }
        }
        /// <summary>
        /// Countervalue is spelled out in full and is a different key from the Cntrv-prefixed ones
        /// such as CntrvAmountWithDir.
        /// </summary>
        public static string Countervalue {
            get {
                return Keys_SR.GetString("Countervalue");
            }
        }
        /// <summary>
        /// Country and EconomicCountry, further down, are separate lookups. Changing one label
        /// leaves the other as it is.
        /// </summary>
        public static string Country {
            get {
                return Keys_SR.GetString("Country");
            }
        }
        /// <summary>
        /// CptProcessing stands on its own. No other key in this class shares its Cpt prefix, so it
        /// does not belong to the Cp or CPW groups.
        /// </summary>
        public static string CptProcessing {
            get {
                return Keys_SR.GetString("CptProcessing");
            }
        }
        /// <summary>
        /// "CPW" is an all-capital key, while the CpwHint* keys below use mixed case. The spellings
        /// are not interchangeable.
        /// </summary>
        public static string CPW {
            // Because the lookup is case-sensitive as written, CPW here and Cpw in the hint keys
            // are different strings. Callers must pick the property, not retype the key.
            get {
                return Keys_SR.GetString("CPW");
            }
        }
        /// <summary>
        /// The four CPWBalanceType* keys form a set. Adding a balance type here means adding a
        /// property and its entry alike.
        /// </summary>
        public static string CPWBalanceTypeBank {
            get {
                return Keys_SR.GetString("CPWBalanceTypeBank");
            }
        }
        public static string CPWBalanceTypeCash {
            get {
                return Keys_SR.GetString("CPWBalanceTypeCash");
            }
        }
        /// <summary>
        /// DeltaBnkCf and DeltaCfBnk, next, use the same parts in reverse order. They are two keys,
        /// so swapping the property names would swap the texts that callers show.
        /// </summary>
        public static string CPWBalanceTypeDeltaBnkCf {
            get {
                return Keys_SR.GetString("CPWBalanceTypeDeltaBnkCf");
            }
        }
        public static string CPWBalanceTypeDeltaCfBnk {
            get {
                return Keys_SR.GetString("CPWBalanceTypeDeltaCfBnk");
            }
        }
        /// <summary>
        /// The CpwHint* keys come in pairs: a full text and a "Part" text. Each half is looked up
        /// on its own, so both entries must exist.
        /// </summary>
        public static string CpwHintBalEnd {
            get {
                // CpwHintBalEnd and CpwHintBalEndPart, next, are fetched by separate calls, so a
                // caller that shows both makes two lookups.
                return Keys_SR.GetString("CpwHintBalEnd");
            }
        }
        public static string CpwHintBalEndPart {
            get {
                return Keys_SR.GetString("CpwHintBalEndPart");
            }
        }
        public static string CpwHintBalOper {
            get {
                return Keys_SR.GetString("CpwHintBalOper");
            }
        }
        public static string CpwHintBalOperPart {
            get {
                return Keys_SR.GetString("CpwHintBalOperPart");
            }
        }
        /// <summary>
        /// The Start, Oper and End hints each follow the same full-plus-Part pattern, giving six
        /// keys in three pairs.
        /// </summary>
        public static string CpwHintBalStart {
            get {
                return Keys_SR.GetString("CpwHintBalStart");
            }
        }
        public static string CpwHintBalStartPart {
            get {
                return Keys_SR.GetString("CpwHintBalStartPart");
            }
        }
        /// <summary>
        /// CpwHintFilterStatus has no Part partner, unlike the three Bal hints above it.
        /// </summary>
        public static string CpwHintFilterStatus {
            get {
                return Keys_SR.GetString("CpwHintFilterStatus");
            }
        }
        /// <summary>
        /// CpZip uses the Cp prefix rather than Cpw or CPW, so it is not part of either of those
        /// groups.
        /// </summary>
        public static string CpZip {
            get {
                return Keys_SR.GetString("CpZip");
            }
        }
        /// <summary>
        /// CreateDateTime and CreationDateTime are distinct keys with their own entries.
        /// </summary>
        public static string CreateDateTime {
            get {
                return Keys_SR.GetString("CreateDateTime");
            }
        }
        /// <summary>
        /// CreatedBy is independent of the two date-time keys around it, and no user name is
        /// inserted into it here.
        /// </summary>
        public static string CreatedBy {
            get {
                return Keys_SR.GetString("CreatedBy");
            }
        }
        /// <summary>
        /// CreateFromCPW spells CPW in capitals, matching the CPW key rather than the mixed-case
        /// Cpw hints.
        /// </summary>
        public static string CreateFromCPW {
            get {
                return Keys_SR.GetString("CreateFromCPW");
            }
        }
        public static string CreateInterco {
            get {
                return Keys_SR.GetString("CreateInterco");
            }
        }
        /// <summary>
        /// CreatePreReconciled and CreateReconciled, next, are distinct keys. The Pre form is not
        /// derived from the shorter one.
        /// </summary>
        public static string CreatePreReconciled {
            get {
                return Keys_SR.GetString("CreatePreReconciled");
            }
        }
        public static string CreateReconciled {
            get {
                return Keys_SR.GetString("CreateReconciled");
            }
        }
        public static string CreationDateTime {
            get {
                return Keys_SR.GetString("CreationDateTime");
            }
        }
        /// <summary>
        /// Credit and Debit, further down, are the base labels for the two sides. Each side's
        /// longer keys have their own literals and do not reuse these.
        /// </summary>
        public static string Credit {
            get {
                return Keys_SR.GetString("Credit");
            }
        }
        /// <summary>
        /// CreditBudgetCode, DebitBudgetCode and EmptyBudgetCode each carry their own entry. There
        /// is no shared BudgetCode key among them.
        /// </summary>
        public static string CreditBudgetCode {
            get {
                return Keys_SR.GetString("CreditBudgetCode");
            }
        }
        /// <summary>
        /// The DevA/DevB keys exist for both credit and debit, in the lines below. Each of the four
        /// is looked up separately.
        /// </summary>
        public static string CreditDevA {
            get {
                // The DevA suffix is matched as written, and DevB is a separate key rather than a
                // variant selected by a parameter.
                return Keys_SR.GetString("CreditDevA");
            }
        }
        public static string CreditDevB {
            get {
                return Keys_SR.GetString("CreditDevB");
            }
        }
        /// <summary>
        /// CreditFlowCode and CreditFlowDescription, next, mirror DebitFlowCode and
        /// DebitFlowDescription. Each of the four keys is looked up on its own.
        /// </summary>
        public static string CreditFlowCode {
            get {
                return Keys_SR.GetString("CreditFlowCode");
            }
        }
        public static string CreditFlowDescription {
            get {
                return Keys_SR.GetString("CreditFlowDescription");
            }
        }
        /// <summary>
        /// CreditInterestTerm has a debit-side twin, DebitInterestTerm, with its own entry.
        /// </summary>
        public static string CreditInterestTerm {
            get {
                return Keys_SR.GetString("CreditInterestTerm");
            }
        }
        public static string CreditorAccount {
            get {
                return Keys_SR.GetString("CreditorAccount");
            }
        }
        /// <summary>
        /// On the creditor side the key is CreditorAcctId, while the debtor side has both
        /// DebtorAccountId and DebtorAcctId. The short and long spellings are different keys.
        /// </summary>
        public static string CreditorAcctId {
            get {
                return Keys_SR.GetString("CreditorAcctId");
            }
        }
        public static string CreditorAcctType {
            get {
                return Keys_SR.GetString("CreditorAcctType");
            }
        }
        /// <summary>
        /// "Adress" is spelled with one d in both the property name and the key. The stored entry
        /// must use the same spelling, or this lookup misses.
        /// </summary>
        public static string CreditorAdressLine1 {
            get {
                return Keys_SR.GetString("CreditorAdressLine1");
            }
        }
        public static string CreditorAdressLine2 {
            get {
                return Keys_SR.GetString("CreditorAdressLine2");
            }
        }
        /// <summary>
        /// Creditor keys shorten Agent to Agt, while the debtor keys spell Agent in full.
        /// CreditorAgtBIC and DebtorAgentBIC therefore cannot be produced from one shared pattern.
        /// </summary>
        public static string CreditorAgtBIC {
            get {
                return Keys_SR.GetString("CreditorAgtBIC");
            }
        }
        public static string CreditorAgtCountryCode {
            get {
                return Keys_SR.GetString("CreditorAgtCountryCode");
            }
        }
        /// <summary>
        /// CreditorCode, CreditorCountryCode and CreditorId each have debtor-side counterparts with
        /// matching endings, but every one of them is looked up separately.
        /// </summary>
        public static string CreditorCode {
            get {
                return Keys_SR.GetString("CreditorCode");
            }
        }
        public static string CreditorCountryCode {
            get {
                return Keys_SR.GetString("CreditorCountryCode");
            }
        }
        public static string CreditorId {
            get {
                return Keys_SR.GetString("CreditorId");
            }
        }
        public static string CreditorName {
            get {
                return Keys_SR.GetString("CreditorName");
            }
        }
        /// <summary>
        /// CreditorPostalCode and CreditorTown pair with DebtorPostalCode and DebtorTown further
        /// down.
        /// </summary>
        public static string CreditorPostalCode {
            get {
                return Keys_SR.GetString("CreditorPostalCode");
            }
        }
        public static string CreditorTown {
            get {
                return Keys_SR.GetString("CreditorTown");
            }
        }
        /// <summary>
        /// CreditRule and CreditTolerance, next, mirror DebitRule and DebitTolerance. A rename on
        /// one side does not carry over to the other.
        /// </summary>
        public static string CreditRule {
            get {
                return Keys_SR.GetString("CreditRule");
            }
        }
        public static string CreditTolerance {
            get {
                return Keys_SR.GetString("CreditTolerance");
            }
        }
        /// <summary>
        /// CreID uses a capital ID, while CreditorId and DebtorId use Id. DebID further down
        /// follows the CreID casing.
        /// </summary>
        public static string CreID {
            get {
                return Keys_SR.GetString("CreID");
            }
        }
        /// <summary>
        /// CreNonResident pairs with DebNonResident, and each is its own key.
        /// </summary>
        public static string CreNonResident {
            get {
                return Keys_SR.GetString("CreNonResident");
            }
        }
        /// <summary>
        /// The CrFl* and DbFl* groups mirror each other key for key. When one side gains a key, the
        /// other side does not gain it automatically.
        /// </summary>
        public static string CrFlBdCd {
            get {
                // BdCd, Cntrv, Descr, Fees, Ref, Status and ValDate make up the seven CrFl keys,
                // matched one for one by the seven DbFl keys.
                return Keys_SR.GetString("CrFlBdCd");
            }
        }
        public static string CrFlCntrvAmount {
            get {
                return Keys_SR.GetString("CrFlCntrvAmount");
            }
        }
        public static string CrFlDescr {
            get {
                return Keys_SR.GetString("CrFlDescr");
            }
        }
        public static string CrFlFees {
            get {
                return Keys_SR.GetString("CrFlFees");
            }
        }
        public static string CrFlRef {
            get {
                return Keys_SR.GetString("CrFlRef");
            }
        }
        public static string CrFlStatus {
            get {
                return Keys_SR.GetString("CrFlStatus");
            }
        }
        /// <summary>
        /// CrFlValDate closes the CrFl group. DbFlValDate is its debit-side counterpart.
        /// </summary>
        public static string CrFlValDate {
            get {
                return Keys_SR.GetString("CrFlValDate");
            }
        }
        /// <summary>
        /// "Criterias" is used as written for both the property and its key.
        /// </summary>
        public static string CriteriaNameIsUnique {
            get {
                // CriteriaNameIsUnique uses the singular Criteria, while the key below ends in
                // Criterias. The two stems are not interchangeable in lookups.
                return Keys_SR.GetString("CriteriaNameIsUnique");
            }
        }
        public static string Criterias {
            get {
                return Keys_SR.GetString("Criterias");
            }
        }
        /// <summary>
        /// CTP appears in capitals twice within this key, and the lookup uses that casing at both
        /// places.
        /// </summary>
        public static string CTPAccWithCTPImport {
            get {
                return Keys_SR.GetString("CTPAccWithCTPImport");
            }
        }
        /// <summary>
        /// CurMandatoryDLim keeps its mixed casing as written, including the capital D and L.
        /// </summary>
        public static string CurMandatoryDLim {
            get {
                return Keys_SR.GetString("CurMandatoryDLim");
            }
        }
        /// <summary>
        /// Currencies and Currency, next, are separate keys, in the same way as Companies and
        /// Company.
        /// </summary>
        public static string Currencies {
            get {
                return Keys_SR.GetString("Currencies");
            }
        }
        public static string Currency {
            get {
                return Keys_SR.GetString("Currency");
            }
        }
        /// <summary>
        /// The key is as long as the property name and must match it character for character.
        /// </summary>
        public static string CurrencyIsNotCompatibleAllSelectedEntitiesMustHaveOneCurrency {
            get {
                // A single character changed in either the property name or this literal would
                // leave callers compiling while reading a different key.
                return Keys_SR.GetString("CurrencyIsNotCompatibleAllSelectedEntitiesMustHaveOneCurrency");
            }
        }
        /// <summary>
        /// CurrencyRate is independent of Currency. It is not the Currency text with something
        /// appended.
        /// </summary>
        public static string CurrencyRate {
            get {
                return Keys_SR.GetString("CurrencyRate");
            }
        }
        public static string Custom {
            get {
                return Keys_SR.GetString("Custom");
            }
        }
        /// <summary>
        /// Daily is a standalone key. No Weekly or Monthly key appears among these members.
        /// </summary>
        public static string Daily {
            get {
                return Keys_SR.GetString("Daily");
            }
        }
        /// <summary>
        /// DataRow returns text only. Nothing here creates or touches a data row object.
        /// </summary>
        public static string DataRow {
            get {
                return Keys_SR.GetString("DataRow");
            }
        }
        public static string Date {
            get {
                return Keys_SR.GetString("Date");
            }
        }
        /// <summary>
        /// DateDiff and DateDiffWithCriterion, next, are distinct entries. The longer one is not
        /// built by extending the shorter one.
        /// </summary>
        public static string DateDiff {
            get {
                return Keys_SR.GetString("DateDiff");
            }
        }
        public static string DateDiffWithCriterion {
            get {
                return Keys_SR.GetString("DateDiffWithCriterion");
            }
        }
        /// <summary>
        /// DateEnd and EndDate, further down, are separate keys with the same words in a different
        /// order.
        /// </summary>
        public static string DateEnd {
            get {
                return Keys_SR.GetString("DateEnd");
            }
        }
        public static string DateFilterType {
            get {
                return Keys_SR.GetString("DateFilterType");
            }
        }
        public static string DatePart {
            get {
                return Keys_SR.GetString("DatePart");
            }
        }
        public static string DateStep {
            get {
                return Keys_SR.GetString("DateStep");
            }
        }
        /// <summary>
        /// DateType, DateTypeTransaction and DateTypeValue are three keys. The two longer ones are
        /// complete literals, not DateType plus a suffix.
        /// </summary>
        public static string DateType {
            get {
                return Keys_SR.GetString("DateType");
            }
        }
        public static string DateTypeTransaction {
            get {
                return Keys_SR.GetString("DateTypeTransaction");
            }
        }
        public static string DateTypeValue {
            get {
                return Keys_SR.GetString("DateTypeValue");
            }
        }
        /// <summary>
        /// Day and DayOfYear, next, are unrelated lookups that happen to share a prefix.
        /// </summary>
        public static string Day {
            get {
                return Keys_SR.GetString("Day");
            }
        }
        public static string DayOfYear {
            get {
                return Keys_SR.GetString("DayOfYear");
            }
        }
        /// <summary>
        /// This is the debit-side counterpart of the CrFl* group above. Each key needs its own
        /// entry.
        /// </summary>
        public static string DbFlBdCd {
            get {
                // Each DbFl key mirrors a CrFl key by its ending, for example DbFlBdCd and
                // CrFlBdCd.
                return Keys_SR.GetString("DbFlBdCd");
            }
        }
        public static string DbFlCntrvAmount {
            get {
                return Keys_SR.GetString("DbFlCntrvAmount");
            }
        }
        public static string DbFlDescr {
            get {
                return Keys_SR.GetString("DbFlDescr");
            }
        }
        public static string DbFlFees {
            get {
                return Keys_SR.GetString("DbFlFees");
            }
        }
        public static string DbFlRef {
            get {
                return Keys_SR.GetString("DbFlRef");
            }
        }
        public static string DbFlStatus {
            get {
                return Keys_SR.GetString("DbFlStatus");
            }
        }
        public static string DbFlValDate {
            get {
                return Keys_SR.GetString("DbFlValDate");
            }
        }
        /// <summary>
        /// DearPhrase returns fixed text. No name or greeting target is inserted by this class.
        /// </summary>
        public static string DearPhrase {
            get {
                return Keys_SR.GetString("DearPhrase");
            }
        }
        /// <summary>
        /// DebAccCountryCode and DebtorAcctCountryCode, further down, are different keys with
        /// different abbreviations, even though both end in CountryCode.
        /// </summary>
        public static string DebAccCountryCode {
            get {
                return Keys_SR.GetString("DebAccCountryCode");
            }
        }
        /// <summary>
        /// DebID keeps the capital ID, as CreID does, while DebtorId further down uses Id.
        /// </summary>
        public static string DebID {
            get {
                return Keys_SR.GetString("DebID");
            }
        }
        public static string Debit {
            get {
                return Keys_SR.GetString("Debit");
            }
        }
        /// <summary>
        /// DebitAmountProvider has no Credit counterpart among these keys.
        /// </summary>
        public static string DebitAmountProvider {
            get {
                return Keys_SR.GetString("DebitAmountProvider");
            }
        }
        public static string DebitBudgetCode {
            get {
                return Keys_SR.GetString("DebitBudgetCode");
            }
        }
        /// <summary>
        /// DebitDevA and DebitDevB, next, complete the four Dev keys begun on the credit side.
        /// </summary>
        public static string DebitDevA {
            get {
                return Keys_SR.GetString("DebitDevA");
            }
        }
        public static string DebitDevB {
            get {
                return Keys_SR.GetString("DebitDevB");
            }
        }
        public static string DebitFlowCode {
            get {
                return Keys_SR.GetString("DebitFlowCode");
            }
        }
        public static string DebitFlowDescription {
            get {
                return Keys_SR.GetString("DebitFlowDescription");
            }
        }
        /// <summary>
        /// DebitInterestTerm mirrors CreditInterestTerm and needs its own entry.
        /// </summary>
        public static string DebitInterestTerm {
            get {
                return Keys_SR.GetString("DebitInterestTerm");
            }
        }
        public static string DebitRule {
            get {
                return Keys_SR.GetString("DebitRule");
            }
        }
        public static string DebitTolerance {
            get {
                return Keys_SR.GetString("DebitTolerance");
            }
        }
        /// <summary>
        /// DebNonResident pairs with CreNonResident above.
        /// </summary>
        public static string DebNonResident {
            get {
                return Keys_SR.GetString("DebNonResident");
            }
        }
        public static string DebtorAccount {
            get {
                return Keys_SR.GetString("DebtorAccount");
            }
        }
        public static string DebtorAccountId {
            get {
                return Keys_SR.GetString("DebtorAccountId");
            }
        }
        public static string DebtorAcctCountryCode {
            get {
                return Keys_SR.GetString("DebtorAcctCountryCode");
            }
        }
        /// <summary>
        /// DebtorAcctCurrency has no creditor-side equivalent here, while DebtorAcctType matches
        /// CreditorAcctType.
        /// </summary>
        public static string DebtorAcctCurrency {
            get {
                return Keys_SR.GetString("DebtorAcctCurrency");
            }
        }
        /// <summary>
        /// DebtorAcctId differs from DebtorAccountId above only in how Account is abbreviated, and
        /// each one reads its own entry.
        /// </summary>
        public static string DebtorAcctId {
            get {
                return Keys_SR.GetString("DebtorAcctId");
            }
        }
        public static string DebtorAcctType {
            get {
                return Keys_SR.GetString("DebtorAcctType");
            }
        }
        /// <summary>
        /// As on the creditor side, "Adress" is spelled with one d in both the name and the key.
        /// </summary>
        public static string DebtorAdressLine1 {
            get {
                return Keys_SR.GetString("DebtorAdressLine1");
            }
        }
        public static string DebtorAdressLine2 {
            get {
                return Keys_SR.GetString("DebtorAdressLine2");
            }
        }
        /// <summary>
        /// DebtorAgentBIC and DebtorAgentName, next, have no creditor keys of the same shape. The
        /// creditor side offers CreditorAgtBIC and CreditorAgtCountryCode instead.
        /// </summary>
        public static string DebtorAgentBIC {
            get {
                return Keys_SR.GetString("DebtorAgentBIC");
            }
        }
        public static string DebtorAgentName {
            get {
                return Keys_SR.GetString("DebtorAgentName");
            }
        }
        public static string DebtorCode {
            get {
                return Keys_SR.GetString("DebtorCode");
            }
        }
        public static string DebtorCountryCode {
            get {
                return Keys_SR.GetString("DebtorCountryCode");
            }
        }
        public static string DebtorId {
            get {
                return Keys_SR.GetString("DebtorId");
            }
        }
        /// <summary>
        /// DebtorIdType has no creditor-side counterpart among these keys.
        /// </summary>
        public static string DebtorIdType {
            get {
                return Keys_SR.GetString("DebtorIdType");
            }
        }
        public static string DebtorName {
            get {
                return Keys_SR.GetString("DebtorName");
            }
        }
        /// <summary>
        /// DebtorName1 is a separate key from DebtorName above it.
        /// </summary>
        public static string DebtorName1 {
            get {
                return Keys_SR.GetString("DebtorName1");
            }
        }
        public static string DebtorPostalCode {
            get {
                return Keys_SR.GetString("DebtorPostalCode");
            }
        }
        public static string DebtorTown {
            get {
                return Keys_SR.GetString("DebtorTown");
            }
        }
        /// <summary>
        /// Default and DefValue are different keys. A caller should not assume DefValue falls back
        /// to Default, or the reverse.
        /// </summary>
        public static string Default {
            get {
                return Keys_SR.GetString("Default");
            }
        }
        public static string DefValue {
            get {
                return Keys_SR.GetString("DefValue");
            }
        }
        public static string DeliveryDate {
            get {
                return Keys_SR.GetString("DeliveryDate");
            }
        }
        /// <summary>
        /// Description is the plain label. ErrDescriptionIsMandatory further down holds its own
        /// separate text.
        /// </summary>
        public static string Description {
            get {
                return Keys_SR.GetString("Description");
            }
        }
        /// <summary>
        /// "Dimention" is spelled as written here, in both the name and the key.
        /// </summary>
        public static string DimentionForStats {
            get {
                return Keys_SR.GetString("DimentionForStats");
            }
        }
        /// <summary>
        /// Direction is its own key. The Dir at the end of CntrvAmountWithDir does not refer to it.
        /// </summary>
        public static string Direction {
            get {
                return Keys_SR.GetString("Direction");
            }
        }
        /// <summary>
        /// DisbFlow and Disbursement, next, are separate lookups sharing only a prefix.
        /// </summary>
        public static string DisbFlow {
            get {
                return Keys_SR.GetString("DisbFlow");
            }
        }
        public static string Disbursement {
            get {
                return Keys_SR.GetString("Disbursement");
            }
        }
        /// <summary>
        /// DiscrAmount and DiscrCurrency use the short Discr prefix, while Discrepancy and its
        /// longer keys spell the word out. Both forms are matched exactly as written.
        /// </summary>
        public static string DiscrAmount {
            get {
                return Keys_SR.GetString("DiscrAmount");
            }
        }
        public static string DiscrCurrency {
            get {
                return Keys_SR.GetString("DiscrCurrency");
            }
        }
        public static string Discrepancy {
            get {
                return Keys_SR.GetString("Discrepancy");
            }
        }
        /// <summary>
        /// DiscrepancyByCommission and DiscrepancyByValueDate, next, are independent of
        /// CommissionDiscrepancyFirstPhrase and CommissionDiscrepancyNoData above.
        /// </summary>
        public static string DiscrepancyByCommission {
            get {
                return Keys_SR.GetString("DiscrepancyByCommission");
            }
        }
        public static string DiscrepancyByValueDate {
            get {
                return Keys_SR.GetString("DiscrepancyByValueDate");
            }
        }
        /// <summary>
        /// DiscrepancyLimit and DiscrLimitExists, further down, name similar ideas with different
        /// stems, so neither can stand in for the other.
        /// </summary>
        public static string DiscrepancyLimit {
            get {
                return Keys_SR.GetString("DiscrepancyLimit");
            }
        }
        public static string DiscrIsPercentage {
            get {
                return Keys_SR.GetString("DiscrIsPercentage");
            }
        }
        public static string DiscrLimitExists {
            get {
                return Keys_SR.GetString("DiscrLimitExists");
            }
        }
        /// <summary>
        /// Dividend is a standalone key with no related members here.
        /// </summary>
        public static string Dividend {
            get {
                return Keys_SR.GetString("Dividend");
            }
        }
        public static string EconomicCountry {
            get {
                return Keys_SR.GetString("EconomicCountry");
            }
        }
        public static string EconomicReason {
            get {
                return Keys_SR.GetString("EconomicReason");
            }
        }
        /// <summary>
        /// EconomicType and EconomicCountry are also named together in
        /// ErrEconomicTypeAndCountryShouldBeBothFilledOrBothEmpty. Changing these labels does not
        /// change that message, which has its own entry.
        /// </summary>
        public static string EconomicType {
            get {
                return Keys_SR.GetString("EconomicType");
            }
        }
        /// <summary>
        /// Elements and ElementTp, next, differ in both number and suffix and are separate keys.
        /// </summary>
        public static string Elements {
            get {
                return Keys_SR.GetString("Elements");
            }
        }
        public static string ElementTp {
            get {
                return Keys_SR.GetString("ElementTp");
            }
        }
        /// <summary>
        /// EmptyBudgetCode returns fixed text. It does not test whether any budget code is empty.
        /// </summary>
        public static string EmptyBudgetCode {
            get {
                return Keys_SR.GetString("EmptyBudgetCode");
            }
        }
        public static string EndDate {
            get {
                return Keys_SR.GetString("EndDate");
            }
        }
        /// <summary>
        /// EndToEndId keeps its internal capitals exactly, and the key is matched in that form.
        /// </summary>
        public static string EndToEndId {
            get {
                return Keys_SR.GetString("EndToEndId");
            }
        }
        /// <summary>
        /// Ent1/Ent2 and Entities1/Entities2 are paired keys. Each number has its own entry.
        /// </summary>
        public static string Ent1GroupingType {
            // Ent1GroupingType and Ent2GroupingType, next, use the short Ent prefix, while
            // Entities1 and Entities2 spell the word out.
            get {
                return Keys_SR.GetString("Ent1GroupingType");
            }
        }
        public static string Ent2GroupingType {
            get {
                return Keys_SR.GetString("Ent2GroupingType");
            }
        }
        public static string Entities1 {
            get {
                return Keys_SR.GetString("Entities1");
            }
        }
        public static string Entities2 {
            get {
                return Keys_SR.GetString("Entities2");
            }
        }
        /// <summary>
        /// EntityForAccountSelection has no numbered variant, unlike the Ent and Entities keys
        /// above.
        /// </summary>
        public static string EntityForAccountSelection {
            get {
                return Keys_SR.GetString("EntityForAccountSelection");
            }
        }
        /// <summary>
        /// The underscore here comes after EntityName, so this key sits outside the CopyScheme_
        /// group even though it contains CopyScheme.
        /// </summary>
        public static string EntityName_CopyScheme {
            get {
                return Keys_SR.GetString("EntityName_CopyScheme");
            }
        }
        /// <summary>
        /// EntriesGrouping is separate from Ent1GroupingType and Ent2GroupingType, despite the
        /// shared Grouping ending.
        /// </summary>
        public static string EntriesGrouping {
            get {
                return Keys_SR.GetString("EntriesGrouping");
            }
        }
        /// <summary>
        /// The Msg suffix is part of this key. The property takes no arguments, so no date is
        /// filled into the text here.
        /// </summary>
        public static string EntriesWithLessDateExistsMsg {
            get {
                return Keys_SR.GetString("EntriesWithLessDateExistsMsg");
            }
        }
        /// <summary>
        /// The Err* keys below hold error texts. Only their key matters to this class: the returned
        /// string goes out unchanged, with no formatting arguments.
        /// </summary>
        public static string ErrAllTransactionsAreWrong {
            get {
                // ErrAllTransactionsAreWrong and ErrAtLeastOneTransactionHasError are separate
                // texts, so a caller chooses between them; this class does not decide which
                // applies.
                return Keys_SR.GetString("ErrAllTransactionsAreWrong");
            }
        }
        public static string ErrAllTransfersShouldHaveSendErrorStatus {
            get {
                return Keys_SR.GetString("ErrAllTransfersShouldHaveSendErrorStatus");
            }
        }
        public static string ErrAtLeastOneTemplatePropertyShouldBeSet {
            get {
                return Keys_SR.GetString("ErrAtLeastOneTemplatePropertyShouldBeSet");
            }
        }
        public static string ErrAtLeastOneTransactionHasError {
            get {
                return Keys_SR.GetString("ErrAtLeastOneTransactionHasError");
            }
        }
        /// <summary>
        /// ErrBankingBatchIsEmpty and ErrBankingBatchWithSelectedIdDoesNotExist, next, do not
        /// include any batch id. Callers that need the id in the message must add it themselves.
        /// </summary>
        public static string ErrBankingBatchIsEmpty {
            get {
                return Keys_SR.GetString("ErrBankingBatchIsEmpty");
            }
        }
        public static string ErrBankingBatchWithSelectedIdDoesNotExist {
            get {
                return Keys_SR.GetString("ErrBankingBatchWithSelectedIdDoesNotExist");
            }
        }
        public static string ErrBatchCanBeSentAndRecreatedWhenAllTransfersAreWrong {
            get {
                return Keys_SR.GetString("ErrBatchCanBeSentAndRecreatedWhenAllTransfersAreWrong");
            }
        }
        /// <summary>
        /// Identifer is spelled as written in both the property and the key, so the stored entry
        /// must use that exact spelling.
        /// </summary>
        public static string ErrBatchIdentiferIsNotCorrect {
            get {
                return Keys_SR.GetString("ErrBatchIdentiferIsNotCorrect");
            }
        }
        /// <summary>
        /// ErrBicIdentifierHasWrongLength and ErrBicIdentifierIsMandatory, next, return fixed
        /// texts. No length or field value is passed to the lookup.
        /// </summary>
        public static string ErrBicIdentifierHasWrongLength {
            get {
                return Keys_SR.GetString("ErrBicIdentifierHasWrongLength");
            }
        }
        public static string ErrBicIdentifierIsMandatory {
            get {
                return Keys_SR.GetString("ErrBicIdentifierIsMandatory");
            }
        }
        /// <summary>
        /// ErrBranchIsNotValid, ErrCompanyIsNotValid and ErrCounterPartyIsNotValid follow one
        /// naming shape, but each one is its own key.
        /// </summary>
        public static string ErrBranchIsNotValid {
            get {
                return Keys_SR.GetString("ErrBranchIsNotValid");
            }
        }
        /// <summary>
        /// This key starts with a lowercase "err", unlike its neighbours. The lookup uses exactly
        /// that casing.
        /// </summary>
        public static string errCantSendHasReconciledCashFlow {
            get {
                return Keys_SR.GetString("errCantSendHasReconciledCashFlow");
            }
        }
        /// <summary>
        /// This key and ErrCreCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct further down
        /// differ only by Cre. They are two entries, so editing one message leaves the other as it
        /// is.
        /// </summary>
        public static string ErrCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct {
            get {
                return Keys_SR.GetString("ErrCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct");
            }
        }
        public static string ErrCompanyIsNotValid {
            get {
                return Keys_SR.GetString("ErrCompanyIsNotValid");
            }
        }
        /// <summary>
        /// ErrCounterPartyIsNotValid has a capital P, while ErrCounterpartyShouldBeActive, next,
        /// has a lowercase p. Each casing is looked up as written.
        /// </summary>
        public static string ErrCounterPartyIsNotValid {
            get {
                return Keys_SR.GetString("ErrCounterPartyIsNotValid");
            }
        }
        public static string ErrCounterpartyShouldBeActive {
            get {
                return Keys_SR.GetString("ErrCounterpartyShouldBeActive");
            }
        }
        public static string ErrCountryIsMandatory {
            get {
                return Keys_SR.GetString("ErrCountryIsMandatory");
            }
        }
        /// <summary>
        /// ErrCrCashFlowIsRequired pairs with ErrDbCashFlowIsRequired further down, using the Cr
        /// and Db shorthand rather than Credit and Debit.
        /// </summary>
        public static string ErrCrCashFlowIsRequired {
            get {
                return Keys_SR.GetString("ErrCrCashFlowIsRequired");
            }
        }
        public static string ErrCreCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct {
            get {
                return Keys_SR.GetString("ErrCreCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct");
            }
        }
        /// <summary>
        /// ErrCreditAccountIdNotValid and ErrDebitAccountIdNotValid omit the Is found in names like
        /// ErrCompanyIsNotValid, and the keys follow that wording exactly.
        /// </summary>
        public static string ErrCreditAccountIdNotValid {
            get {
                return Keys_SR.GetString("ErrCreditAccountIdNotValid");
            }
        }
        public static string ErrDbCashFlowIsRequired {
            get {
                return Keys_SR.GetString("ErrDbCashFlowIsRequired");
            }
        }
        public static string ErrDebitAccountIdNotValid {
            get {
                return Keys_SR.GetString("ErrDebitAccountIdNotValid");
            }
        }
        /// <summary>
        /// The key and property names carry "8or11or12" as plain text. That text is only part of
        /// the name, and nothing in this class checks any length.
        /// </summary>
        public static string ErrDebtorAgentBICShouldBe8or11or12Length {
            get {
                return Keys_SR.GetString("ErrDebtorAgentBICShouldBe8or11or12Length");
            }
        }
        public static string ErrDefaultEntityIdValueIsNotValid {
            get {
                return Keys_SR.GetString("ErrDefaultEntityIdValueIsNotValid");
            }
        }
        /// <summary>
        /// ErrDescriptionIsMandatory is one of several IsMandatory texts, alongside the Bic,
        /// Country and MainIdentifier ones, each with its own key.
        /// </summary>
        public static string ErrDescriptionIsMandatory {
            get {
                return Keys_SR.GetString("ErrDescriptionIsMandatory");
            }
        }
        public static string ErrEconomicTypeAndCountryShouldBeBothFilledOrBothEmpty {
            get {
                return Keys_SR.GetString("ErrEconomicTypeAndCountryShouldBeBothFilledOrBothEmpty");
            }
        }
        /// <summary>
        /// "Sening" is part of the key as written. Renaming the property to correct it would also
        /// require changing the key and the stored entry.
        /// </summary>
        public static string ErrFatalErrorDuringTransfersSening {
            get {
                return Keys_SR.GetString("ErrFatalErrorDuringTransfersSening");
            }
        }
        /// <summary>
        /// ErrFatalErrorTransfersSentButFailToUpdate is a different key from the Sening one above,
        /// and each holds its own message.
        /// </summary>
        public static string ErrFatalErrorTransfersSentButFailToUpdate {
            get {
                return Keys_SR.GetString("ErrFatalErrorTransfersSentButFailToUpdate");
            }
        }
        /// <summary>
        /// The digit 1 in this name is ordinary key text, not a value passed to the lookup.
        /// </summary>
        public static string ErrFlowCreationActionValidFor1StatusIsNotAllowed {
            get {
                return Keys_SR.GetString("ErrFlowCreationActionValidFor1StatusIsNotAllowed");
            }
        }
        /// <summary>
        /// ErrIssuingAgentBICShouldBe8or11or12Length has the same shape as the DebtorAgent key
        /// above, but it is a separate entry.
        /// </summary>
        public static string ErrIssuingAgentBICShouldBe8or11or12Length {
            get {
                return Keys_SR.GetString("ErrIssuingAgentBICShouldBe8or11or12Length");
            }
        }
        public static string ErrMainIdentifierIsMandatory {
            get {
                return Keys_SR.GetString("ErrMainIdentifierIsMandatory");
            }
        }
        public static string ErrNetworkProblemRequestTimedOut {
            get {
                return Keys_SR.GetString("ErrNetworkProblemRequestTimedOut");
            }
        }
        /// <summary>
        /// ErrNonEditableForAlreadySent and ErrNonEditableNotSendErrorNotErroneousSending, next,
        /// are distinct texts that share a prefix.
        /// </summary>
        public static string ErrNonEditableForAlreadySent {
            get {
                return Keys_SR.GetString("ErrNonEditableForAlreadySent");
            }
        }
        public static string ErrNonEditableNotSendErrorNotErroneousSending {
            get {
                return Keys_SR.GetString("ErrNonEditableNotSendErrorNotErroneousSending");
            }
        }
        /// <summary>
        /// The file id is not part of the returned text, since this property takes no argument.
        /// </summary>
        public static string ErrNonExistingFileId {
            get {
                return Keys_SR.GetString("ErrNonExistingFileId");
            }
        }
        public static string ErrNoVirtualAccountsWhenCreateInterco {
            get {
                return Keys_SR.GetString("ErrNoVirtualAccountsWhenCreateInterco");
            }
        }
        /// <summary>
        /// "Error" and "ErrorMessage" are general labels, separate from the specific Err* texts.
        /// </summary>
        public static string Error {
            // Several keys that follow begin with Error rather than Err, and both prefixes are
            // matched exactly, so a search for one prefix must allow for the other.
            get {
                return Keys_SR.GetString("Error");
            }
        }
        public static string ErrorCantUpdateTransactionWithActualFlows {
            get {
                return Keys_SR.GetString("ErrorCantUpdateTransactionWithActualFlows");
            }
        }
        /// <summary>
        /// ErrorCntrvAccMustBelongToCmp and ErrorInitialAccMustBelongToCmp, further down, are
        /// parallel texts with separate entries.
        /// </summary>
        public static string ErrorCntrvAccMustBelongToCmp {
            get {
                return Keys_SR.GetString("ErrorCntrvAccMustBelongToCmp");
            }
        }
        public static string ErrorCntrvAndInitialAccCcyMustBeDifferent {
            get {
                return Keys_SR.GetString("ErrorCntrvAndInitialAccCcyMustBeDifferent");
            }
        }
        public static string ErrorInitialAccMustBelongToCmp {
            get {
                return Keys_SR.GetString("ErrorInitialAccMustBelongToCmp");
            }
        }
        public static string ErrorMessage {
            get {
                return Keys_SR.GetString("ErrorMessage");
            }
        }
        /// <summary>
        /// ErrorTrnTypeHasNotIntercoFlows, ErrNoVirtualAccountsWhenCreateInterco and CreateInterco
        /// all contain Interco but are three independent keys.
        /// </summary>
        public static string ErrorTrnTypeHasNotIntercoFlows {
            get {
                return Keys_SR.GetString("ErrorTrnTypeHasNotIntercoFlows");
            }
        }
        public static string ErrPrepareTrnToSendFail {
            get {
                return Keys_SR.GetString("ErrPrepareTrnToSendFail");
            }
        }
        /// <summary>
        /// "SCSauthentication" is looked up with exactly this casing.
        /// </summary>
        public static string ErrSCSauthenticationFailed {
            get {
                return Keys_SR.GetString("ErrSCSauthenticationFailed");
            }
        }
        public static string ErrSentTransferCantBeRemovedFromBankingBatch {
            get {
                return Keys_SR.GetString("ErrSentTransferCantBeRemovedFromBankingBatch");
            }
        }
        /// <summary>
        /// ErrServiceResponseFailure and ErrServiceResponseFormatIsNotCorrect, next, are separate
        /// texts. Choosing between them is left to the caller.
        /// </summary>
        public static string ErrServiceResponseFailure {
            get {
                return Keys_SR.GetString("ErrServiceResponseFailure");
            }
        }
        public static string ErrServiceResponseFormatIsNotCorrect {
            get {
                return Keys_SR.GetString("ErrServiceResponseFormatIsNotCorrect");
            }
        }
        /// <summary>
        /// ErrShouldBeActive, ErrShouldBeMain, ErrShouldNotBeEmpty and ErrShouldNotContainComma
        /// name no field. Since they take no arguments, a caller that needs the field name in the
        /// message must join it on its own.
        /// </summary>
        public static string ErrShouldBeActive {
            get {
                return Keys_SR.GetString("ErrShouldBeActive");
            }
        }
        public static string ErrShouldBeMain {
            get {
                return Keys_SR.GetString("ErrShouldBeMain");
            }
        }
        public static string ErrShouldNotBeEmpty {
            get {
                return Keys_SR.GetString("ErrShouldNotBeEmpty");
            }
        }
        public static string ErrShouldNotContainComma {
            get {
                return Keys_SR.GetString("ErrShouldNotContainComma");
            }
        }
        /// <summary>
        /// ErrTransactionCannotBeChanged and ErrTransactionIsChangedByOtherUser, next, are separate
        /// entries, so callers pick the one that fits their case.
        /// </summary>
        public static string ErrTransactionCannotBeChanged {
            get {
                return Keys_SR.GetString("ErrTransactionCannotBeChanged");
            }
        }
        /// <summary>
        /// The returned text is plain. Any detail about who changed the transaction has to be added
        /// by the caller, since no arguments are passed here.
        /// </summary>
        public static string ErrTransactionIsChangedByOtherUser {
            get {
                return Keys_SR.GetString("ErrTransactionIsChangedByOtherUser");
            }
        }
    }
}
