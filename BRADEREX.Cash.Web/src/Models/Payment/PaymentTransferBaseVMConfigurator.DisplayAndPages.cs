/*
 * Builds the payment transfer card by laying out its pages in a fixed order.
 * InitializeCustomDisplay runs the base setup and then ConfigureDisplay, which threads two
 * counters through the page methods: i gives each property its display order and pi gives each
 * page its index. Both are passed by ref, so each call continues where the previous one stopped.
 * The general information page combines the type lookup with participant and property fields that
 * derived classes supply through the abstract members. The setup page is added only when the card
 * is not for insert.
 */
namespace BRADEREX.Cash.Web.Models.Payment
{
    using BRADEREX.Cash.BL.Data.Payment;
    using BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages;
    using BRADEREX.Cash.BL.Setup;
    using BRADEREX.Cash.BL.Setup.Transaction;
    using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
    using MiroLin.BL;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using MiroLin.Web.ViewModels;

    /// <summary>
    /// Main part of the payment transfer card: the general information page (transaction type of the
    /// category, participants, properties, additional info, fees), the flows, audit and setup pages.
    /// </summary>
    public abstract partial class PaymentTransferBaseVMConfigurator<TEntity, TViewModel, TParticipants, TProperties, TAcc, TCreditAcc, TCreditAccIdentifier>
        where TEntity : PaymentTransferBase<TParticipants, TProperties>, IEntityLifecycle, new()
        where TViewModel : TEntity, IEntity<long>, IViewModel<TEntity>, IPaymentTransferBaseVM, IPaymentTransferPropertiesBase, IEditableCashFlowsGeneratorVM, IPaymentTransferBaseOriginVM, new()
        where TParticipants : PaymentTransferBaseParticipants, IParticapants<TAcc, TCreditAcc, TCreditAccIdentifier>, new()
        where TProperties : PaymentTransferBaseProperties, new()
        where TAcc : AccountBase
        where TCreditAcc : EntityExtender<TAcc, long>
    {
        /// <summary>
        /// Derived classes return the category whose transaction types the Type lookup offers.
        /// </summary>
        protected abstract CashTransactionCategory GetCashTransactionCategory();

        /// <summary>
        /// Implementations place participant fields on the given page; the order values they take
        /// from i come before those of properties, additional info and fees.
        /// </summary>
        protected abstract void InitializeParticipants(ref int i, PageGroup pageGroup, Page page);

        protected abstract void InitializeProperties(ref int i, PageGroup pageGroup, Page page);

        protected override void InitializeCustomDisplay()
        {
            // The base display is set up first, then this card's pages are configured on top of
            // it.
            base.InitializeCustomDisplay();
            ConfigureDisplay();
        }

        protected virtual void ConfigureDisplay()
        {
            // Both counters start at zero: the general information page gets index 0 and its Type
            // lookup gets order 0, and each later page and property takes the value the counter
            // holds when it is reached.
            int i = 0, pi = 0;
            ConfigureGeneralInformationPage(ref i, ref pi, _pageGroup);
            ConfigureFlowsInformationPage(ref i, ref pi, _pageGroup);
            ConfigureAuditPage(ref i, ref pi, _pageGroup);
            // Lifecycle and banking status are shown only for a record that is not being inserted.
            if (!IsForInsert)
            {
                ConfigureSetupPage(ref i, ref pi, _pageGroup);
            }
            // Hidden inputs and skipped properties take no counters, so running them last shifts
            // no order.
            ConfigureHiddenInputs();
            ConfigurePropertiesToSkip();
        }

        protected virtual void ConfigureGeneralInformationPage(ref int i, ref int pi, PageGroup pageGroup)
        {
            var page = new Page(() => ALRIMEX.Web.Main.SR.GeneralInformation, pi++);
            var group = new PropertyGroup(() => ALRIMEX.Web.Main.SR.GeneralInformation, new ResponsiveGridLayoutBuilder(true, null, 2));
            // Only transaction types of this transfer's category are offered.
            var typeFilter = new EntityFilterParametersBuilder<CashTransactionType, int>();
            // The category is compared in its string form.
            typeFilter.Add(t => (object)t.Category, FilterOperator.Equal, GetCashTransactionCategory().ToString());
            Define(e => e.Entity.GeneralInfo.Type).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(group).SetLookupPropertyFilters(typeFilter);
            Define(e => e.Entity.GeneralInfo.TrnNumber).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(group);
            Define(e => e.Entity.GeneralInfo.Description).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page).SetGroup(group);
            // After type, number and description (orders 0 to 2) come participants, properties,
            // additional info and fees, in this order, all continuing the same counter i.
            InitializeParticipants(ref i, pageGroup, page);
            InitializeProperties(ref i, pageGroup, page);
            InitializeAdditionalInfo(ref i, pageGroup, page);
            InitializeFees(ref i, pageGroup, page);
        }

        protected virtual void ConfigureSetupPage(ref int i, ref int pi, PageGroup pageGroup)
        {
            var page = new Page(() => MiroLin.Web.SR.Setup, pi++);
            var group = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(true));
            // Both statuses are disabled, so the setup page only displays them.
            Define(e => e.Entity.LifecycleStatus).SetPropertyOrder(i++).SetDisabled().SetPageToGroup(pageGroup, page).SetGroup(group);
            Define(e => e.Entity.BankingStatus).SetPropertyOrder(i++).SetDisabled().SetPageToGroup(pageGroup, page).SetGroup(group);
        }
    }
}
