/*
 * Tree comparer for summary-portlet filter parameters, with all comparison logic inherited.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;

    public class RecSummaryPortletFilterTreeComparer : BaseEntityFilterParametersTreeComparer<RecSummaryPortletFilter>
    {
    }
}
