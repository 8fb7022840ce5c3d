using MiroLin.Tech.BL.Localization;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    /// <summary>The current user's date and number formats, as grid templates write them.</summary>
    public class BaseGridModelHelper
    {
        public string ShortDateFormat() => UserCultureLocalizationHelper.ShortDateFormat;

        public string ShortTimeFormat() => UserCultureLocalizationHelper.ShortTimeFormat;

        public string CultureName() => UserCultureLocalizationHelper.GetDateNumberCulture().Name;

        public int NumberDecimalDigits() => UserCultureLocalizationHelper.GetDateNumberCulture().NumberFormat.NumberDecimalDigits;
    }
}
