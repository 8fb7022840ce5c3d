using System;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>File import: statement entries of accounts that are absent are not posted.</summary>
    public class PostingIgnoredForAbsentAccountsSetting : BaseSetting<bool>
    {
        public PostingIgnoredForAbsentAccountsSetting()
            : base(new Guid(@"2D96C8D2-EA71-4F31-8B48-5BBD4001D956"), SettingDefLevel.Global, false, SR.Keys_SR.GetString, "", SR.Keys_SR.SettingPostingIgnoredForAbsentAccounts)
        {
        }

        public override bool DefaultValue => false;

        public override bool ValueFromString(string str) => bool.Parse(str);
    }

    /// <summary>File import: statement entries of accounts not used in the module are not posted.</summary>
    public class PostingIgnoredForAccountsNotUsedInModuleSetting : BaseSetting<bool>
    {
        public PostingIgnoredForAccountsNotUsedInModuleSetting()
            : base(new Guid(@"5E3E6DFE-41F9-46BA-B135-789DA87B8CC9"), SettingDefLevel.Global, false, SR.Keys_SR.GetString, "", SR.Keys_SR.SettingPostingIgnoredForAccountsNotUsedInModule)
        {
        }

        public override bool DefaultValue => false;

        public override bool ValueFromString(string str) => bool.Parse(str);
    }
}
