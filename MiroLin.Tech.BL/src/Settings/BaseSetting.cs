using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Where a setting may be defined. User levels are kept on the personal profile, role/group levels on the group profile, the others on the public profile.</summary>
    [Flags]
    public enum SettingDefLevel
    {
        None = 0,
        Global = 1, Public = 2, Tenant = 4, Platform = 8, Codebase = 16, Country = 32, Organization = 64, Account = 128,
        Role = 256, Group = 512, Department = 1024, EmployeeRole = 2048,
        User = 4096, Employee = 8192,
        ShouldBeDefinedBeforeUse = 16384,
        All = ShouldBeDefinedBeforeUse - 1
    }

    public enum AppSettingType
    {
        Default, Password, Medium, Direction, ListOfDirections, BnkStatementType, ListOfBnkStatetemntTypes
    }

    public interface IAppSetting
    {
        Guid SettingId { get; }
        SettingDefLevel DefinitionLevels { get; }
        bool IsInternal { get; }
        string Name { get; }
        string NodePath { get; }
        int GuiOrder { get; }
        string Description { get; }
        AppSettingType AppSettingType { get; }
    }

    /// <summary>The stored value of a setting for one profile.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("6D3B9E17-8A42-4C0F-B5D1-2E7F4A9C0B36")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class AppSettingStore : EntityVersioned<long>
    {
        public virtual Guid SettingId { get; set; }
        public virtual UserProfile Profile { get; set; }
        public virtual string Value { get; set; }
    }

    /// <summary>A stored setting value as the JSON export of a profile carries it: without its profile.</summary>
    public class AppSettingStoreModel
    {
        public Guid SettingId { get; set; }
        public string Value { get; set; }

        public static explicit operator AppSettingStoreModel(AppSettingStore store) =>
            store == null ? null : new AppSettingStoreModel { SettingId = store.SettingId, Value = store.Value };
    }

    /// <summary>
    /// An application setting: its value is looked up on the current user's personal, group and public profiles in that
    /// order; without a stored value DefaultValue applies.
    /// </summary>
    public abstract class BaseSetting<T> : IAppSetting
    {
        private readonly Func<string, string> _getString;
        private readonly string _nodePathKey, _nodeNameKey;

        protected BaseSetting(Guid settingId, SettingDefLevel definLevel = SettingDefLevel.All, bool isInternal = false, Func<string, string> getStringFunc = null,
            string nodePathKey = "", string nodeNameKey = "", int guiOrder = int.MaxValue)
        {
            SettingId = settingId;
            DefinitionLevels = definLevel;
            IsInternal = isInternal;
            _getString = getStringFunc ?? (k => k);
            _nodePathKey = nodePathKey;
            _nodeNameKey = nodeNameKey;
            GuiOrder = guiOrder;
        }

        public Guid SettingId { get; }
        public SettingDefLevel DefinitionLevels { get; }
        public bool IsInternal { get; }
        public int GuiOrder { get; }
        public virtual string Name => string.IsNullOrEmpty(_nodeNameKey) ? _nodeNameKey : _getString(_nodeNameKey);
        public virtual string NodePath => string.IsNullOrEmpty(_nodePathKey) ? _nodePathKey : _getString(_nodePathKey);
        public virtual string Description => Name;
        public virtual AppSettingType AppSettingType => AppSettingType.Default;
        /// <summary>Whether the setting may be changed now.</summary>
        public virtual bool IsEditable => true;

        public abstract T DefaultValue { get; }
        public abstract T ValueFromString(string str);
        protected virtual string ValueToString(T value) => Convert.ToString(value, CultureInfo.InvariantCulture);

        public virtual T Value
        {
            get
            {
                var user = IocContainer.Get<IUserSession>().CurrentUser?.Entity;
                // The user's profiles, then the public profile, on which SetValueFor keeps the tenant's and the global levels
                // (a user whose public profile is not set, as the schema worker's and the site's first user, read their defaults).
                var profiles = (user?.GetCurrentUserProfiles() ?? Enumerable.Empty<UserProfile>()).Concat(new[] { IocContainer.Get<IUserProfileRepository>().GetPublicProfile() });
                foreach (var p in profiles.Where(p => p != null))
                {
                    var store = GetValueStore(LevelOf(p.Type), p.Id, false);
                    if (store != null) return ValueFromString(store.Value);
                }
                return DefaultValue;
            }
        }

        /// <summary>The value stored on the profile itself (in its settings, else in the settings' store), else DefaultValue.</summary>
        public virtual T GetValueFor(UserProfile profile)
        {
            var store = profile?.Settings.FirstOrDefault(s => s.SettingId == SettingId)
                ?? (profile?.Id > 0 ? GetValueStore(LevelOf(profile.Type), profile.Id, false) : null); // or stored since, as SetValueFor stores it
            return store == null ? DefaultValue : ValueFromString(store.Value);
        }

        /// <summary>Stores the value on the profile (or, with no profile id, on the profile the level is kept on).</summary>
        public virtual void SetValueFor(T value, SettingDefLevel definedFor, long profileId = 0)
        {
            var store = GetValueStore(definedFor, profileId, true);
            store.Value = ValueToString(value);
            IocContainer.Get<IRepository<AppSettingStore, long>>().Update(store);
        }

        /// <summary>Sets the value on the profile's own settings (saved with the profile).</summary>
        public virtual void SetValueOn(UserProfile profile, T value)
        {
            var store = profile.Settings.FirstOrDefault(s => s.SettingId == SettingId);
            if (store == null) profile.Settings.Add(store = new AppSettingStore { SettingId = SettingId, Profile = profile });
            store.Value = ValueToString(value);
        }

        protected virtual AppSettingStore GetValueStore(SettingDefLevel definedFor, long profileId, bool createIfNotFound)
        {
            if (profileId == 0) profileId = ProfileFor(definedFor)?.Id ?? 0;
            var store = IocContainer.Get<IRepository<AppSettingStore, long>>().Queryable.FirstOrDefault(s => s.SettingId == SettingId && s.Profile.Id == profileId);
            if (store == null && createIfNotFound)
                store = new AppSettingStore { SettingId = SettingId, Profile = IocContainer.Get<IUserProfileRepository>().GetProxy(profileId) };
            return store;
        }

        private const SettingDefLevel UserLevels = SettingDefLevel.User | SettingDefLevel.Employee;
        private const SettingDefLevel GroupLevels = SettingDefLevel.Role | SettingDefLevel.Group | SettingDefLevel.Department | SettingDefLevel.EmployeeRole;

        private static SettingDefLevel LevelOf(UserProfileType type) =>
            type == UserProfileType.Personal ? SettingDefLevel.User : type == UserProfileType.Group ? SettingDefLevel.Group : SettingDefLevel.Global;

        private static UserProfile ProfileFor(SettingDefLevel level)
        {
            var user = IocContainer.Get<IUserSession>().CurrentUser?.Entity;
            if ((level & UserLevels) != 0) return user?.PrivateProfile;
            if ((level & GroupLevels) != 0) return user?.GroupProfile;
            return IocContainer.Get<IUserProfileRepository>().GetPublicProfile();
        }
    }
}

