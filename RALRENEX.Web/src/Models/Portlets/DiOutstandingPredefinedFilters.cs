/*
 * Sets up the predefined filters and views of the outstanding portlet, each marked with an
 * applicability Id of "1" or "2". The filters work in layers: the abstract base runs the generic
 * portlet FillFilter and then fills the date, the enum criteria and the chart switch. Each
 * concrete filter calls that base first, then sets its own Code and adds one grouping dimension.
 * The two views do not share this chain; each sets a literal Code and replaces the column set with
 * one unbound field.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Portlets.Outstanding;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Transaction;
using System;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.Portlets
{
	public abstract class DiOutstandingPredefinedFilterBase : DiPortletsPredefinedFilterBase<DiOutstandingFilter, DiOutstandingRights>
	{
		protected DiOutstandingPredefinedFilterBase(string entityPathSuffix) : base(entityPathSuffix)
		{
		}

		/// <summary>
		/// Runs the generic portlet defaults through base.FillFilter before the
		/// outstanding-specific assignments, so for any property both touch, the values set here
		/// are the ones that remain.
		/// </summary>
		protected override void FillFilter(DiOutstandingFilter parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}

			base.FillFilter(parametersFilter);

			// _currentDate is inherited state and is not computed here, so the filter date is
			// whatever the base holds at fill time.
			parametersFilter.ATDate = _currentDate;
			// Each enum-typed criterion gets the result of GetAllValuesFromEnum for its own enum
			// type.
			parametersFilter.Statuses = GetAllValuesFromEnum<DITransactionStatus>();
			parametersFilter.SubCategories = GetAllValuesFromEnum<DITransactionSubCategory>();
			parametersFilter.Categories = GetAllValuesFromEnum<DITransactionCategory>();
			parametersFilter.RateTypes = GetAllValuesFromEnum<RateType>();
			parametersFilter.SwitchToChart = true;
		}

	}

	[FilterApplicability(Id = "1")]
	public class DiOutstandingPredefinedFilterBySubCategories : DiOutstandingPredefinedFilterBase
	{
		public DiOutstandingPredefinedFilterBySubCategories(string entityPathSuffix) : base(entityPathSuffix)
		{
		}

		protected override void FillFilter(DiOutstandingFilter parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}

			// Shared defaults come first, then the grouping; Dimension.Add appends, so a dimension
			// already in the collection stays next to SubCategory.
			base.FillFilter(parametersFilter);


			parametersFilter.Code = "By Sub Category";
			parametersFilter.Dimension.Add(DiOutstandingDimension.SubCategory);
		}
	}
	[FilterApplicability(Id = "2")]
	public class DiOutstandingPredefinedFilterByRateType : DiOutstandingPredefinedFilterBase
	{
		public DiOutstandingPredefinedFilterByRateType(string entityPathSuffix) : base(entityPathSuffix)
		{
		}

		protected override void FillFilter(DiOutstandingFilter parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}

			// Same order as the sub-category filter: shared defaults first, then the code and the
			// RateType dimension.
			base.FillFilter(parametersFilter);

			parametersFilter.Code = "By Rate Type";
			parametersFilter.Dimension.Add(DiOutstandingDimension.RateType);
		}
	}

 
	//attributed views
	[ViewApplicability(Id = "1")]
	public class DiOutstandingPredefinedViewForOutstandingSerie : BasePredefinedView<RALRENEX.BL.Schedule.PaymentScheduleBase,DiOutstandingStructure>
	{
		public DiOutstandingPredefinedViewForOutstandingSerie(string entityPathSuffix) : base(entityPathSuffix)
		{
		}
		protected override string Code
		{
			get
			{
				return SR.OutstandingSerie;
			}
		}
		/// <summary>
		/// Assigns a new set to Columns rather than adding to the existing one, so after this call
		/// the view holds only the single unbound field built here.
		/// </summary>
		protected override void  FillView(DiOutstandingStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}

			// This literal goes on the view structure, while the Code property override returns
			// SR.OutstandingSerie; the two values are set separately.
			parametersView.Code = "Outstanding Serie";
			parametersView.Columns = new HashSet<EntityUnboundStructureField>
			{
				EntityUnboundStructureField.Create(
				1,
				"SerieOutsranding"
				)
			};
		}
	}

	[ViewApplicability(Id = "2")]
	public class DiOutstandingPredefinedViewForAvgRateSerie : BasePredefinedView<RALRENEX.BL.Schedule.PaymentScheduleBase,DiOutstandingStructure>
	{
		public DiOutstandingPredefinedViewForAvgRateSerie(string entityPathSuffix) : base(entityPathSuffix)
		{
		}
		protected override string Code
		{
			get
			{
				return SR.AvgRateSerie;
			}
		}

		protected override void FillView(DiOutstandingStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException("parametersView");
			}

			// As in the outstanding view, the literal Code and the single SR-independent column
			// replace whatever parametersView held.
			parametersView.Code = "AvgRate Serie";
			parametersView.Columns = new HashSet<EntityUnboundStructureField>
			{
				EntityUnboundStructureField.Create(
					1,
				"SerieAverageRAte"
				)
			};
		}
	}
}
