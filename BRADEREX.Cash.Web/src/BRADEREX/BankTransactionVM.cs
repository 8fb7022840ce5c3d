/*
 * Adapts a bank transaction for the web layer by inheriting the entity and adding read-only SEPA
 * fields. Each field forwards either to the attached statement entry detail (BnkFileEntryDetails)
 * or to that detail's Owner statement entry. Initialize maps an entity onto this view model, and
 * MapToModel maps it back onto Owner, both through the shared ViewModelHelper.Mapper.
 * BnkFileEntryDetailsId carries the detail's key across that round trip, because the mapping
 * profile ignores the detail object and reloads it by this key.
 */
namespace BRADEREX {
	namespace Cash {
		namespace Web {
			namespace Models {

				using System;
				using System.ComponentModel.DataAnnotations;
				using System.Web.Mvc;

				using MiroLin.BL;
				using MiroLin.Web.ViewModels;
				using MiroLin.Tech.BL.RecEngine;
				using BL = BRADEREX.Cash.BL.Data;

				/// <summary>
				/// The ISepaInfo members are computed getters with no setters, so they show the
				/// current detail's values and are never written back to the entity.
				/// </summary>
				public class BankTransactionVM : BRADEREX.Cash.BL.Data.BankTransaction, IViewModel<BRADEREX.Cash.BL.Data.BankTransaction >, MiroLin.BL.ISepaInfo {
					/// <summary>
					/// The Owner-level getters, this one and the other AccountServicer,
					/// AdditionalTransactionInfo and AdditionalInformation getters, apply the null
					/// check only to the detail. When there is no detail they return null, but when
					/// a detail exists its Owner must be set, or reading .Owner throws a
					/// NullReferenceException.
					/// </summary>
					public virtual string PaymentInformationId {
						get {
							return (this.BnkFileEntryDetails)?.Owner.PaymentInformationId;
						}
					}

					public virtual string AccountServicerReference {
						get {
							return (this.BnkFileEntryDetails)?.Owner.AccountServicerReference;
						}
					}

					public virtual string AccountServicerReference2 {
						get {
							return (this.BnkFileEntryDetails)?.Owner.AccountServicerReference2;
						}
					}

					public virtual string AdditionalTransactionInfo {
						get {
							return (this.BnkFileEntryDetails)?.Owner.AdditionalTransactionInfo;
						}
					}

					/// <summary>
					/// Detail-level getters such as this one read straight off the detail and yield
					/// null whenever BnkFileEntryDetails is null.
					/// </summary>
					public virtual string EndToEndId {
						get {
							return (this.BnkFileEntryDetails)?.EndToEndId;
						}
					}

					public virtual string MandateId {
						get {
							return (this.BnkFileEntryDetails)?.MandateId;
						}
					}

					/// <summary>
					/// The result is a nullable decimal, so a missing detail gives null rather than
					/// zero, and the view cannot mistake an absent amount for a real zero amount.
					/// </summary>
					public virtual Decimal? InstructedAmount {
						get {
							return (this.BnkFileEntryDetails)?.InstructedAmount;
						}
					}

					public virtual string InstructedAmountSourceCurrency {
						get {
							return (this.BnkFileEntryDetails)?.InstructedAmountSourceCurrency;
						}
					}

					public virtual string DebtorName {
						get {
							return (this.BnkFileEntryDetails)?.DebtorName;
						}
					}

					public virtual string DebtorId {
						get {
							return (this.BnkFileEntryDetails)?.DebtorId;
						}
					}

					public virtual string DebtorCode {
						get {
							return (this.BnkFileEntryDetails)?.DebtorCode;
						}
					}

					public virtual string DebtorAccount {
						get {
							return (this.BnkFileEntryDetails)?.DebtorAccount;
						}
					}

					public virtual string CreditorName {
						get {
							return (this.BnkFileEntryDetails)?.CreditorName;
						}
					}

					public virtual string CreditorId {
						get {
							return (this.BnkFileEntryDetails)?.CreditorId;
						}
					}

					public virtual string CreditorCode {
						get {
							return (this.BnkFileEntryDetails)?.CreditorCode;
						}
					}

					public virtual string CreditorAccount {
						get {
							return (this.BnkFileEntryDetails)?.CreditorAccount;
						}
					}

