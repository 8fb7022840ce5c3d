/*
 * Places the additional-info and fee properties of a payment transfer view model on a card page,
 * giving each a display order, a page within a page group and a titled property group. Both setup
 * methods share the caller's counter i by reference: each Define takes the current value and
 * increments it, so later sections keep numbering from where these stop. In the fee section, the
 * selected fee account feeds FeeAccIDFilterId, and the fee account identifier lookup is filtered
 * against that value.
 */
#pragma warning disable 1591

namespace BRADEREX.Cash.Web.Models.Payment
{
    using System;
    using System.Linq.Expressions;

    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.GeneralSetup.BL.EconomicType;
    using BRADEREX.Cash.BL.Data.Payment;
    using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;
    using BRADEREX.Cash.BL.Setup;
    using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tools;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModels;
    public abstract partial class PaymentTransferBaseVMConfigurator<TEntity, TViewModel, TParticipants, TProperties, TAcc, TCreditAcc, TCreditAccIdentifier>
        : EditableCashFlowGeneratorVmConfigurator<TViewModel>
        where TEntity : PaymentTransferBase<TParticipants, TProperties>, IEntityLifecycle, new()
        where TViewModel : TEntity, IEntity<long>, IViewModel<TEntity>, IPaymentTransferBaseVM, IPaymentTransferPropertiesBase, IEditableCashFlowsGeneratorVM, IPaymentTransferBaseOriginVM, new()
        where TParticipants : PaymentTransferBaseParticipants, IParticapants<TAcc, TCreditAcc, TCreditAccIdentifier>, new()
        where TProperties : PaymentTransferBaseProperties, new()
        where TAcc : AccountBase
        where TCreditAcc : EntityExtender<TAcc, long>
    {
        /// <summary>
        /// Builds the default additional-info group and delegates to the four-argument overload, so
        /// overrides can reuse the property definitions with a different group or layout.
        /// </summary>
        protected virtual void InitializeAdditionalInfo(ref int i, PageGroup pageGroup, Page page)
        {
            var propertyGroup = new PropertyGroup(() => BRADEREX.Cash.Web.SR.AdditionalInfo, new ResponsiveGridLayoutBuilder(true, null, 2) );
            this.InitializeAdditionalInfo(ref i, pageGroup, page, propertyGroup);
        }

        protected virtual void InitializeAdditionalInfo(ref int i, PageGroup pageGroup, Page page, PropertyGroup propertyGroup)
        {
            // Four properties are defined here, so i ends four higher than it started, for example
            // 10 becomes 14.
            this.Define(e => e.Entity.InstructionPriority).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(propertyGroup);
            // The economic type lookup shows each entry's Description rather than its key.
            this.Define(e => e.Entity.EconomicType).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(propertyGroup).SetLookupDisplayProperty<EconomicType>(e => e.Description);
            this.Define(e => e.Entity.Country).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(propertyGroup);
            this.Define(e => e.Entity.Reasons).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(propertyGroup);
        }

        /// <summary>
        /// Defines three fee properties in a fixed order; FeeAcc comes before FeeAccID because the
        /// identifier lookup filters on the value that FeeAcc links into FeeAccIDFilterId.
        /// </summary>
        protected virtual void InitializeFees(ref int i, PageGroup pageGroup, Page page)
        {
            #region "Filter parameters"

            #region "LookupPropertyPrefilterDescriptor"

            var filterType = new EntityFilterParameters();
            // Only the path Master.Branch.Code, the In operator and a string type are set here;
            // the comparison value is left null.
            filterType.AddFilter(new PropertyPathInfo(typeof(Account2Cash), "Master.Branch.Code"), FilterOperator.In, null, typeof(string));

            #endregion "LookupPropertyPrefilterDescriptor"

            #endregion "Filter parameters"

            var feesGroup = new PropertyGroup(() => BRADEREX.Cash.Web.SR.Fees, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2));
            
            // A colspan of 3 lets the allocation field span more cells than the group's other
            // properties.
            this.Define(e => e.Entity.AllocationOfFees).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(feesGroup).SetTableColspan(3);

            // Links the view model's FeeAccIDFilterId to the Master.Id of the chosen Account2Cash,
            // and the lookup shows Master.Code.
            this.Define(e => e.Entity.FeeAcc)
                .SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(feesGroup)
                .SetInitialisedProperties(PropertyPathInfo.Create<TViewModel, long?>(e => e.FeeAccIDFilterId),  PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.Id), PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.Id))
                .SetLookupPropertyFilters(filterType)
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(e => e.Master.Code)));

            var identifierFilter = new EntityFilterParametersBuilder<BankAccountIdentifierC, long>();
            // Keeps only identifiers whose Main flag equals true, passed as culture-invariant text
            // so the filter value does not depend on the current culture.
            identifierFilter.Add(ent => (object)ent.Main, FilterOperator.Equal, true.ToStringInvariant());

            // The lookup compares each identifier's Owner.Id with FeeAccIDFilterId using Equal, so
            // only the selected fee account's identifiers are listed, each shown by its Value.
            this.Define(e => e.Entity.FeeAccID)
                .SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(feesGroup)
                .SetLookupPropertyFilters(identifierFilter)
                .SetPropertyFilteredBy(PropertyPathInfo.Create<TViewModel, long?>(e => e.FeeAccIDFilterId), PropertyPathInfo.Create<BankAccountIdentifierC, long>(e => e.Owner.Id), PropertyPathInfo.Create<BankAccountIdentifierC, long>(e => e.Owner.Id), @operator: "Equal")
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BankAccountIdentifierC, string>>)(e => e.Value)));
        }
    }
}
