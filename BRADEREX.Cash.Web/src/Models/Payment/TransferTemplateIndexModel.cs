/*
 * Describes the index of payment transfer templates and the view model used to edit one template.
 * TransferTemplateIndexModel adds date, both account codes, amount and currency columns after
 * whatever columns the template base supplies. PaymentTransferEntityTemplateVm extends the
 * template entity with form-bound fields. Initialize maps an entity into the view model through
 * the shared mapper, and MapToModel maps the edited values back into Owner.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using AutoMapper;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>
    /// The display text and entity name are looked up in the SR resources under the key
    /// PaymentTransferTemplate.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("PaymentTransferTemplate", typeof(SR))]
    public class TransferTemplateIndexModel : TemplateIndexModelBase<PaymentTransferTemplate, PaymentTransferEntityTemplateVm,
        TemplateCalcFieldConfigBase<PaymentTransferTemplate>>
    {
        public TransferTemplateIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix,
            contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // The base columns are added first, so the transfer-specific columns below come after
            // them.
            base.FillPredefinedSettingsView(parametersView);

            parametersView.AddColumn((PaymentTransferTemplate entity) => entity.Properties.TrnDate);
            parametersView.AddColumn((PaymentTransferTemplate entity) => entity.Participants.AccToDb.Master.Code);
            parametersView.AddColumn((PaymentTransferTemplate entity) => entity.Participants.AccToCr.Master.Code);
            parametersView.AddColumn((PaymentTransferTemplate entity) => entity.Properties.TrnAmount);
            parametersView.AddColumn((PaymentTransferTemplate entity) => entity.Properties.TrnCcy.Id);
        }
    }

    /// <summary>
    /// It inherits the entity, so the template's own members travel with the view model, while the
    /// added flat properties hold the values the form binds.
    /// </summary>
    public class PaymentTransferEntityTemplateVm : PaymentTransferTemplate, IViewModel<PaymentTransferTemplate>, IEntityTemplateVM
    {
        /// <summary>
        /// Defaults to true, so extenders are included unless the binder or caller clears the flag.
        /// </summary>
        public bool WithExtenders { get; set; } = true;
        public bool Default { get; set; }
        public IEntity Owner { get; set; }
        public bool UseVMValidationOnModelBind { get; set; }
        public bool IsPublic { get; set; }

        /// <summary>
        /// Nullable, so a missing filter account is null rather than zero; CreIDFilterId below
        /// follows the same rule.
        /// </summary>
        public long? DebIDFilterId { get; set; }

        public long? CreIDFilterId { get; set; }

        public decimal TrnAmount { get; set; }

        public Currency TrnCcy { get; set; }

        // Payment Date.
        public DateTime? TrnDate { get; set; }

        // Settlement amount.
        public decimal CntrvAmount { get; set; }

        // Settlem. currency.
        public Currency CntrvCcy { get; set; }

        // Payment Trn Purpose.
        public PaymenttTransferPurposeType Purpose { get; set; }
        public string Reasons { get; set; }
        public EconomicType EconomicType { get; set; }
        public GeneralSetup.BL.Country Country { get; set; }
        // Instruction priority.
        public bool InstructionPriority { get; set; }

        public void Initialize(IEntity entity)
        {
            // If entity is not a PaymentTransferTemplate, the as cast passes null as the mapping
            // source.
            ViewModelHelper.Mapper.Map(entity as PaymentTransferTemplate, this);
        }

        public void MapToModel()
        {
            // Owner must already hold a PaymentTransferTemplate before this call, because the
            // values are written into that object.
            ViewModelHelper.Mapper.Map(this, Owner as PaymentTransferTemplate);
        }
    }
}
