/*
 * Declares typed application settings for cash management: switches for reconciliation and the
 * balance engine, bank-statement import options, income and expense direction codes, connection
 * values for an external service, and spreadsheet size limits. Each class passes a fixed id, a
 * definition level, a resource lookup and a GUI node key and order to its base setting, then
 * supplies a default and a parser from the stored string. The BaseXCSCfgSettings subclasses all
 * consult CashXCSCfgIsOverrideDefaultSettings.IsDefault, so when that flag is true their values
 * come from the shared client instead of the stored text. The password setting writes the secret
 * into an attached file store and persists only that store's id.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.FCS;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Tenant-level switch in the "SettingsRecEngine" node, off by default; guiOrder int.MaxValue
    /// puts it after any sibling with an explicit order. bool.Parse accepts only "True" or "False"
    /// in any letter case and throws a FormatException on anything else, including null.
    /// </summary>
    public class CashChangePreRecApprovalMessageSettings : BaseSetting<bool>
    {
        public CashChangePreRecApprovalMessageSettings() : base(new Guid("0D1FE02C-A85D-4638-9197-2FB54B470973"), definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsRecEngine", nodeNameKey: "SettingsShowChangePreRecGroupMessage", guiOrder: int.MaxValue) { }
        #region Overrides of BaseSetting<bool>
        public override string Description => MiroLin.Tech.BL.SR.SettingsShowChangePreRecGroupMessageHint;

        public override bool DefaultValue => false;

        public override bool ValueFromString(string str) => bool.Parse(str);
        #endregion Overrides of BaseSetting<bool>
    }

    /// <summary>
    /// Tenant-level switch in the same "SettingsRecEngine" node as the approval-message setting;
    /// unlike that one it defaults to true, so it is on until a tenant stores "False".
    /// </summary>
    public class CashReconciliationExcludeActualFlowsSettings : BaseSetting<bool>
    {
        public CashReconciliationExcludeActualFlowsSettings() : base(new Guid("57A87E16-942E-47E9-BAF4-2BA6DBD86EC6"), definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsRecEngine", nodeNameKey: "SettingExcludeActualFlows", guiOrder: int.MaxValue) { }
        #region Overrides of BaseSetting<bool>
        public override string Description => MiroLin.Tech.BL.SR.SettingExcludeActualFlowsHint;

        public override bool DefaultValue => true;

        public override bool ValueFromString(string str) => bool.Parse(str);
        #endregion Overrides of BaseSetting<bool>
    }

    /// <summary>
    /// First entry (guiOrder 0) of the "SettingsBalEngineCategory" node, off by default. Its
    /// description joins two resource strings with an HTML line break, so whatever shows it must
    /// render markup.
    /// </summary>
    public class CashAllowInitialBalanceChangeSetting : BaseSetting<bool>
    {
        public CashAllowInitialBalanceChangeSetting() : base(new Guid("130FAB05-4B4F-446F-8E90-FEC266871F41"), definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsBalEngineCategory", nodeNameKey: "SettingBalEngAllowInitialBalanceChange", guiOrder: 0) { }
        #region Overrides of BaseSetting<bool>
        public override string Description => MiroLin.Tech.BL.SR.SettingBalEngAllowInitialBalanceChangeDescription1 + "<br/>" + MiroLin.Tech.BL.SR.SettingBalEngAllowInitialBalanceChangeDescription2;

        public override bool DefaultValue => false;

        public override bool ValueFromString(string str) => bool.Parse(str);
        #endregion Overrides of BaseSetting<bool>
    }

    /// <summary>
    /// Second entry (guiOrder 1) of the balance-engine node and on by default, so a tenant with no
    /// stored value gets true.
    /// </summary>
    public class CashAllowCorrectionBalanceRecordsSetting : BaseSetting<bool>
    {
        public CashAllowCorrectionBalanceRecordsSetting() : base(new Guid("9DAE02F7-3681-4A12-9961-39E019F4AE28"), definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsBalEngineCategory", nodeNameKey: "SettingBalEngAllowCorrectionBalanceRecords", guiOrder: 1) { }
        #region Overrides of BaseSetting<bool>
        public override string Description => MiroLin.Tech.BL.SR.SettingBalEngAllowCorrectionBalanceRecordsDescription;

        public override bool DefaultValue => true;

        public override bool ValueFromString(string str) => bool.Parse(str);
        #endregion Overrides of BaseSetting<bool>
    }

    /// <summary>
    /// Unlike the plain bool settings, this derives from BalanceSettingBeforeAnyInit, closed over
    /// the cash flow and bank transaction types with long keys; the three settings built on that
    /// base take guiOrder 2, 3 and 4 after the two plain switches.
    /// </summary>
    public class CashAllowEntriesBeforeInitialBalanceSetting : BalanceSettingBeforeAnyInit<Data.CashFlow, Data.BankTransaction, long>
    {
        public CashAllowEntriesBeforeInitialBalanceSetting() : base(new Guid("FF58643C-1F8F-4374-8195-FBD0A8DB813F"), definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsBalEngineCategory", nodeNameKey: "SettingBalEngAllowEntriesBeforeInitialBalance", guiOrder: 2) { }

        #region Overrides of BaseSetting<bool>
        /// <summary>
        /// Puts this setting's own resource text first and the base class description after an HTML
        /// break, so the base text is kept rather than replaced.
        /// </summary>
        public override string Description => MiroLin.Tech.BL.SR.SettingBalEngAllowEntriesBeforeInitialBalanceDescription + "<br/>" + base.Description;

        public override bool DefaultValue => true;

        public override bool ValueFromString(string str) => bool.Parse(str);
        #endregion Overrides of BaseSetting<bool>
    }

    /// <summary>
    /// Same pattern as the entries-before-initial-balance setting: same base class, on by default,
    /// and its own text placed before the base description.
    /// </summary>
    public class CashEntriesWithLessThenInitialDatesUsedInBalCalculationSetting : BalanceSettingBeforeAnyInit<Data.CashFlow, Data.BankTransaction, long>
    {
        public CashEntriesWithLessThenInitialDatesUsedInBalCalculationSetting() : base(new Guid("F8F4CE71-4EC6-45A2-B1DC-6498639CC519"), definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsBalEngineCategory", nodeNameKey: "SettingBalEngEntriesWithLessThenInotialDatesUsedInBalCalculationCash", guiOrder: 3) { }

        #region Overrides of BaseSetting<bool>
        public override string Description => MiroLin.Tech.BL.SR.SettingBalEngEntriesWithLessThenInotialDatesUsedInBalCalculationDescription + "<br/>" + base.Description;

        public override bool DefaultValue => true;

        public override bool ValueFromString(string str) => bool.Parse(str);
        #endregion Overrides of BaseSetting<bool>
    }

    /// <summary>
    /// Last (guiOrder 4) of the balance-engine settings built on BalanceSettingBeforeAnyInit, also
    /// on by default and with its description placed before the base text.
    /// </summary>
    public class CashEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting : BalanceSettingBeforeAnyInit<Data.CashFlow, Data.BankTransaction, long>
    {
        public CashEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting() : base(new Guid("AFAE39B7-8502-428F-A4BE-05E77DD997DD"), definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsBalEngineCategory", nodeNameKey: "SettingBalEngEntriesCreatedBeforeInitialBalanceNotUsedInBalCalculation", guiOrder: 4) { }

        #region Overrides of BaseSetting<bool>
        public override string Description => MiroLin.Tech.BL.SR.SettingBalEngEntriesCreatedBeforeInitialBalanceNotUsedInBalCalculationComment + "<br/>" + base.Description;

        public override bool DefaultValue => true;

        public override bool ValueFromString(string str) => bool.Parse(str);
        #endregion Overrides of BaseSetting<bool>
    }

    /// <summary>
    /// A setting indicating whether should be the automatic bank transactions posting disabled when importing a bank statement.
    /// </summary>
    public class CashAutomaticPostingDisabledSetting : BaseSetting<bool>
    {
        /// <summary>
        /// Opens the "SettingsImport" node at guiOrder 0; the import settings that follow take
        /// orders 1 to 4, so this order decides how they are listed.
        /// </summary>
        public CashAutomaticPostingDisabledSetting() : base(new Guid("E1767033-5BF9-4045-A964-A508C51237BB"),
            definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsImport",
            nodeNameKey: "SettingBankImpAutomaticPostingDisabled", guiOrder: 0)
        { }

        public override string Description => MiroLin.Tech.BL.SR.SettingBankImpAutomaticPostingDisabledHint;

        /// <summary>
        /// Specifies the default value of a setting which is entered manually
        /// </summary>
        public override bool DefaultValue => false;

        /// <summary>
        /// Converts string to value type 
        /// </summary>
        /// <param name="str">String to parse</param>
        /// <returns>Value converted from the string</returns>
        public override bool ValueFromString(string str) => bool.Parse(str);
    }

    /// <summary>
    /// A setting indicating whether should it be checked when importing a bank statement that balance amounts are continuous.
    /// </summary>
    public class CashBalancesAmountsContinuityCheckSetting : BaseSetting<bool>
    {
        public CashBalancesAmountsContinuityCheckSetting() : base(new Guid("1F18CF45-6EB3-409A-BF7A-2E680C53AA69"),
            definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsImport",
            nodeNameKey: "SettingBankImpBalancesAmountsContinuityCheck",
            guiOrder: 1)
        { }

        public override string Description => MiroLin.Tech.BL.SR.SettingBankImpBalancesAmountsContinuityCheckHint;

        /// <summary>
        /// Specifies the default value of a setting which is entered manually
        /// </summary>
        public override bool DefaultValue => false;

        /// <summary>
        /// Converts string to value type 
        /// </summary>
        /// <param name="str">String to parse</param>
        /// <returns>Value converted from the string</returns>
        public override bool ValueFromString(string str) => bool.Parse(str);
    }

    /// <summary>
    /// A setting indicating whether should it be checked when importing a bank statement that balance dates are continuous and in what manner.
    /// </summary>
    public class CashBalancesDatesContinuityCheckSetting : BaseSetting<BalancesDatesContinuityCheck>
    {
        public CashBalancesDatesContinuityCheckSetting() : base(new Guid("CEAB7ED2-9395-4BF1-9F2E-5A4AFF3454F4"), definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsImport", nodeNameKey: "SettingBankImpBalancesDatesContinuityCheck", guiOrder: 2)
        { }

        public override string Description => MiroLin.Tech.BL.SR.SettingBankImpBalancesDatesContinuityCheckHint;

        /// <summary>
        /// Specifies the default value of a setting which is entered manually
        /// </summary>
        public override BalancesDatesContinuityCheck DefaultValue => BalancesDatesContinuityCheck.None;

        public override BalancesDatesContinuityCheck ValueFromString(string str)
        {
            // Any string Enum.TryParse cannot read, including null, falls back to None, the same
            // value as the default, so a bad stored value never throws. The overload used matches
            // names case-sensitively and also accepts numeric strings.
            if (!Enum.TryParse(str, out BalancesDatesContinuityCheck res))
                return BalancesDatesContinuityCheck.None;
            return res;
        }
    }

    /// <summary>
    /// A setting indicating whether should the revers amounts be posted when importing a bank statement.
    /// </summary>
    public class CashReversAmountsPostSetting : BaseSetting<ReversAmountsPost>
    {
        public CashReversAmountsPostSetting() : base(new Guid("0519B9BC-661E-4EF8-850C-37B867C3D327"),
            definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString,
            nodePathKey: "SettingsImport", nodeNameKey: "SettingBankImpReversAmountsPost",
            guiOrder: 3)
        { }

        /// <summary>
        /// Specifies the default value of a setting which is entered manually
        /// </summary>
        public override ReversAmountsPost DefaultValue => ReversAmountsPost.Negative;

        public override ReversAmountsPost ValueFromString(string str)
        {
            // Falls back to Negative, the same value as DefaultValue, when the stored text is not
            // a readable member name or number, so reading a corrupt value yields the default
            // instead of an exception.
            if (!Enum.TryParse(str, out ReversAmountsPost res))
                return ReversAmountsPost.Negative;
            return res;
        }
    }
    
    /// <summary>
    /// A setting indicating whether should the revers amounts cancelation BTC be posted when importing a bank statement.
    /// </summary>
    public class CashReversAmountsCancelationBTCSetting : BaseSetting<BnkUndefinedStatementSettingType>
    {
        public CashReversAmountsCancelationBTCSetting() : base(new Guid("8CAC50D7-8078-49E5-BDC3-497E0B3696D5"),
            definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsImport",
            nodeNameKey: "SettingReversAmountsCancelationBTC",
            guiOrder: 4)
        { }

        /// <summary>
        /// Specifies the default value of a setting which is entered manually
        /// </summary>
        public override BnkUndefinedStatementSettingType DefaultValue => new BnkUndefinedStatementSettingType(null);

        /// <summary>
        /// Persists only the Text of the wrapper; a null wrapper is stored as null rather than as
        /// an empty string.
        /// </summary>
        protected override string ValueToString(BnkUndefinedStatementSettingType value)
        {
            if (value == null)
                return null;
            return value.Text;
        }

        /// <summary>
        /// A null stored string returns null itself, not a wrapper around null as DefaultValue
        /// does, so callers can receive either form.
        /// </summary>
        public override BnkUndefinedStatementSettingType ValueFromString(string str)
        {
            if (str == null)
                return null;
            // Resolves the stored code against the repository of statement types with an exact,
            // case-sensitive Equals on Code; when no type matches, FirstOrDefault returns null and
            // the wrapper is built around null.
            return new BnkUndefinedStatementSettingType(IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.FirstOrDefault(x => x.Code.Equals(str)));
        }

        /// <summary>
        /// Marks the value as a choice from the list of bank statement types, so the settings
        /// editor can offer those types instead of free text.
        /// </summary>
        public override AppSettingType AppSettingType => AppSettingType.ListOfBnkStatetemntTypes;
    }

    /// <summary>
    /// A setting indicating which direction represents income.
    /// </summary>
    public class CashDirectionIncomeSettings : BaseSetting<string>
    {
        /// <summary>
        /// The id is read from AppSettingConstant.DirectionGuids by enum key rather than written as
        /// a literal, so this setting's identity is whatever that table maps to Income.
        /// </summary>
        public CashDirectionIncomeSettings() : base(AppSettingConstant.DirectionGuids[DirecitonEnum.Income],
            definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsDirection",
            nodeNameKey: "SettingDirectionIncome",
            guiOrder: 0)
        { }

        public override string Description => SR.SettingDirectionIncomeHint;

        /// <summary>
        /// Stored as plain text with no check, and ValueFromString returns the stored string
        /// unchanged, so any text saved here is the value read back.
        /// </summary>
        public override string DefaultValue => @"R";

        public override string ValueFromString(string str) => str;

        public override AppSettingType AppSettingType => AppSettingType.ListOfDirections;
    }

    /// <summary>
    /// A setting indicating which direction represents expense.
    /// </summary>
    public class CashDirectionExpenseSettings : BaseSetting<string>
    {
        /// <summary>
        /// The expense twin of the income setting: id looked up under the Expense key and guiOrder
        /// 1 in the same node.
        /// </summary>
        public CashDirectionExpenseSettings() : base(AppSettingConstant.DirectionGuids[DirecitonEnum.Expense],
            definLevel: SettingDefLevel.Tenant, getStringFunc: MiroLin.Tech.BL.SR.Keys_SR.GetString, nodePathKey: "SettingsDirection",
            nodeNameKey: "SettingDirectionExpese",
            guiOrder: 1)
        { }

        public override string Description => SR.SettingDirectionExpeseHint;

        public override string DefaultValue => @"D";

        public override string ValueFromString(string str) => str;

        public override AppSettingType AppSettingType => AppSettingType.ListOfDirections;
    }

    public abstract class BaseXCSCfgSettings : BaseSetting<string>
    {
        /// <summary>
        /// Implementations decide the default; in the subclasses shown it is the client's value
        /// when IsDefault is true and an empty string otherwise.
        /// </summary>
        protected abstract string GetDefaultValueImpl();

        /// <summary>
        /// Implementations receive the raw stored string and may ignore it; the subclasses shown
        /// return the client's value whenever IsDefault is true.
        /// </summary>
        protected abstract string GetValueFromString(string str);

        #region Ctor

        protected BaseXCSCfgSettings(Guid settingId, SettingDefLevel definLevel = SettingDefLevel.All, bool isInternal = false, Func<string, string> getStringFunc = null, string nodePathKey = "", string nodeNameKey = "", int guiOrder = int.MaxValue) : base(settingId, definLevel, isInternal, getStringFunc, nodePathKey, nodeNameKey, guiOrder)
        {
        }

        #endregion Ctor

        #region Overrides of BaseSetting<string>

        /// <summary>
        /// Evaluated on every read, so the default can change at runtime as IsDefault or the
        /// client's values change.
        /// </summary>
        public override string DefaultValue => GetDefaultValueImpl();

        public override string ValueFromString(string str)
        {
            return GetValueFromString(str);
        }

        /// <summary>
        /// Asks the base class for the stored record first; only when none exists and IsDefault is
        /// true does it build one in memory, with Value set to the current default converted to
        /// text. Nothing in this method saves that record, and when IsDefault is false a missing
        /// record stays null.
        /// </summary>
        protected override AppSettingStore GetValueStore(SettingDefLevel definedFor, long profileId,
            bool createIfNotFound)
        {
            var tmpRes = base.GetValueStore(definedFor, profileId, createIfNotFound);

            // Both conditions are needed: an existing record is never replaced, and without
            // IsDefault the missing record is left for the base class's normal handling.
            if (CashXCSCfgIsOverrideDefaultSettings.IsDefault && tmpRes == null)
            {
                tmpRes = new AppSettingStore
                {
                    SettingId = SettingId,
                    Profile = IocContainer.Get<IUserProfileRepository>().GetProxy(profileId),
                    Value = ValueToString(DefaultValue)
                };
            }

            return tmpRes;
        }
        #endregion Overrides of BaseSetting<string>
    }

    /// <summary>
    /// Tenant-level switch that, once stored as true, makes the other service settings use their
    /// stored strings; its static members also expose the client-derived values those settings fall
    /// back to.
    /// </summary>
    public class CashXCSCfgIsOverrideDefaultSettings : BaseSetting<bool>
    {
        #region private
        /// <summary>
        /// Cached once per process by the SCS5Client property and never reset, so a workgroup
        /// change in configuration after the first access does not reach this client.
        /// </summary>
        private static FCS5Client _scs5Client;

        #endregion

        #region ctor

        public CashXCSCfgIsOverrideDefaultSettings() : base(new Guid("5F49523F-962A-4710-B82D-8D486D863CE1"), definLevel: SettingDefLevel.Tenant, getStringFunc: SR.Keys_SR.GetString, nodePathKey: "SettingsXCSServiceConfiguration", nodeNameKey: "SettingXCSOverrideDefaultXCSWebServices", guiOrder: 0) { }
        #endregion Ctor

        #region Overrides of BaseSetting<bool>
        public override string Description => SR.SettingXCSOverrideDefaultXCSWebServicesHint;

        /// <summary>
        /// Specifies the default value of a setting which is entered manually
        /// </summary>
        public override bool DefaultValue => false;

        /// <summary>
        /// Converts string to value type 
        /// </summary>
        /// <param name="str">String to parse</param>
        /// <returns>Value converted from the string</returns>
        public override bool ValueFromString(string str) => bool.Parse(str);
        #endregion Overrides of BaseSetting<bool>

        /// <summary>
        /// True only when this switch is off and FCS5Client.IsUsed is true. Example: the switch
        /// stored as false with the client in use gives true, so the user name setting returns the
        /// client's logged user; storing true makes it false and the stored strings apply. It
        /// resolves the setting instance through the container and reads its Value on each call.
        /// </summary>
        public static bool IsDefault => !IocContainer.Get<CashXCSCfgIsOverrideDefaultSettings>().Value &&
                                        FCS5Client.IsUsed;

        /// <summary>
        /// Creates the client on first access from the tenants configuration's workgroup and caches
        /// it in the static field; later calls reuse that instance.
        /// </summary>
        private static FCS5Client SCS5Client => _scs5Client ?? (_scs5Client =
                                                    FCS5Client.GetNewClient(ConfigProvider.TenantsConfig
                                                        .FCSWorkgroup));

        /// <summary>
        /// Any exception, whether from creating the client or from reading the logged user, is
        /// swallowed and turned into an empty string, so callers cannot tell a failure from a blank
        /// name.
        /// </summary>
        public static string UserName
        {
            get
            {
                try
                {
                    return SCS5Client.LoggedUserName;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Read straight from configuration on each call, not through the cached client.
        /// </summary>
        public static string Workgroup => ConfigProvider.TenantsConfig.FCSWorkgroup;

        /// <summary>
        /// Both server addresses are requested with the HTTPS scheme through static calls, so they
        /// do not need the cached client instance.
        /// </summary>
        public static string SCASServerURL => FCS5Client.GetSCASServerURL(Uri.UriSchemeHttps);

        public static string SCDTSServerURL => FCS5Client.GetSCDTSServerURL(Uri.UriSchemeHttps);
    }
    
    /// <summary>
    /// guiOrder 1 in the service configuration node, just after the override switch at 0.
    /// </summary>
    public class CashXCSCfgUserNameSettings : BaseXCSCfgSettings
    {
        public CashXCSCfgUserNameSettings() : base(new Guid("02B110E5-C60D-488B-8EC3-EE497810D7D1"), definLevel: SettingDefLevel.Tenant, getStringFunc: SR.Keys_SR.GetString, nodePathKey: "SettingsXCSServiceConfiguration", nodeNameKey: "SettingXCSUserName", guiOrder: 1) { }

        #region Overrides of BaseXCSCfgSettings

        public override string Description => SR.SettingXCSUserNameHint;

        protected override string GetDefaultValueImpl()
        {
            // When the override switch leaves defaults in force, the default is the client's
            // logged user name, which may itself be empty after a failure; otherwise the default
            // is empty.
            return CashXCSCfgIsOverrideDefaultSettings.IsDefault ? CashXCSCfgIsOverrideDefaultSettings.UserName : string.Empty;
        }

        protected override string GetValueFromString(string str)
        {
            // The stored string is discarded whenever IsDefault is true, so editing this value has
            // no visible effect until the override switch is turned on.
            return CashXCSCfgIsOverrideDefaultSettings.IsDefault ? CashXCSCfgIsOverrideDefaultSettings.UserName : str;
        }
        #endregion
    }

    /// <summary>
    /// Derives from BaseSetting directly rather than BaseXCSCfgSettings, so it gets no client
    /// fallback and no in-memory default store; AppSettingType.Password marks it for password
    /// handling in the editor.
    /// </summary>
    public class CashXCSCfgPasswordSettings : BaseSetting<string>
    {
        public CashXCSCfgPasswordSettings() : base(new Guid("6D9216F6-46C4-4496-B2D6-53D98047A241"), definLevel: SettingDefLevel.Tenant, getStringFunc: SR.Keys_SR.GetString, nodePathKey: "SettingsXCSServiceConfiguration", nodeNameKey: "SettingXCSUserPassword", guiOrder: 2) { }

        public override string DefaultValue => string.Empty;

        public override string ValueFromString(string str) => str;

        public override AppSettingType AppSettingType => AppSettingType.Password;

        /// <summary>
        /// Persisting the value has a side effect: the secret goes into an attached file store, and
        /// the returned string, which is what gets stored for the setting, is that store's id.
        /// </summary>
        protected override string ValueToString(string value)
        {
            // Null, empty and whitespace-only values are returned as given, with no key check and
            // no file written.
            if (string.IsNullOrWhiteSpace(value))
                return value;
            // Requires the crypto service to have an encrypted key id before any file is written;
            // without one it throws FileContentEncryptionException and nothing changes.
            if (IocContainer.Get<ICryptoAPI>().EncryptedKeyID == null)
                throw new FileContentEncryptionException(MiroLin.Tech.BL.SR.FileCryptoKeyGettingFailed);

            // Declared outside the lambda so the id can be read once DoInTransaction has returned.
            AttachedFileStore fileStore = null;
            // The delete of the old file and the write of the new one run in one transaction, so
            // they succeed or fail together.
            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                var fileStoreReposistory = IocContainer.Get<IRepository<AttachedFileStore, long>>();
                // Looks up the attachment type by the exact name "INTERNAL"; the file search below
                // and the new record both use it.
                var fileType =
                  IocContainer.Get<IRepository<AttachmentType, short>>().Queryable.FirstOrDefault(t => t.Name == "INTERNAL");

                var oldFlLogo =
                  fileStoreReposistory.Queryable.FirstOrDefault(
                    f => f.Type.Id == fileType.Id && f.Name == "DTSdata");

                // At most one earlier file of that type named "DTSdata" is found and deleted, so
                // each save leaves a single current file rather than adding more.
                if (oldFlLogo != null)
                {
                    fileStoreReposistory.Delete(oldFlLogo);
                }

                // The new record is created as not a draft, with the same type and name the lookup
                // above searches for, so the next save will find and replace it.
                fileStore = new AttachedFileStore
                {
                    IsDraft = false,
                    Type = fileType,
                    Name = "DTSdata"
                };
                // The value is written as UTF-8 bytes through SetContent.
                fileStore.SetContent(System.Text.Encoding.UTF8.GetBytes(value));
                fileStoreReposistory.Update(fileStore);
            });
            // The id is turned into a string with ToStringInvariant, so it does not depend on the
            // current culture.
            return fileStore.Id.ToStringInvariant();
        }
    }

    /// <summary>
    /// Same fallback pattern as the user name setting, but its source is the configured workgroup;
    /// guiOrder 3 in the node.
    /// </summary>
    public class CashXCSCfgPayFormatWorkgroupSettings : BaseXCSCfgSettings
    {
        public CashXCSCfgPayFormatWorkgroupSettings() : base(new Guid("742EEA09-7FDF-4035-83A1-B8C05EB8793C"), definLevel: SettingDefLevel.Tenant, getStringFunc: SR.Keys_SR.GetString, nodePathKey: "SettingsXCSServiceConfiguration", nodeNameKey: "SettingXCSPayFormatWorkgroup", guiOrder: 3) { }

        #region Overrides of BaseXCSCfgSettings

        public override string Description => SR.SettingXCSPayFormatWorkgroupHint;

        protected override string GetDefaultValueImpl()
        {
            return CashXCSCfgIsOverrideDefaultSettings.IsDefault ? CashXCSCfgIsOverrideDefaultSettings.Workgroup : string.Empty;
        }

        protected override string GetValueFromString(string str)
        {
            return CashXCSCfgIsOverrideDefaultSettings.IsDefault ? CashXCSCfgIsOverrideDefaultSettings.Workgroup : str;
        }
        #endregion
    }

    /// <summary>
    /// Falls back to the HTTPS server address from the client type while IsDefault holds; otherwise
    /// it returns the stored path. guiOrder 4.
    /// </summary>
    public class CashXCSCfgSCAServicePathSettings : BaseXCSCfgSettings
    {
        public CashXCSCfgSCAServicePathSettings() : base(new Guid("935CA851-16DA-4217-8A8C-B17AE59F7AD2"), definLevel: SettingDefLevel.Tenant, getStringFunc: SR.Keys_SR.GetString, nodePathKey: "SettingsXCSServiceConfiguration", nodeNameKey: "SettingXCSSCAServicePath", guiOrder: 4) { }

        #region Overrides of BaseXCSCfgSettings

        public override string Description => SR.SettingXCSSCAServicePathHint;

        protected override string GetDefaultValueImpl()
        {
            return CashXCSCfgIsOverrideDefaultSettings.IsDefault ? CashXCSCfgIsOverrideDefaultSettings.SCASServerURL : string.Empty;
        }

        protected override string GetValueFromString(string str)
        {
            return CashXCSCfgIsOverrideDefaultSettings.IsDefault ? CashXCSCfgIsOverrideDefaultSettings.SCASServerURL : str;
        }
        #endregion
    }

    /// <summary>
    /// Last entry (guiOrder 5) of the service node; same fallback pattern, using the other HTTPS
    /// server address.
    /// </summary>
    public class CashXCSCfgSCDTServicePathSettings : BaseXCSCfgSettings
    {
        public CashXCSCfgSCDTServicePathSettings() : base(new Guid("EADF6065-65CA-4166-8243-1F206DF55419"), definLevel: SettingDefLevel.Tenant, getStringFunc: SR.Keys_SR.GetString, nodePathKey: "SettingsXCSServiceConfiguration", nodeNameKey: "SettingXCSSCDTServicePath", guiOrder: 5) { }

        #region Overrides of BaseXCSCfgSettings

        public override string Description => SR.SettingXCSSCDTServicePathHint;

        protected override string GetDefaultValueImpl()
        {
            return CashXCSCfgIsOverrideDefaultSettings.IsDefault ? CashXCSCfgIsOverrideDefaultSettings.SCDTSServerURL : string.Empty;
        }

        protected override string GetValueFromString(string str)
        {
            return CashXCSCfgIsOverrideDefaultSettings.IsDefault ? CashXCSCfgIsOverrideDefaultSettings.SCDTSServerURL : str;
        }
        #endregion
    }

    /// <summary>
    /// Permit to specify maximal count of sheet rows for CashPayWithWorksheet function.
    /// </summary>
    public class SpreadsheetMaxRowsSetting : BaseSetting<int>
    {
        /// <summary>
        /// Defined at SettingDefLevel.All, unlike the tenant-only settings above, and opens the
        /// "CPW" node at guiOrder 0.
        /// </summary>
        public SpreadsheetMaxRowsSetting() : base(new Guid("2A7BEE6F-19F6-42FC-BF1A-9806F77C744B"), definLevel: SettingDefLevel.All, getStringFunc: SR.Keys_SR.GetString, nodePathKey: "CPW", nodeNameKey: "SpreadsheetMaxRows", guiOrder: 0)
        { }

        /// <summary>
        /// Limit used when nothing is stored; the column limit beside it defaults to 400.
        /// </summary>
        public override int DefaultValue => 1000;

        /// <summary>
        /// int.Parse throws FormatException on non-numeric text and OverflowException outside the
        /// Int32 range; no lower or upper bound is checked, so zero or negative limits are
        /// accepted.
        /// </summary>
        public override int ValueFromString(string str) => int.Parse(str);
    }

    /// <summary>
    /// Permit to specify maximal count of sheet columns for CashPayWithWorksheet function.
    /// </summary>
    public class SpreadsheetMaxColsSetting : BaseSetting<int>
    {
        public SpreadsheetMaxColsSetting() : base(new Guid("D07B076F-3549-4418-AFDF-D0EFFC17F86E"), definLevel: SettingDefLevel.All, getStringFunc: SR.Keys_SR.GetString, nodePathKey: "CPW", nodeNameKey: "SpreadsheetMaxCols", guiOrder: 1)
        { }

        /// <summary>
        /// Column limit default, used when no value is stored; like the row limit it is read with
        /// int.Parse, which throws on non-numeric text and accepts any Int32.
        /// </summary>
        public override int DefaultValue => 400;

        public override int ValueFromString(string str) => int.Parse(str);
    }

}
