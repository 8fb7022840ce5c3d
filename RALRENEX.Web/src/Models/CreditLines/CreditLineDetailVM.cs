using MiroLin.BL.Localization;
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using NHibernate.Mapping;

namespace RALRENEX.Web.Models.CreditLines
{
    /// <summary>
    /// CreditLineDetail ViewModel
    /// </summary>
    [DisplayEntityName("CreditLineDetailVM", typeof(SR))]
    [NonMapped]
    public class CreditLineDetailVM : FinLineDetailVM<CreditLineVM>
    {
    }
}
