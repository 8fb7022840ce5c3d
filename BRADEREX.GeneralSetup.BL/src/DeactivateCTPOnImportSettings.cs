/*
 * Defines a group-level boolean setting that defaults to false, takes its hint text from SR
 * resources, and turns stored text back into a bool.
 */
using System;
using System.ComponentModel;
using System.Text;
using MiroLin.Tech.BL.Settings;

namespace BRADEREX.GeneralSetup.BL
{
    public class DeactivateCTPOnImportSettings : BaseSetting<bool>
    {
        public DeactivateCTPOnImportSettings()
            : base(new Guid("7CBDC9EE-0E1D-4DC0-92F6-45CA4FF86B3D"), SettingDefLevel.Group, false, SR.Keys_SR.GetString, "PartyBase", "SettingDeactivateCTPOnImport", Int32.MaxValue)
        {
        }

        public override string Description
        {
            get { return SR.DeactivateCTPOnImportSettingsHint; }
        }
        /// <summary>
        /// Keep this in step with the false passed to the base constructor.
        /// </summary>
        public override bool DefaultValue
        {
            get { return false; }
        }


        /// <summary>
        /// Boolean.Parse accepts only "true" or "false" in any case, with surrounding whitespace
        /// allowed; null throws ArgumentNullException and other text throws FormatException.
        /// </summary>
        public override bool ValueFromString(string str)
        {
            return Boolean.Parse(str);
        }

    }


}
