/*
 * Models a one-off counterparty (name, national and typed identifiers, residency flag, address and
 * country) and an account variant that adds format, currency, BIC, branch country and a set of
 * account identifiers. An AutoMapper profile copies these fields to and from
 * PaymentTransferBaseSetup. Convention mapping is ignored in both directions, so only the AfterMap
 * assignments move data. The account identifier's Value setter runs each value through
 * BankAccountIdentifierBaseHlp and can change the owning account's Format. The validators check
 * the required fields, the BIC length and the main account identifier value.
 */
using BRADEREX.Cash.BL.Data.Payment.BLmanagement;
using BRADEREX.GeneralSetup.BL;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using NHibernate.Validator.Engine;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;


namespace BRADEREX.Cash.BL.Data.Payment
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("OccasionalCounterParty", typeof(SR))]
    public class OccasionalCounterParty: Cmp, IBLEntity
    {
		#region Bridge

		public bool IsInitialized { get; set; }

		#endregion

		#region Properties

		public string Description { get; set; }
		
		[System.ComponentModel.DataAnnotations.DisplayAttribute(Name = "PaymentTransferBaseSetup_NationalIdentifier", ResourceType = typeof(SR))]
		public string NationalIdentifier { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayAttribute(Name = "PaymentTransferBaseSetup_IdentifierCode", ResourceType = typeof(SR))]
		public BRADEREX.GeneralSetup.BL.IdentifierType BeneficiaryIdentifier { get; set; }

		public string IdentifierCode { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayAttribute(Name = "NonResident", ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
		public bool NonResident { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayAttribute(Name = "AddressLine1", ResourceType = typeof(SR))]
		public string CpAddressLine1 { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayAttribute(Name = "AddressLine2", ResourceType = typeof(SR))]
		public string CpAddressLine2 { get; set; }

		public string CpZip { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayAttribute(Name = "City", ResourceType = typeof(SR))]
		public string CpCity { get; set; }

		[System.ComponentModel.DataAnnotations.DisplayAttribute(Name = "Country", ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
		public BRADEREX.GeneralSetup.BL.Country CpCountry { get; set; }

		#endregion
	}

	public class OccasionalCounterPartyValidator : MiroLin.BL.Validation.ValidationDefEx<OccasionalCounterParty>
	{
		public OccasionalCounterPartyValidator()
		{
			// Description is required and, by the separate rule below, limited to 35 characters.
			this.Define(x => x.Description).NotNullableAndNotEmpty().WithMessage(SR.OccasionalCounterParty + " " + SR.Description + " " + SR.ErrShouldNotBeEmpty);
			this.Define(x => x.Description).MaxLength(35);

			Define(x => x.CpCountry).NotNullable().WithMessage(SR.PaymentTransferBaseSetup_AccBranchCountry + " " + SR.ErrShouldNotBeEmpty);
		}
	}

	/// <summary>
	/// The profile is generic over subclasses and exposes both mapping expressions as protected, so
	/// derived profiles can add member mappings to the same maps.
	/// </summary>
	public class OccasionalCounterPartyProfileBase<TOccasionalCounterParty> : AutoMapper.Profile
		where TOccasionalCounterParty : OccasionalCounterParty
	{
		#region Properties

		protected AutoMapper.IMappingExpression<PaymentTransferBaseSetup, TOccasionalCounterParty> MappSetupToOcp { get; }
		protected AutoMapper.IMappingExpression<TOccasionalCounterParty, PaymentTransferBaseSetup> MappOcpToSetup { get; }

		#endregion

		public OccasionalCounterPartyProfileBase()
		{
			#region PaymentTransferBaseSetup to OccasionalCounterParty

			MappSetupToOcp = CreateMap<PaymentTransferBaseSetup, TOccasionalCounterParty>();
			//default, ignore all members. After map defines selected members to be mapped 
			MappSetupToOcp.ForAllMembers(opt => opt.Ignore());

			// Because every member is ignored, a field added to either class is copied only if a
			// line is added in this AfterMap.
			MappSetupToOcp.AfterMap((setup, ocp) =>
			{
				((OccasionalCounterParty)ocp).Description = setup.BeneficiaryName;
				((OccasionalCounterParty)ocp).NationalIdentifier = setup.NationalIdentifier;
				((OccasionalCounterParty)ocp).BeneficiaryIdentifier = setup.BeneficiaryIdentifier;
				((OccasionalCounterParty)ocp).IdentifierCode = setup.BeneficiaryTypeId;
				((OccasionalCounterParty)ocp).NonResident = setup.CreNonResident != null && int.Parse(setup.CreNonResident) == 1;
				((OccasionalCounterParty)ocp).CpAddressLine1 = setup.CreditorAdressLine1;
				((OccasionalCounterParty)ocp).CpAddressLine2 = setup.CreditorAdressLine2;
				((OccasionalCounterParty)ocp).CpZip = setup.CreditorPostalCode;
				((OccasionalCounterParty)ocp).CpCity = setup.CreditorTown;
				((OccasionalCounterParty)ocp).CpCountry = setup.CpCountry;
			});

			#endregion PaymentTransferBaseSetup to OccasionalCounterParty

			#region OccasionalCounterParty to PaymentTransferBaseSetup

			MappOcpToSetup = CreateMap<TOccasionalCounterParty, PaymentTransferBaseSetup>();
			//default, ignore all members. AfetrMap defines selected members to be mapped 
			MappOcpToSetup.ForAllMembers(opt => opt.Ignore());

			MappOcpToSetup.AfterMap((ocp, setup) =>
			{
				// Description is written to four setup fields, but the reverse map reads it back
				// only from BeneficiaryName.
				setup.CreditorCode = ((OccasionalCounterParty)ocp).Description;
				setup.CreditorName = ((OccasionalCounterParty)ocp).Description;
				setup.BeneficiaryCode = ((OccasionalCounterParty)ocp).Description;
				setup.BeneficiaryName = ((OccasionalCounterParty)ocp).Description;
				setup.NationalIdentifier = ((OccasionalCounterParty)ocp).NationalIdentifier;
				setup.BeneficiaryIdentifier = ((OccasionalCounterParty)ocp).BeneficiaryIdentifier;
				setup.BeneficiaryTypeId = ((OccasionalCounterParty)ocp).BeneficiaryIdentifier?.Code;
				// Stores the flag as "1" or "0", which is the form the int.Parse check in the
				// other direction expects.
				setup.CreNonResident = Convert.ToInt32(((OccasionalCounterParty)ocp).NonResident).ToStringInvariant();
				setup.CreditorAdressLine1 = ((OccasionalCounterParty)ocp).CpAddressLine1;
				setup.CreditorAdressLine2 = ((OccasionalCounterParty)ocp).CpAddressLine2;
				setup.CreditorPostalCode = ((OccasionalCounterParty)ocp).CpZip;
				setup.CreditorTown = ((OccasionalCounterParty)ocp).CpCity;
				setup.CpCountry = ((OccasionalCounterParty)ocp).CpCountry;
				// CpCountry must not be null here, which the validator requires; a null country
				// throws NullReferenceException when Id is read.
				setup.BenCountryCode = ((OccasionalCounterParty)ocp).CpCountry.Id;
			});

			#endregion OccasionalCounterParty to PaymentTransferBaseSetup
		}
	}

	/// <summary>
	/// An account identifier with a long key whose owner is an OccasionalCounterPartyWithAccount.
	/// </summary>
	[NonMapped]
	public class OccasionalCounterpartyAccountIdentifier : CmpPsevdoOwned<long, OccasionalCounterPartyWithAccount>, IBankAccountIdentifierBase, IBankAccountIdentifier
	{
		#region Properties

		public MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType IdentifierType { get; set; }

		private string _value;
		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				// The owner's current Format is passed by ref so the helper can change it from the
				// value. The new format is written back only when an owner exists, so without an
				// owner any format change is lost.
				var current = this.Owner?.Format;
				_value = BankAccountIdentifierBaseHlp.GetValidIdentifierValue(value, this, ref current);
				if (this.Owner != null)
				{
					this.Owner.Format = current;
				}
			}
		}
		public string ValueNoCS { get; set; }
		public string CSIban { get; set; }
		public string CSNational { get; set; }
		/// <summary>
		/// New identifiers start as main, so they count for AccountIdValue unless Main is cleared.
		/// </summary>
		public bool Main { get; set; } = true;
		public Guid IdentifierGroup { get; set; }

		#endregion  Properties

		#region Methods
		public void SetValue(string value, string fieldsMask)
		{
			//BankAccountIdentifierBaseHlp methods are static by design!
			BankAccountIdentifierBaseHlp.SetValue(value, fieldsMask, this);
		}
		#endregion
	}

	[DisplayResource(typeof(SR))]
	[DisplayEntityName("OccasionalCounterPartyAccount", typeof(SR))]
	public class OccasionalCounterPartyWithAccount : OccasionalCounterParty, IRealAccountBase<OccasionalCounterpartyAccountIdentifier>
	{
		#region Bridge

		public string AccDescription { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayAttribute(Name = "AccountFormat", ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
		public BRADEREX.GeneralSetup.BL.AccountFormat Format { get; set; }
		[System.ComponentModel.DataAnnotations.DisplayAttribute(Name = "Currency", ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
		public BRADEREX.GeneralSetup.BL.Currency Currency { get; set; }
		public string BIC { get; set; }
		public BRADEREX.GeneralSetup.BL.Country AccBranchCountry { get; set; }

		#endregion

		#region Properties

		private ISet<OccasionalCounterpartyAccountIdentifier> _identifiers;
		private EventedSetWrapper<OccasionalCounterpartyAccountIdentifier> _wrappedIdentifiers;

		public virtual ISet<OccasionalCounterpartyAccountIdentifier> Identifiers
		{
			get
			{
				// Both backing fields are passed by ref so the helper can create or wrap the set
				// on demand, with this account as master. Code should use the property, not the
				// fields.
				return EventedCollectionExtensions.ConfigureRelationForMasterDetail<OccasionalCounterpartyAccountIdentifier, long, OccasionalCounterPartyWithAccount>(ref this._identifiers, ref _wrappedIdentifiers, this);
			}
			set
			{
				EventedCollectionExtensions.SetContainer(ref this._identifiers, ref this._wrappedIdentifiers, value, this);
			}
		}

		public virtual ISet<BankAccountIdentifiersGroup> IdentifiersGroups { get { return RealAccHelper.IdentifiersGroupsGet(this); } set { RealAccHelper.IdentifiersGroupsSet(this, value); } }

		/// <summary>
		/// ToHashSet builds a new set, so adding to or removing from it does not change
		/// Identifiers.
		/// </summary>
		ISet<IBankAccountIdentifier> IRealAccountBase.Identifiers { get { return Identifiers.Cast<IBankAccountIdentifier>().ToHashSet(); } }

		public virtual string AccountIdValue
		{
			get
			{
				// Returns the first main identifier of the current AccountIdentifierType, or null
				// if there is none. Reading AccountIdentifierType can cache the type as a side
				// effect.
				return Identifiers.FirstOrDefault(i => i.Main && i.IdentifierType == this.AccountIdentifierType)?.Value;
			}
		}

		public virtual MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType? AccountIdType => RealAccHelper.AccountIdTypeGet(this);

		private MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType? _accountIdentifierType = null;
		public virtual MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType AccountIdentifierType
		{
			get
			{
				// The type is worked out from the identifiers and cached once known. When the
				// helper returns null, the enum default is returned and nothing is cached.
				return _accountIdentifierType ?? (_accountIdentifierType = RealAccHelper.AccountIdTypeGet(this)) ?? default;
			}
			set { _accountIdentifierType = value; }
		}

		/// <summary>
		/// Keeps only main identifiers of the new type. If one of them has a non-blank value, only
		/// those with that exact ordinal value stay. Example: switching to IBAN with a main IBAN
		/// "A", a main IBAN "B" and a non-main IBAN "A" keeps only the main "A" when "A" is found
		/// first. If every matching value is blank, all main identifiers of that type stay.
		/// </summary>
		public void SetAccountIdentifierType(MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType accountIDType)
		{
			var oldIdentifierValue = Identifiers.FirstOrDefault(i => i.Main && i.IdentifierType == accountIDType && !string.IsNullOrWhiteSpace(i.Value))?.Value;
			// ToArray takes a snapshot, because removing from the set while enumerating it
			// directly would throw.
			foreach (var ident in Identifiers.ToArray())
			{
				if (!ident.Main || ident.IdentifierType != accountIDType || (oldIdentifierValue != null && string.CompareOrdinal(oldIdentifierValue, ident.Value) != 0))
				{
					Identifiers.Remove(ident);
				}
			}
			// The type is set explicitly after pruning, so the cached value no longer depends on
			// what the helper would derive.
			_accountIdentifierType = accountIDType;
		}

		#endregion  Properties

		/// <summary>
		/// Binds the generic helper to this account and identifier type; IdentifiersGroups and the
		/// account type properties go through it.
		/// </summary>
		internal class RealAccHelper : RealAccountHelper<OccasionalCounterPartyWithAccount, OccasionalCounterpartyAccountIdentifier>
		{
		}
	}

	public class OccasionalCounterPartyWithAccountValidator : MiroLin.BL.Validation.ValidationDefEx<OccasionalCounterPartyWithAccount>
	{
		public OccasionalCounterPartyWithAccountValidator()
		{
			#region Base

			Define(x => x.AccDescription).NotNullableAndNotEmpty().WithMessage(SR.PaymentTransferBaseSetup_AccDescription + " " + SR.ErrShouldNotBeEmpty);

			Define(x => x.AccountIdentifierType).NotNullable();
			Define(x => x.BIC).NotNullableAndNotEmpty();

			Define(x => x.Format).NotNullable();

			Define(x => x.Currency).NotNullable().WithMessage(SR.OccasionalCounterPartyAccount + " " + SR.Currency + " " + SR.ErrShouldNotBeEmpty);

			Define(x => x.AccBranchCountry).NotNullable().WithMessage(SR.PaymentTransferBaseSetup_AccBranchCountry + " " + SR.ErrShouldNotBeEmpty);

			// Every check runs even after one fails, so all errors are collected in one pass.
			this.ValidateInstance
				.By((ent, ctx) =>
				{
					var isValid = true;
					// Uses the same length rule as the intermediary BIC: 12, 11 or 8
					// non-whitespace characters.
					if (!string.IsNullOrWhiteSpace(ent.BIC) && !System.Text.RegularExpressions.Regex.Match(ent.BIC, "^([a-zA-Z0-9\\S]{12})$|^([a-zA-Z0-9\\S]{11})$|^([a-zA-Z0-9\\S]{8})$").Success)
					{
						isValid = false;
						ctx.AddInvalid(SR.ErrBicIdentifierHasWrongLength, nameof(OccasionalCounterPartyWithAccount.BIC));
					}

					var value = ent.AccountIdValue;
					// The value must come from a main identifier, but ident is the first
					// identifier of the type whether main or not. Both must exist for the value
					// check to run.
					var ident = ent.Identifiers.FirstOrDefault(i => i.IdentifierType == ent.AccountIdentifierType);
					if (string.IsNullOrWhiteSpace(value) || ident == null)
					{
						isValid = false;
						ctx.AddInvalid(SR.OccasionalCounterParty + " " + SR.AccountIdType + " " + SR.ErrValueShouldBeValid, nameof(OccasionalCounterPartyWithAccount.AccountIdentifierType));
						// The empty-value error is reported against the path
						// IdentifiersGroups[0].Local rather than a property of this class.
						ctx.AddInvalid(SR.OccasionalCounterParty + " " + SR.AccountIdValue + " " + SR.ErrShouldNotBeEmpty, "IdentifiersGroups[0].Local");
					}
					else
					{
						// Spaces are removed before checking, so "AB12 3456" is validated as
						// "AB123456".
						value = value.Replace(" ", "");
						ConstraintValidatorContext newCtx;
						bool isRealValid;
						if (!BankAccountIdentifierBaseHlp.IsValueValid(value, false, ident, ent.Format, out newCtx, out isRealValid))
						{
							isValid = false;
							ctx.AddInvalid(SR.OccasionalCounterPartyAccount + " " + SR.IdentifierValue + " " + SR.ErrValueShouldBeValid, nameof(OccasionalCounterPartyWithAccount.AccountIdValue));
							// Only the helper's messages that have both text and a property name
							// are copied into the outer context.
							newCtx.InvalidMessages.Where(m => !string.IsNullOrEmpty(m.Message) && !string.IsNullOrEmpty(m.PropertyName)).ForEach(m => ctx.AddInvalid(m.Message, m.PropertyName));
						}
					}

					return isValid;
				});
			#endregion
		}
	}
}
