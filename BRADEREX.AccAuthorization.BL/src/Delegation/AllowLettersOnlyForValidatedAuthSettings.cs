/*
 * Declares an account-level boolean setting keyed AllowLettersOnlyForValidatedAuth in the General
 * group, with false as its default.
 */
namespace BRADEREX.AccAuthorization.BL.Delegation
{
    using System;

    using MiroLin.Tech.BL.Settings;

    public class AllowLettersOnlyForValidatedAuthSettings : BaseSetting<bool>
    {
        public AllowLettersOnlyForValidatedAuthSettings()
            : base(
                new Guid("9B676428-40F7-4D8A-9196-6F456F71C06F"), SettingDefLevel.Account,
                 false, SR.Keys_SR.GetString, "General", "AllowLettersOnlyForValidatedAuth", 1)
        {
        }

        public override bool DefaultValue
        {
            get
            {
                return false;
            }
        }

        public override bool ValueFromString(string str)
        {
            // Convert.ToBoolean accepts True or False in any letter case, returns false for null
            // and throws FormatException for any other text.
            return Convert.ToBoolean(str);
        }
    }
}
