/*
 * The filter-parameter tree comparison for DiOutstandingFilter comes entirely from the generic
 * base comparer.
 */
namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    public class DiOutstandingFilterTreeComparer : MiroLin.Tech.BL.EntityProjectionSettings.BaseEntityFilterParametersTreeComparer<DiOutstandingFilter>
    {
        public DiOutstandingFilterTreeComparer()
        {

        }
    }
}
