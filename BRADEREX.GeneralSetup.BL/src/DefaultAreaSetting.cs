/*
 * Stores a default country or region as a setting in the CcyConversion group, written as the
 * region's short Id in invariant text and read back by parsing that Id and loading the region from
 * a repository taken from the IoC container.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using System;
using System.Text;

namespace BRADEREX.GeneralSetup.BL
{
    public class DefaultAreaSetting : BaseSetting<CountryRegion>
    {
        public DefaultAreaSetting()
            : base(
                  new Guid("D0A58298-31B2-4A5B-88C7-3D0DBB0CE826"),
                  SettingDefLevel.Codebase,
                  false,
                  f => SR.Keys_SR.GetString(f),
                "CcyConversion",
                "CountryRegion"
            )
        {
        }

        public override CountryRegion DefaultValue
        {
            get { return null; }
        }

        public override CountryRegion ValueFromString(string str)
        {
            short cnBase;
            // Text that is not a valid short gives null without querying the repository; for
            // example "70000" overflows short and yields null, while "42" looks up Id 42.
            if (!(short.TryParse(str, out cnBase))) return null;

            return IocContainer.Get<IRepository<CountryRegion, short>>().Get(cnBase);
        }

        protected override string ValueToString(CountryRegion value)
        {
            // A null region is written as null, matching the null default.
            return value?.Id.ToStringInvariant();
        }
    }
}
