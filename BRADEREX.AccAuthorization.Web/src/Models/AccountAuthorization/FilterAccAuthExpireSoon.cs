/*
 * Builds a predefined AccAuth filter, labelled with the expire-soon resource text, that keeps
 * records whose EndDate is at or before a sliding date formula. The formula comes from a date
 * model rather than a fixed date value.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    [FilterApplicability(Id = "2")]
    public class FilterAccAuthExpireSoon : BasePredefinedFilter<AccAuth, EntityFilterParameters>
    {
        public FilterAccAuthExpireSoon(string entityPathSuffix) : base(entityPathSuffix)
        { }

        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            // A null parameters object is rejected before Code or any condition is set on it.
            if (parametersFilter == null)
                throw new System.ArgumentNullException("parametersFilter");

            parametersFilter.Code = SR.FltrExpireSoon;

            // The model asks for a 14-day forward lag from today at day granularity. With
            // LessThanOrEqual below, any EndDate on or before that computed point passes.
            var formula = new SlidingDateModel()
            {
                TimeLag = 14,
                TimeLagUnit = TimeLagUnit.Day,
                DateShift = CalculatedDateShift.Forward, 
                DateUnit = CalculatedDateUnit.Day, 
                DateDay = CalculatedDateDay.Today, 
                DateNumber = CalculatedDateNumber.End
            }.ToFormula();

            parametersFilter.AddFilter<AccAuth, long>(e => e.EndDate, FilterOperator.LessThanOrEqual, formula);
        }
    }
}
