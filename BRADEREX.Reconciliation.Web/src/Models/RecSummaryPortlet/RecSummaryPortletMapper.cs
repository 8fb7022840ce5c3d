/*
 * AutoMapper profile that maps portlet DTOs to models and back. It also maps the filter model onto
 * itself, copying only non-null source members so set values are never overwritten with null.
 */
using AutoMapper;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using MiroLin.Web;

namespace BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet
{
	public class RecSummaryPortletMapper : Profile
	{
		public RecSummaryPortletMapper()
		{
            CreateMap<RecSummaryPortletDto, RecSummaryPortletModel>();
			CreateMap<RecSummaryPortletModel, RecSummaryPortletDto>();
			CreateMap<RecSummaryPortletFilterModel, RecSummaryPortletFilterModel>().ForAllMembers
                (options => options.Condition((x, y, value) => value != null));
		}
	}
}
