/*
 * Validator for the portlet structure; every rule is inherited from the base.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using MiroLin.Tech.BL.EntityProjectionSettings;
    public class RecSummaryPortletStructureValidator : EntityUnboundStructureValidatorBase<RecSummaryPortletStructure>
    {
    }
}
