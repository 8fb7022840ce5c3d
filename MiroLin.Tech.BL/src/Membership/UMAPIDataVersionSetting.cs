/*
 * Declares an int-valued setting registered under a fixed Guid at the public definition level,
 * with 0 as its default.
 */
using System;
using MiroLin.Tech.BL.Settings;

namespace MiroLin.Tech.BL.Membership
{
    public class UMAPIDataVersionSetting : BaseSetting<int>
    {
        public UMAPIDataVersionSetting()
            : base(new Guid(@"D97496B6-0D5A-469A-98D6-1971DF600392"), SettingDefLevel.Public, true, null, @"", @"",
                int.MaxValue)
        {
        }

        public override int DefaultValue => 0;

        public override int ValueFromString(string str)
        {
            // int.Parse throws on non-numeric or out-of-range text instead of returning
            // DefaultValue.
            return int.Parse(str);
        }
    }
}
