/*
 * Wraps a bank file statement entry as an editable view model and sets up the AutoMapper profile
 * that copies it to and from the entity. The VM subclasses the entity and adds underscore-prefixed
 * members that present nullable or coded values in simpler shapes: a plain decimal amount, a debit
 * flag that inverts the credit indicator, and a currency entity looked up by its code. Initialize
 * copies an entity into the VM, and MapToModel copies the VM back onto Owner, so Owner must be set
 * first. Both map directions ignore the entry details and the parent statement in the member maps
 * and handle them in AfterMap.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModels;
using AutoMapper;
using AutoMapper.EquivalencyExpression;

namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    [DisplayEntityName("BnkFileStatementEntry", typeof(SR))]
    public class BnkFileStatementEntryVM : BnkFileStatementEntry, IViewModel<BnkFileStatementEntry>
    {
        /// <summary>VM поле для BnkFileStatementEntry.Amount</summary>
        public virtual decimal _Amount { get { return Amount.GetValueOrDefault(); } set { Amount = value; } }
        /// <summary>VM поле для BnkFileStatementEntry.CreditIndicator</summary>
        public virtual bool _IsDebit { get { return !CreditIndicator.GetValueOrDefault(); } set { CreditIndicator = !value; } }
        /// <summary>VM поле для BnkFileStatementEntry.Currency</summary>
        public virtual BRADEREX.GeneralSetup.BL.Currency _Currency { get { return Currency == null ? null : IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.Currency, string>>().Get(Currency, EagerLoadingMode.FirstLevelRelations); } set { if (Currency != (value == null ? (string)null : value.Id)) Currency = value == null ? (string)null : value.Id; } }

        /// <summary>
        /// Target entity for MapToModel; Initialize does not set it.
        /// </summary>
        public IEntity Owner { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;

        public void Initialize(IEntity entity)
        {
            // The as cast gives a null source when the entity is not a BnkFileStatementEntry.
            ViewModelHelper.Mapper.Map(entity as BnkFileStatementEntry, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as BnkFileStatementEntry);
        }
    }

    public class BnkFileStatementEntryVMProfile : 
        BaseViewModelProfile<BnkFileStatementEntry, BnkFileStatementEntryVM>
    {
        public BnkFileStatementEntryVMProfile() : base()
        {
            // The VM-only members are ignored here because their values are read through the base
            // properties they wrap.
            MapEntitytoVM
            .ForMember(e => e.EntryDetails, opt => { opt.Ignore(); })
            .ForMember(vm => vm._Amount, opt => { opt.Ignore(); })
            .ForMember(vm => vm._IsDebit, opt => { opt.Ignore(); })
            .ForMember(vm => vm._Currency, opt => { opt.Ignore(); })
            .ForMember(vm => vm.ParentStatement, opt => { opt.Ignore(); })
            .AfterMap((e, vm) =>
            {
                // The statement itself, not mapped: its map from IFileStatement would give a new copy of it.
                vm.ParentStatement = e.ParentStatement;
                // Details are mapped into the VM's existing collection rather than replacing it,
                // with items matched by the Id comparison defined below.
                ViewModelHelper.Mapper.Map(e.EntryDetails, vm.EntryDetails);
            });
            
            // Unmatched underscore members are excluded from validation; their setters write into
            // the base properties, which are mapped normally.
            MapVMtoEntity
                .ForMember(e => e.EntryDetails, opt => { opt.Ignore(); })
                .ForSourceMember(vm => vm._Amount, opt => { opt.DoNotValidate(); })
                .ForSourceMember(vm => vm._IsDebit, opt => { opt.DoNotValidate(); })
                .ForSourceMember(vm => vm._Currency, opt => { opt.DoNotValidate(); })
                .ForMember(vm => vm.ParentStatement, opt => { opt.Ignore(); })
                .AfterMap((e, vm) =>
                {
                    // Here e is the VM source and vm the entity target, so the VM's parent
                    // statement reference is copied onto the entity.
                    vm.ParentStatement = e.ParentStatement;
                    ViewModelHelper.Mapper.Map(e.EntryDetails, vm.EntryDetails);
                });


            // Self-map used by both collection maps: Owner is left alone and items pair by Id, so
            // a target item with Id 5 takes its values from the source item with Id 5.
            CreateMap<BnkFileStatementEntryDetails, BnkFileStatementEntryDetails>()
                .ForMember(e => e.Owner, opt => { opt.Ignore(); }).EqualityComparison((s, t) => s.Id == t.Id);
        }
    }
}
