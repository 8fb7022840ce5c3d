/*
 * Supplies the pieces of the outstanding portlet grid: a flat row model, a ledger model whose
 * overrides hand the grid the action URLs it calls for reloading, fetching items, filters and
 * structures, a filter model built from a filter entity, and an AutoMapper profile. The profile
 * converts DTOs to row models and back by matching member names. It also copies one filter model
 * onto another without letting null source values overwrite the target.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using AutoMapper;
using NHibernate.Mapping;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers.Tools;
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets.Outstanding;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Controllers;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.SimpleGrid;


namespace RALRENEX.Web.Models.Portlets
{
    /// <summary>
    /// One grid row; StartDate and FinalDate are strings, so any date formatting happens before
    /// values reach this model.
    /// </summary>
    public class DiOutstandingModel
    {
        public long Id { get; set; }
        public long? ParentId { get; set; }
        public string Name { get; set; }
        public string CompanyCode { get; set; }
        public string ConterPartyCode { get; set; }
        public string IntermediaryCode { get; set; }
        public string PortfolioCode { get; set; }
        public string FolderCode { get; set; }
        public string Code { get; set; }
        public string TrxNumber { get; set; }
        public string StartDate { get; set; }
        public string FinalDate { get; set; }
        public decimal? RatePerc { get; set; }
        public decimal? InterestToPay { get; set; }
        public decimal? OutstandingAt { get; set; }
        public string TrxCurrency { get; set; }
        public decimal AmountPerc { get; set; }
        public string ReportCcy { get; set; }
        public decimal? TrnAmount { get; set; }
        /// <summary>
        /// DecimalNumbers, RateType and TrxNumber have no entry in DiOutstandingTreeListBuilder's
        /// dependency map, though AutoMapper still copies them when the DTO has members of the same
        /// names.
        /// </summary>
        public byte DecimalNumbers { get; set; }
        public string RateType { get; set; }
        public string AverageRate { get; set; }
    }

    /// <summary>
    /// Every override returns a URL for the base grid; the structure and filter edit/create links
    /// go to their own controllers, all others to DiOutstandingController.
    /// </summary>
    public class DiOustandingLedgerModel : BaseSimpleGridLedgerModel
    {
        public override string GetReloadQFUrl()
        {
            return ControllerTools.GetControllerActionLink<DiOutstandingController>(t => t._ReloadQF(null, null));
        }

        public override string GetReloadFiltersUrl()
        {
            return ControllerTools.GetControllerActionLink<DiOutstandingController>(t => t.UpdateFiltersList(0));
        }

        public override string GetReloadUrl()
        {
            // The null and zero arguments only fill the parameter list so the lambda compiles and
            // names the five-parameter _Reload action.
            return ControllerTools.GetControllerActionLink<DiOutstandingController>(t => t._Reload(null, null, null, 0, 0));
        }

        public override string GetItemsUrl()
        {
            return ControllerTools.GetControllerActionLink<DiOutstandingController>(t => t._Items(null, null, null, 0, 0));
        }

        public override string GetFilterDescriptionUrl()
        {
            return ControllerTools.GetControllerActionLink<DiOutstandingController>(t => t.GetFilterDescription(null, null));
        }

        public override string GetEditStructureUrl()
        {
            return ControllerTools.GetControllerActionLink<DiOutstandingStructureController>(t => t.Edit(0, null));
        }

        public override string GetCreateStructureUrl()
        {
            return ControllerTools.GetControllerActionLink<DiOutstandingStructureController>(t => t.Create(null));
        }

        public override string GetEditFilterUrl()
        {
            return ControllerTools.GetControllerActionLink<DiOutstandingFilterController>(t => t.Edit(0, null));
        }

        public override string GetCreateFilterUrl()
        {
            return ControllerTools.GetControllerActionLink<DiOutstandingFilterController>(t => t.Create(null));
        }
    }

    /// <seealso cref="DiOutstandingFilterModelBase{RALRENEX.BL.Data.Portlets.Outstanding.DiOutstandingFilter , RALRENEX.BL.Data.Portlets.Outstanding.DiOutstandingRights}" />
    [DisplayResource(typeof(SR))]
    public class DiOustandingFilterModel : DiOutstandingFilterModelBase<DiOutstandingFilter, DiOutstandingRights>
    {
        public DiOustandingFilterModel() { }

        public DiOustandingFilterModel(DiOutstandingFilter filter)
        {
            if (filter == null)
            {
                // Rejecting null here means InitByFilterEntity never receives a missing entity.
                throw new ArgumentNullException("filter");
            }
            InitByFilterEntity(filter);
        }
    }

    /// <seealso cref="AutoMapper.Profile" />
    public class OutstandingPortletMapper : Profile
    {
        public OutstandingPortletMapper()
        {
            CreateMap<DiOutstandingDto, DiOutstandingModel>();
            CreateMap<DiOutstandingModel, DiOutstandingDto>();
            // A self-map used to merge filter models; the trailing condition covers every member,
            // including the three named by the explicit ForMember lines.
            CreateMap<DiOustandingFilterModel, DiOustandingFilterModel>()
                .ForMember(src => src.QuotationPlace, opt => opt.MapFrom(x => x.QuotationPlace))
                .ForMember(src => src.ReferenceCcy, opt => opt.MapFrom(x => x.ReferenceCcy))
                .ForMember(src => src.ReportCcy, opt => opt.MapFrom(x => x.ReportCcy))
                .ForAllMembers(o => o.Condition((_, __, value) => value != null));
        }
    }
}
