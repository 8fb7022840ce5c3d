/*
 * Builds the read-only list of one kind of payment transfer. The constructor hands the path suffix
 * and context filters to the base model. GetCalcFieldsConfigFactory supplies a
 * PaymentCalcFieldsConfig for the entity type, and FillPredefinedSettingsView relies on that
 * choice when it casts CalcFieldsConfig back to the same type to mix calculated columns with plain
 * entity columns.
 */
namespace BRADEREX.Cash.Web.Models.Payment
{
    using System;
    using System.Collections.Generic;
    using MiroLin.BL;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using BRADEREX.Cash.BL.Data.Payment;
    using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;
    using MiroLin.Web.ViewModels;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    /// <summary>
    /// List of one kind of payment transfer (its view model over the entity): the columns of
    /// PaymentTransferBaseIndexModel with the transfer's date, accounts, amount and currency.
    /// </summary>
    public class PaymentTransferBaseIndexModel<TEntity, TViewModel, TParticipants, TProperties, TAcc, TCreditAcc, TCreditAccIdentifier> : BaseReadOnlyModel<TViewModel, long>
        where TEntity : PaymentTransferBase<TParticipants, TProperties>, IEntityLifecycle, new()
        where TViewModel : TEntity, IViewModel<TEntity>, new()
        where TParticipants : PaymentTransferBaseParticipants, IParticapants<TAcc, TCreditAcc, TCreditAccIdentifier>, new()
        where TProperties : PaymentTransferBaseProperties, new()
        where TAcc : AccountBase
        where TCreditAcc : EntityExtender<TAcc, long>
    {
        public PaymentTransferBaseIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // This config type is what the cast in FillPredefinedSettingsView expects; returning
            // another type from an override would make that cast throw.
            return GetCalcFieldsConfig<PaymentCalcFieldsConfig<TEntity>, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            // A direct cast, not "as": it throws InvalidCastException when CalcFieldsConfig is not
            // a PaymentCalcFieldsConfig of TEntity, instead of passing null to the calculated
            // columns.
            var calcFieldsConfigTyped = (PaymentCalcFieldsConfig<TEntity>)CalcFieldsConfig;

            parametersView.AddColumn<TEntity, long>(t => t.GeneralInfo.TrnNumber);
            parametersView.AddColumn<TEntity, long>(t => t.Properties.TrnDate);
            // Both account columns show the code of the master account reached through each
            // participant, not a code held on the participant account itself.
            parametersView.AddColumn<TEntity, long>(t => t.Participants.AccToDb.Master.Code);
            parametersView.AddColumn<TEntity, long>(t => t.Participants.AccToCr.Master.Code);
            parametersView.AddColumn<TEntity, long>(t => t.GeneralInfo.Description);
            parametersView.AddColumn<TEntity, long>(t => t.Properties.TrnAmount);
            // The currency is shown by its id rather than through a formatted calculated field.
            parametersView.AddColumn<TEntity, long>(t => t.Properties.TrnCcy.Id);
            parametersView.AddCalcColumn(calcFieldsConfigTyped, c => c.BankingStatusLoc);
            parametersView.AddColumn<TEntity, long>(t => t.LifecycleStatus);
            parametersView.AddCalcColumn(calcFieldsConfigTyped, c => c.StatusNotes);
        }
    }
}
