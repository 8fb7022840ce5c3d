/*
 * Validation for DiOutstandingFilter is inherited unchanged from DiOutstandingValidatorBase.
 */
namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    public class DiOutstandingValidator : DiOutstandingValidatorBase<DiOutstandingRights, DiOutstandingFilter>
    {
        public DiOutstandingValidator()
        {
        }
    }
}
