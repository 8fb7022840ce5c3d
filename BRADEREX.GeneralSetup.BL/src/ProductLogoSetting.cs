/*
 * Holds a product logo setting in the Visual group as plain text, with the stored string used
 * directly as the value and an empty string when nothing is set.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Settings;
using System;
using System.Text;

namespace BRADEREX.GeneralSetup.BL
{
    public class ProductLogoSetting : BaseSetting<String>
    {
        public ProductLogoSetting()
           : base(
               AppSettingConstant.ProductLogoSettingGUID,
               SettingDefLevel.Codebase,
               false,
               f => SR.Keys_SR.GetString(f),
             "Visual",
             "ProductLogo"
         )
        {
        }

        public override String DefaultValue
        {
            get { return String.Empty; }
        }

        public override String ValueFromString(string str)
        {
            // No parsing or validation is done, so whatever text was stored comes back unchanged.
            return str;
        }

        public override AppSettingType AppSettingType
        {
            get { return AppSettingType.Medium; }
        }
    }

}
