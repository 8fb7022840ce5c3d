/*
 * Exposes a bank statement entity as a view model that also implements ISepaInfo, copies data
 * between entity and view model with AutoMapper, and ties statement editability rules to this view
 * model type. Every ISepaInfo getter reads through BnkFileEntryDetails, either from the detail
 * itself or from its Owner, and yields null when no detail is attached. Initialize fills the view
 * model from an entity, and MapToModel writes it back into whatever Owner holds, so Owner must be
 * set to the target BnkStatement before that call. Both calls run the profile below through
 * ViewModelHelper.Mapper.
 */
#pragma warning disable 1591

namespace BRADEREX.Reconciliation.Web.Models {
	using System.Linq;
    using System.Linq.Expressions;
    using AutoMapper;
    using MiroLin.BL;
	using MiroLin.BL.NhibTune;
    using MiroLin.Web.ViewModels;
    using BRADEREX.Reconciliation.BL.Data;
    using BRADEREX.GeneralSetup.BL.BankArea;
    using GeneralSetup.Web.Models;

	public partial class BnkStatementVM: BnkStatement, IViewModel<BnkStatement>, ISepaInfo {

        #region ISepaInfo Members

        /// <summary>
        /// Owner-level values such as this one come from the entry that owns the detail, so every
        /// detail of one entry shows the same value; the per-transaction values further down come
        /// from the detail itself.
        /// </summary>
        public virtual string PaymentInformationId {
            get { return BnkFileEntryDetails?.Owner.PaymentInformationId; }
        }

        public virtual string AccountServicerReference {
            get { return BnkFileEntryDetails?.Owner.AccountServicerReference; }
        }

        public virtual string AccountServicerReference2 {
            get { return BnkFileEntryDetails?.Owner.AccountServicerReference2; }
        }

        public virtual string AdditionalTransactionInfo {
            get { return BnkFileEntryDetails?.Owner.AdditionalTransactionInfo; }
        }

        public virtual string EndToEndId {
            get { return BnkFileEntryDetails?.EndToEndId; }
        }

        public virtual string MandateId {
            get { return BnkFileEntryDetails?.MandateId; }
        }

        /// <summary>
        /// Because the type is a nullable decimal, a missing detail shows as null rather than zero.
        /// </summary>
        public virtual decimal? InstructedAmount {
            get { return BnkFileEntryDetails?.InstructedAmount; }
        }

        public virtual string InstructedAmountSourceCurrency {
            get { return BnkFileEntryDetails?.InstructedAmountSourceCurrency; }
        }

        public virtual string DebtorName {
            get { return BnkFileEntryDetails?.DebtorName; }
        }

        public virtual string DebtorId {
            get { return BnkFileEntryDetails?.DebtorId; }
        }

        public virtual string DebtorCode {
            get { return BnkFileEntryDetails?.DebtorCode; }
        }

        public virtual string DebtorAccount {
            get { return BnkFileEntryDetails?.DebtorAccount; }
        }

        public virtual string CreditorName {
            get { return BnkFileEntryDetails?.CreditorName; }
        }

        public virtual string CreditorId {
            get { return BnkFileEntryDetails?.CreditorId; }
        }

        public virtual string CreditorCode {
            get { return BnkFileEntryDetails?.CreditorCode; }
        }

        public virtual string CreditorAccount {
            get { return BnkFileEntryDetails?.CreditorAccount; }
        }

        public virtual string UltimateDebtorName {
            get { return BnkFileEntryDetails?.UltimateDebtorName; }
        }

        public virtual string UltimateDebtorId {
            get { return BnkFileEntryDetails?.UltimateDebtorId; }
        }

        public virtual string UltimateDebtorCode {
            get { return BnkFileEntryDetails?.UltimateDebtorCode; }
        }

        public virtual string UltimateCreditorName {
            get { return BnkFileEntryDetails?.UltimateCreditorName; }
        }

        public virtual string UltimateCreditorId {
            get { return BnkFileEntryDetails?.UltimateCreditorId; }
        }

        public virtual string UltimateCreditorAnyBIC {
            get { return BnkFileEntryDetails?.UltimateCreditorAnyBIC; }
        }

        public virtual string RemittanceInformationRef {
            get { return BnkFileEntryDetails?.RemittanceInformationRef; }
        }

        public virtual string DebtorAccountId {
            get { return BnkFileEntryDetails?.DebtorAccountId; }
        }

        public virtual string InstructionId {
            get { return BnkFileEntryDetails?.InstructionId; }
        }

        public virtual string TransactionId {
            get { return BnkFileEntryDetails?.TransactionId; }
        }

        public virtual string RemittanceInformation {
            get { return BnkFileEntryDetails?.RemittanceInformation; }
        }