namespace MiroLin.Tech.BL.Settings
{
    public enum DirecitonEnum
    {
        Income,
        Expense
    }

    /// <summary>Ids of the settings that several modules or screens share.</summary>
    public static class AppSettingConstant
    {
        /// <summary>The direction symbol settings: every module's income (expense) setting is the same setting.</summary>
        public static readonly IReadOnlyDictionary<DirecitonEnum, Guid> DirectionGuids = new Dictionary<DirecitonEnum, Guid>
        {
            { DirecitonEnum.Income, new Guid("3C7E1A94-5D2B-4F60-8B39-E1A6C4D7F052") },
            { DirecitonEnum.Expense, new Guid("8F4B2D61-A7C3-4E95-9D10-B5E2F7A3C846") }
        };

        public static readonly Guid ProductLogoSettingGUID = new Guid("D2E6A48B-3F17-4C90-A5B8-1E7C9F2D6A34");
        public static readonly Guid ResetPasswordUrlSettingGUID = new Guid("5A1F8C3E-E27B-4D69-8B04-9C6D3A7E1F52");
        public static readonly Guid PublicSCSUrlSettingGUID = new Guid("B84E2D19-6C5A-4F37-9E21-3D7A0C8B5F46");
        public static readonly Guid PublicSXAUrlSettingGUID = new Guid("2F9C7B54-A1D8-4E63-B07F-5E4A9D2C8B11");
        public static readonly Guid InternalSXAUrlSettingGUID = new Guid("E7B3A6D2-4C19-4F85-A2E0-8B5D1F9C3A67");
    }

