/*
 * Declares the detail-row view model for authorization lines; every member is inherited from the
 * generic base.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace RALRENEX.Web.Models.CreditLines
{
    [DisplayEntityName("AuthorizationLineDetailVM", typeof(SR))]
    [NonMapped]
    public class AuthorizationLineDetailVM: FinLineDetailVM<AuthorizationLineVM>
    {
        
    }
}
