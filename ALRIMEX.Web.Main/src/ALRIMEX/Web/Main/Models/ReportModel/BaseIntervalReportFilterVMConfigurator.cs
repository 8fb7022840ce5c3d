/*
 * Adds a Period group to report filters that cover a date interval. The two date-formula
 * properties are shown there as sliding dates, and the resolved FromDate and ToDate are defined
 * but skipped. ConfigureFilterPage builds the group and passes it to ConfigurePeriodGroup, which
 * subclasses can override. A shared ref counter gives each shown property its display order.
 */
using FluentSecurity;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Models.ReportModel
{
	public abstract class BaseIntervalReportFilterVMConfigurator<TFilter, TAccount, TFRContainer> : BaseReportFilterVMConfigurator<TFilter, TAccount, TFRContainer>
		where TFilter : IntervalDateReportFilter<TAccount, TFRContainer>
		where TFRContainer : FunctionalRightsContainer
		{
		/// <summary>
		/// The title is passed as a lambda, so SR.Period is read when the group needs it, not when
		/// it is built.
		/// </summary>
		protected override void ConfigureFilterPage(ref int i, Page page, PageGroup pageGroup)
		{
			PropertyGroup periodGroup = new PropertyGroup(() => SR.Period, new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0), null, true, true, null, true, null);
			ConfigurePeriodGroup(ref i, page, pageGroup, periodGroup);
		}

		/// <summary>
		/// i is passed by ref, so the caller's counter moves past the properties placed here.
		/// Example: i enters as 5, FromDateFormula gets order 5, ToDateFormula gets 6, and i leaves
		/// as 7.
		/// </summary>
		protected virtual void ConfigurePeriodGroup(ref int i, Page page, PageGroup pageGroup, PropertyGroup periodGroup)
		{
			// The lambdas are built as expression trees from property names on TFilter, because
			// the filter type is known only through its generic parameter.
			var eParam = Expression.Parameter(typeof(TFilter), "e");
			Define(Expression.Lambda<Func<TFilter, string>>(Expression.Property(eParam, nameof(IntervalDateReportFilter<TAccount, TFRContainer>.FromDateFormula)), eParam)).SetPropertyOrder(i++).SetGroup(periodGroup).SetPageToGroup(pageGroup, page).SetCustomType(CustomType.SlidingDate);
			eParam = Expression.Parameter(typeof(TFilter), "e");
			Define(Expression.Lambda<Func<TFilter, string>>(Expression.Property(eParam, nameof(IntervalDateReportFilter<TAccount, TFRContainer>.ToDateFormula)), eParam)).SetPropertyOrder(i++).SetGroup(periodGroup).SetPageToGroup(pageGroup, page).SetCustomType(CustomType.SlidingDate);

			eParam = Expression.Parameter(typeof(TFilter), "e");
			var fromDatePD = Define(Expression.Lambda<Func<TFilter, DateTime>>(Expression.Property(eParam, nameof(IntervalDateReportFilter<TAccount, TFRContainer>.FromDate)), eParam));
			// FromDate and ToDate get no order or group and are marked to skip, so only the
			// formula properties are laid out.
			fromDatePD.SetToSkip(true);

			eParam = Expression.Parameter(typeof(TFilter), "e");
			var toDatePD = Define(Expression.Lambda<Func<TFilter, DateTime>>(Expression.Property(eParam, nameof(IntervalDateReportFilter<TAccount, TFRContainer>.ToDate)), eParam));
			toDatePD.SetToSkip(true);
		}
	}
}
