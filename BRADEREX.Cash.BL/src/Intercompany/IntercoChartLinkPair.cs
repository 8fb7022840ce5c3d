/*
 * Entity owned by an IntercoChartLink that pairs a From and a To cash account for one currency.
 * IsDefault flags the pair used by default, and the link's validator requires exactly one default
 * pair per currency.
 */
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Intercompany
{
    [ClassId("3484CB63-8335-4E17-AB97-8D269CC76B26")]
    [DisplayResource(typeof(SR))]
    public class IntercoChartLinkPair: CmpPsevdoOwned<long, IntercoChartLink>
    {
        [Display(Name = nameof(SR.Currency), ResourceType = typeof(SR))]
        public virtual Currency Ccy { get; set; }
        public virtual Setup.Account2Cash From { get; set; }
        public virtual Setup.Account2Cash To { get; set; }
        public virtual bool IsDefault { get; set; }
    }
}
