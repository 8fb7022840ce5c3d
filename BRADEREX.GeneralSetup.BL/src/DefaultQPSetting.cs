/*
 * Stores a default quotation place as a setting in the CcyConversion group, written as the place's
 * int Id in invariant text and read back by parsing that Id and loading the place from a
 * repository taken from the IoC container.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using System;
using System.Text;

namespace BRADEREX.GeneralSetup.BL
{
    public class DefaultQPSetting : BaseSetting<QuotationPlace>
    {
        public DefaultQPSetting()
            : base(
                  new Guid("CE869ABC-A31C-44CA-9461-74E7F93E6200"),
                  SettingDefLevel.Codebase,
                  false,
                  f => SR.Keys_SR.GetString(f),
                "CcyConversion",
                "QuotationPlace"
            )
        {
        }

        public override QuotationPlace DefaultValue
        {
            get { return null; }
        }

        public override QuotationPlace ValueFromString(string str)
        {
            int qpId;
            // Unparseable or empty text yields null, the same as the default, and the repository
            // is not queried.
            if (!(int.TryParse(str, out qpId))) return null;
            return IocContainer.Get<IRepository<QuotationPlace, int>>().Get(qpId);
        }

        protected override string ValueToString(QuotationPlace value)
        {
            // The invariant format keeps the stored Id readable by int.TryParse regardless of
            // culture.
            return value?.Id.ToStringInvariant();
        }
    }
}
