/*
 * Declares predefined views and filters for authorization letters. Each one is registered through
 * an applicability attribute and filled by an override that receives a parameters object. The two
 * views add columns, and the detail view also adds Authorisations and CncAuthorisations as
 * details. The recent-sent view and the sliding-date filter set the same SR.FltrLastSent code, and
 * that view also names AccAuthLettersIndexModel as its index model. The sent-via filter passes its
 * base a set holding one index model name and a flag read from tenant configuration when the
 * filter is constructed.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL;
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Letters;
using System.Collections.Generic;
using System;
using MiroLin.Tech.BL.CalcFields;
using System.Linq.Expressions;
using System.Web;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers;

namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
    [ViewApplicability(Id = "1")]
    public class ViewDetailAccAuthLetter : BasePredefinedView<AccAuthLetter, EntityViewParameters>
    {
        public ViewDetailAccAuthLetter(string entityPathSuffix)
            : base(entityPathSuffix)
        { }

        protected override string Code => SR.DetailView;

        /// <summary>
        /// Every Fill override here rejects a null parameters object with ArgumentNullException
        /// before adding anything, so a failed call adds nothing.
        /// </summary>
        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null) 
                throw new ArgumentNullException(nameof(parametersView));
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Description);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Sender);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Recipient);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.CreationDate);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.ConfirmedByBank);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Sent);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Inconsistent);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Archived);

            parametersView.AddDetail<AccAuthLetter, long>(entity => entity.Authorisations);
            parametersView.AddDetail<AccAuthLetter, long>(entity => entity.CncAuthorisations);
        }
    }

    [ViewApplicability(Id = "2")]
    public class ViewFltrLastSentAuthLetter : BasePredefinedView<AccAuthLetter, EntityViewParameters>
    {
        public ViewFltrLastSentAuthLetter(string entityPathSuffix)
            : base(entityPathSuffix)
        { }

        protected override string Code => SR.FltrLastSent;

        public override Type IndexModelType => typeof(AccAuthLettersIndexModel);

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // A short column set: the number, the SentDate that the matching filter tests, and
            // bank confirmation.
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.Number);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.SentDate);
            parametersView.AddColumn<AccAuthLetter, long>(entity => entity.ConfirmedByBank);
        }
    }

    [FilterApplicability(Id = "1")]
    public class FilterAccAuthLetterLastSent : BasePredefinedFilter<AccAuthLetter, EntityFilterParameters>
    {
        public FilterAccAuthLetterLastSent(string entityPathSuffix)
            : base(entityPathSuffix)
        { }

        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            parametersFilter.Code = SR.FltrLastSent;
            // The sliding-date settings (a 14-day lag, month date unit, Total shift and First
            // number) are turned into a formula by ToFormula, and the filter below compares
            // against that formula instead of a fixed date.
            var formula = new MiroLin.BL.SlidingDate.SlidingDateModel
            {
                TimeLag = 14,
                TimeLagUnit = MiroLin.BL.SlidingDate.TimeLagUnit.Day,
                DateUnit = MiroLin.BL.SlidingDate.CalculatedDateUnit.Month,
                DateShift = MiroLin.BL.SlidingDate.CalculatedDateShift.Total,
                DateNumber = MiroLin.BL.SlidingDate.CalculatedDateNumber.First
            }.ToFormula();
            // Letters pass when SentDate is on or after the computed date.
            parametersFilter.AddFilter<AccAuthLetter, long>(e => e.SentDate, FilterOperator.GreaterThanOrEqual, formula);
        }
    }

    [FilterApplicability(Id = "2")]
    public class FilterAccAuthLetterSentViaDS : BasePredefinedFilter<AccAuthLetter, EntityFilterParameters>
    {
        /// <summary>
        /// The base receives a set holding the single name "AccAuthLetterIndexModel" and the
        /// negated tenant flag, which is true when that flag is off; the value passed is fixed when
        /// the instance is constructed.
        /// </summary>
        public FilterAccAuthLetterSentViaDS(string entityPathSuffix)
            : base(entityPathSuffix,
                  new HashSet<string>
                  {
                        "AccAuthLetterIndexModel"
                  },
                  !MiroLin.Tech.BL.Config.ConfigProvider.TenantsConfig.DocuSign.IsEnabled)
        { }

        protected override void FillFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            parametersFilter.Code = BRADEREX.AccAuthorization.BL.SR.SentViaDS;
            // The filter value is the string from true.ToString(), which is "True", so only
            // letters whose SentViaDS equals true match.
            parametersFilter.AddFilter<AccAuthLetter, long>(e => e.SentViaDS, FilterOperator.Equal, true.ToString());
        }
    }
}
