/*
 * View model for a GL statement that inherits from the entity itself and copies data to and from
 * it with AutoMapper. Initialize fills the view model from an entity. MapToModel writes it back
 * into Owner, so Owner must be assigned before MapToModel is called. The profile skips Results in
 * both directions. From entity to view model it derives GlNumber, GlCompanyCode and Acc from the
 * account and gives new entities the manual origin. From view model to entity those three extra
 * members are left out.
 */
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;

using MiroLin.Tech.BL.CalcFields;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModels;

using System;
using MiroLin.Tools;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using AutoMapper;

namespace BRADEREX.Reconciliation.Web.Models
{
    [DisplayResource(typeof(BL.SR), typeof(BL.SR))]
    [DisplayEntityName("GlStatement", typeof(SR))]
    public class GlStatementVM : GlStatement, IViewModel<GlStatement>
    {
        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;

        public Account2Rec Acc { get; set; }
        public String GlNumber { get; set; }
        public String GlCompanyCode { get; set; }

        public void Initialize(IEntity entity)
        {
            // Any entity that is not a GlStatement is cast to null as the mapping source.
            ViewModelHelper.Mapper.Map(entity as GlStatement, this);
        }

        void MapTo(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(this, entity as GlStatement);
        }

        public void MapToModel()
        {
            MapTo(Owner);
        }

        public bool UseVMValidationOnModelBind { get; set; } = false;

        public IEntity Owner { get; set; }
    }

    public class GlStatementProfile : BaseViewModelProfile<GlStatement, GlStatementVM>
    {
        public GlStatementProfile()
        {
            // GlNumber, GlCompanyCode and Acc exist only on the view model. DoNotValidate keeps
            // AutoMapper configuration validation from flagging them as unmapped source members.
            MapVMtoEntity
                .ForMember(e => e.Results, opt => opt.Ignore())
                .ForSourceMember(e => e.GlNumber, opt => opt.DoNotValidate())
                .ForSourceMember(e => e.GlCompanyCode, opt => opt.DoNotValidate())
                .ForSourceMember(e=> e.Acc, opt => opt.DoNotValidate())
            ;

            MapEntitytoVM
                .ForMember(e => e.Results, opt => opt.Ignore())
                .ForMember(e => e.GlNumber, opt => opt.MapFrom(x => x.Account == null? null: x.Account.Master.GlNumber))
                .ForMember(e => e.GlCompanyCode, opt => opt.MapFrom(x => x.Account == null? null : x.Account.Master.AccOwner.Code))
                .ForMember(e => e.Origin, opt => opt.MapFrom(x => (x.IsTransient()) ? new GlStatementOrigin(StatementOriginRec.ManualCreated.Id) : x.Origin))
                .ForMember(e => e.Acc, opt => opt.MapFrom(x => x.Account == null? null: x.Account.Account))
            ;
        }
    }
}
