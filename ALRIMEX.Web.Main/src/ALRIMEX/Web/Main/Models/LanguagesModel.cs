/*
 * Holds a set of offered cultures, the selected one and an enabled flag.
 */
using System.Collections.Generic;
using MiroLin.BL.Localization;

namespace ALRIMEX.Web.Main.Models
{
    public class LanguagesModel
    {
        public ISet<LocalCultureEnum> Languages { get; set; }
        public LocalCultureEnum SelectedLanguageCode { get; set; }
        /// <summary>
        /// True unless whoever creates the instance sets it otherwise.
        /// </summary>
        public bool Enabled { get; set; } = true;
    }
}
