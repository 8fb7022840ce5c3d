/*
 * Lists balancing transfer templates with a fixed set of columns, and gives the view model a way
 * to copy template data to and from an entity. The view model first receives an entity's values
 * through Initialize; its edits are written back to Owner through MapToModel. Both directions go
 * through the same mapper in ViewModelHelper.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class BalancingTransferTemplateIndexModel
        : TemplateIndexModelBase<BalancingTransferTemplate, BalancingTransferEntityTemplateVm, TemplateCalcFieldConfigBase<BalancingTransferTemplate>>
    {
        public BalancingTransferTemplateIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        { }

        /// <summary>
        /// The null check comes before the base call, so the base never receives a null parameters
        /// object.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            base.FillPredefinedSettingsView(parametersView);

            // These columns come after the ones the base adds, in this order: date, debit account
            // code, credit account code, amount and currency id.
            parametersView.AddColumn<BalancingTransferTemplate, int>(entity => entity.Properties.TrnDate);
            parametersView.AddColumn<BalancingTransferTemplate, int>(entity => entity.Participants.AccToDb.Master.Code);
            parametersView.AddColumn<BalancingTransferTemplate, int>(entity => entity.Participants.AccToCr.Master.Code);
            parametersView.AddColumn<BalancingTransferTemplate, int>(entity => entity.Properties.TrnAmount);
            parametersView.AddColumn<BalancingTransferTemplate, int>(entity => entity.Properties.TrnCcy.Id);
        }
    }

    /// <summary>
    /// The view model inherits from the template entity itself, so the mapper can copy members
    /// between the two types by name.
    /// </summary>
    public class BalancingTransferEntityTemplateVm : BalancingTransferTemplate, IViewModel<BalancingTransferTemplate>, IEntityTemplateVM
    {
        public bool Default { get; set; }

        public IEntity Owner { get; set; }
        public bool WithExtenders { get; set; }
        public bool UseVMValidationOnModelBind { get; set; }
        public bool IsPublic { get; set; }
        /// <summary>
        /// Nullable ids; null means no filter is selected for that side.
        /// </summary>
        public long? DebIDFilterId { get; set; }
        public long? CreIDFilterId { get; set; }

        /// <summary>
        /// Top-level transfer values the view binds to. Initialize and MapToModel carry them only
        /// as far as the mapper's configured maps go.
        /// </summary>
        public virtual decimal TrnAmount              { get; set; }
        public virtual Currency TrnCcy                { get; set; }
        public virtual decimal CntrvAmount            { get; set; }
        public virtual DateTime? TrnDate              { get; set; }
        public virtual Currency CntrvCcy              { get; set; }
        public virtual string Reasons                 { get; set; }
        public virtual EconomicType EconomicType              { get; set; }
        public virtual Country Country                { get; set; }
        public virtual TreasuryPurposeType Purpose               { get; set; }
        public virtual bool InstructionPriority       { get; set; }
        /// <summary>
        /// The `as` cast yields null when the entity is not a BalancingTransferTemplate, so only
        /// template entities supply values.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as BalancingTransferTemplate, this);
        }

        /// <summary>
        /// Owner must already hold the target template, because Initialize does not set it. If
        /// Owner is not a BalancingTransferTemplate, the `as` cast passes null as the destination.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as BalancingTransferTemplate);
        }
    }
}