    /// <summary>Symbol shown for income amounts.</summary>
    public class DefaultDirectionIncomeSettings : BaseSetting<string>
    {
        public DefaultDirectionIncomeSettings() : base(AppSettingConstant.DirectionGuids[DirecitonEnum.Income], SettingDefLevel.Tenant, false,
            SR.Keys_SR.GetString, "SettingsDirection", "SettingDirectionIncome", 0) { }

        public override string DefaultValue => "R";
        public override string ValueFromString(string str) => str;
        public override AppSettingType AppSettingType => AppSettingType.ListOfDirections;
    }

    /// <summary>Symbol shown for expense amounts.</summary>
    public class DefaultDirectionExpenseSettings : BaseSetting<string>
    {
        public DefaultDirectionExpenseSettings() : base(AppSettingConstant.DirectionGuids[DirecitonEnum.Expense], SettingDefLevel.Tenant, false,
            SR.Keys_SR.GetString, "SettingsDirection", "SettingDirectionExpese", 1) { }

        public override string DefaultValue => "D";
        public override string ValueFromString(string str) => str;
        public override AppSettingType AppSettingType => AppSettingType.ListOfDirections;
    }
}

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Language of the user interface.</summary>
    public class LocalCultureEnumSetting : BaseSetting<MiroLin.BL.Localization.LocalCultureEnum>
    {
        public LocalCultureEnumSetting() : base(new Guid("C5A17E83-94D2-4B6F-A0E8-3F2B7D1C9E54"), SettingDefLevel.All, false,
            SR.Keys_SR.GetString, "SettingsLocalizationCategory", "LocalCultureID", 0) { }

        public override MiroLin.BL.Localization.LocalCultureEnum DefaultValue => MiroLin.BL.Localization.LocalCultureEnum.English;
        public override MiroLin.BL.Localization.LocalCultureEnum ValueFromString(string str) => (MiroLin.BL.Localization.LocalCultureEnum)Enum.Parse(typeof(MiroLin.BL.Localization.LocalCultureEnum), str);
    }

    /// <summary>Date and number formats.</summary>
    public class RegionalSettingsEnumSetting : BaseSetting<Users.RegionalSettingsEnum>
    {
        public RegionalSettingsEnumSetting() : base(new Guid("1B9D4F26-7E3A-4C85-B2D0-6A8E5F1C3D97"), SettingDefLevel.All, false,
            SR.Keys_SR.GetString, "SettingsLocalizationCategory", "SettingRegionalSettings", 1) { }

        public override string Description => SR.SettingRegionalSettingsHint;
        public override Users.RegionalSettingsEnum DefaultValue => Users.RegionalSettingsEnum.GBR;
        public override Users.RegionalSettingsEnum ValueFromString(string str) => (Users.RegionalSettingsEnum)Enum.Parse(typeof(Users.RegionalSettingsEnum), str);
    }

    /// <summary>Shows the technical elements meant for debugging in the cards.</summary>
    public class DebugElementsSetting : BaseSetting<bool>
    {
        public DebugElementsSetting() : base(new Guid("7F3C9A15-B6E2-4D08-9C41-E5A2D8F7B063"), SettingDefLevel.Global, false,
            SR.Keys_SR.GetString, "SettingsGeneralCategory", "SettingDebugElements", int.MaxValue) { }

        public override string Description => SR.SettingDebugElementsHint;
        public override bool DefaultValue => false;
        public override bool ValueFromString(string str) => bool.Parse(str);
    }
}
