using System;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Public base URL of the application (empty: taken from the request).</summary>
    public class PublicSXAUrlSetting : BaseSetting<string>
    {
        public PublicSXAUrlSetting()
            : base(new Guid(@"B7E2C94A-1D63-4F8E-A05B-6C3D9F12E847"), SettingDefLevel.Global, false, SR.Keys_SR.GetString, "", SR.Keys_SR.PublicSXAUrl)
        {
        }

        public override string DefaultValue => string.Empty;

        public override string ValueFromString(string str) => str ?? string.Empty;
    }

    /// <summary>Public base URL of the SCS service (empty: taken from the request).</summary>
    public class PublicSCSUrlSetting : BaseSetting<string>
    {
        public PublicSCSUrlSetting()
            : base(new Guid(@"4C9A1E6F-72B8-4D05-9E3A-D81F5B27C603"), SettingDefLevel.Global, false, SR.Keys_SR.GetString, "", SR.Keys_SR.PublicSCSUrl)
        {
        }

        public override string DefaultValue => string.Empty;

        public override string ValueFromString(string str) => str ?? string.Empty;
    }
    /// <summary>Base URL under which the server calls itself (empty: localhost with the request's port).</summary>
    public class InternalSXAUrlSetting : BaseSetting<string>
    {
        public InternalSXAUrlSetting()
            : base(new Guid(@"E35B8C20-94D7-4A1F-B6E8-0F2C7D194A5B"), SettingDefLevel.Global, false, SR.Keys_SR.GetString, "", SR.Keys_SR.InternalSXAUrl)
        {
        }

        public override string DefaultValue => string.Empty;

        public override string ValueFromString(string str) => str ?? string.Empty;
    }

    /// <summary>Hides the schedule parameters in the batch task dialogs.</summary>
    public class HideScheduleParametersSetting : BaseSetting<bool>
    {
        public HideScheduleParametersSetting()
            : base(new Guid(@"71D4A9E3-2C58-4B06-8F1A-93E6B5C27D80"), SettingDefLevel.Public, false, SR.Keys_SR.GetString, "", SR.Keys_SR.HideScheduleFromBatchDialogsSettings)
        {
        }

        public override bool DefaultValue => false;

        public override bool ValueFromString(string str) => bool.Parse(str);
    }
}
