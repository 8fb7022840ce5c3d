/*
 * Registers AutoMapper maps for the result stats portlet. They map between the stats DTO and the
 * stats model, merge one filter model into another, turn a filter into a filter DTO that holds
 * Ids, and copy one filter onto another. All maps are declared in the constructor.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using System.Linq;

namespace BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet
{
	public class RcnResultStatsMapper : Profile
	{
		public RcnResultStatsMapper()
		{
			CreateMap<RcnResultStatsDto, RcnResultStatsModel>();
			
			// Ignored members are never written, so mapping onto an existing DTO keeps its Id,
			// BnkStAccId2GlStAccIdsMap and Filter as they were.
			CreateMap<RcnResultStatsModel, RcnResultStatsDto>()
				.ForMember(t => t.Id, t=> t.Ignore())
				.ForMember(t => t.BnkStAccId2GlStAccIdsMap, t=> t.Ignore())
				.ForMember(t => t.Filter, t=> t.Ignore())
			;

			// A member is copied only when its source value is non-null, so mapping a partial
			// filter model onto a full one overwrites just the fields it sets.
			CreateMap<RcnResultStatsFilterModel, RcnResultStatsFilterModel>().ForAllMembers(o => o.Condition((_, __, value) => value != null));

			// to Data.Filter
			CreateMap<RcnResultStatsFilter, RcnResultStatsFilterDto>()
				.ForMember(t => t.Accounts, t => t.MapFrom(source => source.Accounts.Select(x => x.Id)))
				.ForMember(t => t.Banks, t => t.MapFrom(source => source.Banks.Select(x => x.Id)))
				.ForMember(t => t.Branches, t => t.MapFrom(source => source.Branches.Select(x => x.Id)))
				.ForMember(t => t.BTCs, t => t.MapFrom(source => source.BTCs.Select(x => x.Id)))
				.ForMember(t => t.Companies, t => t.MapFrom(source => source.Companies.Select(x => x.Id)))
				.ForMember(t => t.Processes, t => t.MapFrom(source => source.Processes.Select(x => x.Id)))
				.ForMember(t => t.Rules, t => t.MapFrom(source => source.Rules.Select(x => x.Id)))
			;

			// from Filter
			CreateMap<RcnResultStatsFilter, RcnResultStatsFilter>()
					.ForMember(t => t.Accounts, t => t.Ignore())
					.ForMember(t => t.Banks, t => t.Ignore())
					.ForMember(t => t.Branches, t => t.Ignore())
					.ForMember(t => t.BTCs, t => t.Ignore())
					.ForMember(t => t.Companies, t => t.Ignore())
					.ForMember(t => t.Processes, t => t.Ignore())
					.ForMember(t => t.Rules, t => t.Ignore())
					.ForMember(t => t.Ver, t => t.Ignore())
					.AfterMap((src, dest) =>
					{
						src.MapSameCollection(dest, e => e.Accounts);
						src.MapSameCollection(dest, e => e.Banks);
						src.MapSameCollection(dest, e => e.Branches);
						src.MapSameCollection(dest, e => e.BTCs);
						src.MapSameCollection(dest, e => e.Companies);
						src.MapSameCollection(dest, e => e.Processes);
						src.MapSameCollection(dest, e => e.Rules);
					});
			;
		}
	}
}
