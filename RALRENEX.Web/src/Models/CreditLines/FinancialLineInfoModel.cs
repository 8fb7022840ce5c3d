/*
 * Carries a financial line's name, code and description, its limit, use and available currency and
 * amount pairs, a second set of such pairs suffixed Detail, and its validity dates.
 */
using MiroLin.Web.ViewModels;

namespace RALRENEX.Web.Models.CreditLines
{
    /// <summary>
    /// Every member is a string, so amounts and dates are held as already formatted text.
    /// </summary>
    public class FinancialLineInfoModel
    {
        public string FinancialLineName { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        public string LimitCcy { get; set; }

        public string LimitAmount { get; set; }

        public string UseCcy { get; set; }

        public string UseAmount { get; set; }

        public string AvailableCcy { get; set; }

        public string AvailableAmount { get; set; }

        public string LimitCcyDetail { get; set; }

        public string LimitAmountDetail { get; set; }

        public string UseCcyDetail { get; set; }

        public string UseAmountDetail { get; set; }

        public string AvailableCcyDetail { get; set; }

        public string AvailableAmountDetail { get; set; }

        public string ValidFrom { get; set; }

        public string ValidTo { get; set; }
    }
}
