/*
 * Builds a predefined AccAuth filter, labelled with the Submitted resource text, that keeps only
 * records whose Status equals Submitted.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    [FilterApplicability(Id = "1")]
    public class FilterAccAuthStatusSubmitted : BasePredefinedFilter<AccAuth, EntityFilterParameters>
    {
        public FilterAccAuthStatusSubmitted(string entityPathSuffix) : base(entityPathSuffix)
        { }

        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new System.ArgumentNullException("parametersFilter");

            parametersFilter.Code = BRADEREX.AccAuthorization.BL.SR.Submitted;

            // The status goes in as the string that ToStringEnumVal returns, not as the enum value
            // itself.
            parametersFilter.AddFilter<AccAuth, long>(e => e.Status, FilterOperator.Equal, AccAuthStatus.Submitted.ToStringEnumVal());
        }
    }
}
