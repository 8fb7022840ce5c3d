/*
 * Defines the grid and edit-form view models for automatic cash pooling terms. The index model
 * lists term columns for read-only display, two of them calculated. The edit view model maps to
 * and from the entity through the AutoMapper profile. That profile splits the entity's signed
 * BalanceToRetain into non-negative debit and credit fields and joins them again on save. It also
 * fills AuthorizationLimit from a bank contract term lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using AutoMapper;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models
{
    public class AutomaticCashPoolingTermIndexModel : BaseReadOnlyModel<AutomaticCashPoolingTermVM, long>
    {
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<AutomaticCashPoolingTermFieldConfig, object>();
        }

        public AutomaticCashPoolingTermIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }


        /// <summary>
        /// Builds the default grid columns; the code columns follow the term's links to its account
        /// master, bank branch, bank, company and pool.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");
            var cfg = CalcFieldsConfig as AutomaticCashPoolingTermFieldConfig;

            parametersView.AddColumn<AutomaticCashPoolingTerm, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<AutomaticCashPoolingTerm, long>(entity => entity.BankBranch.Code);
            parametersView.AddColumn<AutomaticCashPoolingTerm, long>(entity => entity.Bank.Code);
            parametersView.AddColumn<AutomaticCashPoolingTerm, long>(entity => entity.Company.Code);
            parametersView.AddColumn<AutomaticCashPoolingTerm, long>(entity => entity.BankAccountsPool.Code);

            // These two columns come from the calculated-field config resolved in
            // GetCalcFieldsConfigFactory, not from entity properties.
            parametersView.AddCalcColumn(cfg, t => t.BalanceToRetainCalculated);
            parametersView.AddCalcColumn(cfg, t => t.DebitToleranceCalculated);

            parametersView.AddColumn<AutomaticCashPoolingTerm, long>(entity => entity.CreditTolerance, SR.CreditTolerance);
            parametersView.AddColumn<AutomaticCashPoolingTerm, long>(entity => entity.MinTrAmountDebit, SR.MinDebitTRF);
            parametersView.AddColumn<AutomaticCashPoolingTerm, long>(entity => entity.MinTrAmountCredit, SR.MinCreditTRF);
            parametersView.AddColumn<AutomaticCashPoolingTerm, long>(entity => entity.Roundup);
            parametersView.AddColumn<AutomaticCashPoolingTerm, long>(entity => entity.AmountAlignmentDebit, SR.DebitAlignment);
            parametersView.AddColumn<AutomaticCashPoolingTerm, long>(entity => entity.AmountAlignmentCredit, SR.CreditAlignment);

        }
    }

    [DisplayEntityName("AutomaticCashPoolingTerm", typeof(BRADEREX.Cash.BL.SR))]
    public class AutomaticCashPoolingTermVM : AutomaticCashPoolingTerm, IViewModel<AutomaticCashPoolingTerm>
    {
        /// <summary>
        /// Holds the size of a negative BalanceToRetain; the profile below sets it together with
        /// CreditBalanceToRetain.
        /// </summary>
        [Display(Name = "DebitBalanceToRetain", ResourceType = typeof(SR))]
        public decimal DebitBalanceToRetain { get; set; }

        [Display(Name = "CreditBalanceToRetain", ResourceType = typeof(SR))]
        public decimal CreditBalanceToRetain { get; set; }


        public bool Default { get; set; }
        public IEntity Owner { get; set; }
        public bool UseVMValidationOnModelBind { get; set; }
        public bool WithExtenders { get; set; }
        public decimal AuthorizationLimit { get; set; }

        /// <summary>
        /// Copies the entity's values into this view model through the shared mapper, which runs
        /// the entity-to-VM map and its AfterMap lookup.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as AutomaticCashPoolingTerm, this);
        }

        /// <summary>
        /// Writes the edits back onto Owner, so Owner must be set to the entity being edited before
        /// this call.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as AutomaticCashPoolingTerm);
        }
    }

    public class AutomaticCashPoolingTermVMProfile : BaseViewModelProfile<AutomaticCashPoolingTerm, AutomaticCashPoolingTermVM>
    {
        public AutomaticCashPoolingTermVMProfile()
        {
            // Member mapping skips AuthorizationLimit, and AfterMap sets it from the repository
            // for today's date. BalanceToRetain is split by sign: -500 gives Debit 500 and Credit
            // 0, 250 gives Debit 0 and Credit 250, and 0 gives both 0.
            MapEntitytoVM.ForMember(dest => dest.AuthorizationLimit, opts => opts.Ignore())

                .ForMember(dest => dest.DebitBalanceToRetain, opts => opts.MapFrom(e => e.BalanceToRetain < 0 ? Math.Abs(e.BalanceToRetain) : 0))
                .ForMember(dest => dest.CreditBalanceToRetain, opts => opts.MapFrom(e => e.BalanceToRetain > 0 ? e.BalanceToRetain : 0))

                .AfterMap((e, vm) => { vm.AuthorizationLimit = IocContainer.Get<IBankContractTermRepository>().GetAuthLimitByAutoCshPoolTerm(e, DateTime.Now.Date); });

            // BalanceToRetain is left out of direct mapping, so only the AfterMap below sets it.
            MapVMtoEntity
                .ForMember(dest => dest.BalanceToRetain, opts => opts.Ignore())
                .AfterMap((vm, e) =>
                {
                    // Debit 500 with Credit 0 becomes -500, the reverse of the split above. If
                    // both fields are non-zero, no branch matches and the entity keeps its
                    // existing BalanceToRetain.
                    if (vm.DebitBalanceToRetain != 0 && vm.CreditBalanceToRetain == 0)
                    {
                        e.BalanceToRetain = -vm.DebitBalanceToRetain;
                    }
                    else if (vm.CreditBalanceToRetain != 0 && vm.DebitBalanceToRetain == 0)
                    {
                        e.BalanceToRetain = vm.CreditBalanceToRetain;
                    }
                    else if (vm.CreditBalanceToRetain == 0 && vm.DebitBalanceToRetain == 0)
                    {
                        e.BalanceToRetain = 0;
                    }
                });
        }
    }
}