        public virtual decimal? InstructedAmountExchangeRate {
            get { return BnkFileEntryDetails?.InstructedAmountExchangeRate; }
        }

        /// <summary>
        /// The six additional information slots pass through unchanged from the owning entry.
        /// </summary>
        public virtual string AdditionalInformation1 {
            get { return BnkFileEntryDetails?.Owner.AdditionalInformation1; }
        }
        public virtual string AdditionalInformation2 {
            get { return BnkFileEntryDetails?.Owner.AdditionalInformation2; }
        }
        public virtual string AdditionalInformation3 {
            get { return BnkFileEntryDetails?.Owner.AdditionalInformation3; }
        }
        public virtual string AdditionalInformation4 {
            get { return BnkFileEntryDetails?.Owner.AdditionalInformation4; }
        }
        public virtual string AdditionalInformation5 {
            get { return BnkFileEntryDetails?.Owner.AdditionalInformation5; }
        }
        public virtual string AdditionalInformation6 {
            get { return BnkFileEntryDetails?.Owner.AdditionalInformation6; }
        }
        #endregion

        #region IViewModel<BnkStatement> Members

        /// <summary>
        /// Holds the entity that MapToModel writes into; it is cast with as, so it must be a
        /// BnkStatement for the mapping to have a target.
        /// </summary>
        public IEntity Owner { get; set; }

		/// <summary>
		/// Both flags start true on every new instance, while UseVMValidationOnModelBind starts
		/// false.
		/// </summary>
		public bool Default { get; set; } = true;
		public bool WithExtenders { get; set; } = true;
		public bool UseVMValidationOnModelBind { get; set; }

		/// <summary>
		/// create VM instance from source entity object
		/// </summary>
		/// <param name="entity"></param>
		public void Initialize( IEntity entity ) {
			// The as cast yields null for any entity that is not a BnkStatement.
			ViewModelHelper.Mapper.Map( entity as BnkStatement, this );
		}
		/// <summary>
		/// initialize source entity object from this VM instance
		/// </summary>
		public void MapToModel() {
			// Mapping runs from this view model into Owner, the reverse direction of Initialize.
			ViewModelHelper.Mapper.Map( this, Owner as BnkStatement );
		}

		#endregion

		public BnkStatementVM() { }
	}

    # region BnkStatementVM

    public class BnkStatementVMProfile : BaseViewModelProfile<BnkStatement, BnkStatementVM> {
        public BnkStatementVMProfile() {
            // Results is not mapped, and an entity that is still transient gets a new origin built
            // from the code 3 in place of its own Origin value.
            MapEntitytoVM
                .ForMember( vm => vm.Results, opt => opt.Ignore() )
                .ForMember( vm => vm.Origin, opt => opt.MapFrom( e => e.IsTransient() ? new BnkStatementOrigin( (byte)3 ) : e.Origin ) )
                .AfterMap( ( e, vm ) => {
                    // With no detail on the view model there is no owner to carry over.
                    if ( vm.BnkFileEntryDetails == null ) return;
                    // The entity's owner is unproxied before it is handed to the view model, so
                    // the object carried over is not a lazy-loading proxy.
                    e.BnkFileEntryDetails.Owner?.UnProxy();
                    // The owner reference is assigned directly, so the details on the view model
                    // and on the entity point to the same owner object.
                    vm.BnkFileEntryDetails.Owner = e.BnkFileEntryDetails.Owner;
                } );

            // Results and BnkFileEntryDetails are left out of this direction, so the entity keeps
            // the detail it already has.
            MapVMtoEntity
                .ForMember( e => e.Results, opt => opt.Ignore() )
                .ForMember( e => e.BnkFileEntryDetails, opt => opt.Ignore() )
                .AfterMap( ( vm, e ) => {
                    // The view model then takes over the entity's detail reference, so both sides
                    // share one detail object after the write.
                    vm.BnkFileEntryDetails = e.BnkFileEntryDetails;
                    if ( vm.BnkFileEntryDetails == null ) return;

                    // The session helper is resolved from the IoC container on each mapping and
                    // unproxies the shared owner.
                    IocContainer.Get<ISessionHelper>().Unproxy( vm.BnkFileEntryDetails.Owner );
                });

        }
    }

    # endregion
    #region BnkStatementVMEditability

    /// <summary>
    /// Supplies the statement editability rules with this view model as their type argument and
    /// adds no members.
    /// </summary>
    public class BnkStatementVMEditability : MiroLin.Tech.BL.RecEngine.RcnStatementEditability<BnkStatementVM> {
        public BnkStatementVMEditability() { }
    }

    #endregion
}