					public virtual string UltimateDebtorName {
						get {
							return (this.BnkFileEntryDetails)?.UltimateDebtorName;
						}
					}

					public virtual string UltimateDebtorId {
						get {
							return (this.BnkFileEntryDetails)?.UltimateDebtorId;
						}
					}

					public virtual string UltimateDebtorCode {
						get {
							return (this.BnkFileEntryDetails)?.UltimateDebtorCode;
						}
					}

					public virtual string UltimateCreditorName {
						get {
							return (this.BnkFileEntryDetails)?.UltimateCreditorName;
						}
					}

					public virtual string UltimateCreditorId {
						get {
							return (this.BnkFileEntryDetails)?.UltimateCreditorId;
						}
					}

					public virtual string UltimateCreditorAnyBIC {
						get {
							return (this.BnkFileEntryDetails)?.UltimateCreditorAnyBIC;
						}
					}

					public virtual string RemittanceInformationRef {
						get {
							return (this.BnkFileEntryDetails)?.RemittanceInformationRef;
						}
					}

					public virtual string DebtorAccountId {
						get {
							return (this.BnkFileEntryDetails)?.DebtorAccountId;
						}
					}

					public virtual string InstructionId {
						get {
							return (this.BnkFileEntryDetails)?.InstructionId;
						}
					}

					public virtual string TransactionId {
						get {
							return (this.BnkFileEntryDetails)?.TransactionId;
						}
					}

					public virtual string RemittanceInformation {
						get {
							return (this.BnkFileEntryDetails)?.RemittanceInformation;
						}
					}

					public virtual Decimal?  InstructedAmountExchangeRate {
						get {
							return (this.BnkFileEntryDetails)?.InstructedAmountExchangeRate;
						}
					}

                    /// <summary>
                    /// This and the next five getters follow the same Owner-level rule: a detail
                    /// without an Owner throws instead of returning null.
                    /// </summary>
                    public virtual string AdditionalInformation1
                    {
                        get
                        {
                            return (this.BnkFileEntryDetails)?.Owner.AdditionalInformation1;
                        }
                    }

                    public virtual string AdditionalInformation2
                    {
                        get
                        {
                            return (this.BnkFileEntryDetails)?.Owner.AdditionalInformation2;
                        }
                    }

                    public virtual string AdditionalInformation3
                    {
                        get
                        {
                            return (this.BnkFileEntryDetails)?.Owner.AdditionalInformation3;
                        }
                    }

                    public virtual string AdditionalInformation4
                    {
                        get
                        {
                            return (this.BnkFileEntryDetails)?.Owner.AdditionalInformation4;
                        }
                    }

                    public virtual string AdditionalInformation5
                    {
                        get
                        {
                            return (this.BnkFileEntryDetails)?.Owner.AdditionalInformation5;
                        }
                    }

                    public virtual string AdditionalInformation6
                    {
                        get
                        {
                            return (this.BnkFileEntryDetails)?.Owner.AdditionalInformation6;
                        }
                    }

                    #region IViewModel Members
                    /// <summary>
                    /// The entity-to-VM map fills this key from the detail's Id. On the way back
                    /// the key is used to fetch the detail from the repository when the entity has
                    /// none, so clearing it drops that reload.
                    /// </summary>
                    public virtual long? BnkFileEntryDetailsId { get; set; }

                    /// <summary>
                    /// Holds the entity that MapToModel writes into. Nothing in this class sets it,
                    /// so it must be assigned before MapToModel is called.
                    /// </summary>
                    IEntity _owner;

                    public IEntity Owner {
                        get { return _owner; }
                        set { _owner = value; }
                    }

                    public bool UseVMValidationOnModelBind { get; set; }

                    public void Initialize(IEntity entity) {
						// The entity is cast with "as", so a value that is not a BankTransaction
						// reaches the mapper as a null source instead of throwing here.
						ViewModelHelper.Mapper.Map((object)entity as BL.BankTransaction, this);
					}

					public void MapToModel() {
						// Writes the view model's state into Owner. The "as" cast turns an Owner
						// of any other type into a null destination.
						ViewModelHelper.Mapper.Map(this, Owner as BL.BankTransaction);
					}

                    public bool Default { get; set; } = true;

                    public bool WithExtenders { get; set; } = true;
					#endregion IViewModel Members
				}
			}
		}
	}
}
