/*
 * Declares the contracts for real bank accounts: format flags, identifiers, and account interfaces
 * that combine a format, a main identifier value and type, identifier groups and identifier sets.
 * The generic forms redeclare Identifiers with new, which exposes a typed, settable set alongside
 * the base get-only one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Validation;

using MiroLin.BL.Validation.CustomValidation.IBAN;

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// Each flag is a distinct bit, from 128 down to 8, so flags can be OR-combined within one byte
	/// while the low three bits stay unused.
	/// </summary>
	public enum AccountFormatFlags : byte
	{
		/// <summary>
		/// Local Format
		/// </summary>
		[Display(Name = "Local")] Local = 128,
		/// <summary>
		/// IBAN Format
		/// </summary>
		[Display(Name = "IBAN")] IBAN = 64,
		/// <summary>
		/// NationalCD Format
		/// </summary>
		[Display(Name = "National_CD")] NationalCD = 32,
		/// <summary>
		/// CD Format
		/// </summary>
		[Display(Name = "CD")] CD = 16,
		/// <summary>
		/// Free Format
		/// </summary>
		[Display(Name = "Free")] Free = 8,
	}

	public interface IBankAccountIdentifier
	{
		bool Main { get; set; }
		AccountIDType IdentifierType { get; set; }
		string Value { get; set; }
	}

	public interface IBankAccountIdentifierBase
	{
		string Value { get; set; }
		string ValueNoCS { get; set; }
		string CSIban { get; set; }
		string CSNational { get; set; }
		Guid IdentifierGroup { get; set; }
		void SetValue(string value, string fieldsMask);
	}

	public interface IRealAccountBase
	{
		AccountFormat Format { get; set; }
		string AccountIdValue { get; }
		AccountIDType? AccountIdType { get; }
		ISet<BankAccountIdentifiersGroup> IdentifiersGroups { get; set; }
		ISet<IBankAccountIdentifier> Identifiers { get; }
	}

	public interface IRealAccountBase<TBankAccountIdentifier> : IRealAccountBase
		where TBankAccountIdentifier : IBankAccountIdentifier
	{
		/// <summary>
		/// Because new hides the base member, a caller that holds this object as IRealAccountBase
		/// sees the non-generic get-only Identifiers instead.
		/// </summary>
		new ISet<TBankAccountIdentifier> Identifiers { get; set; }
	}

	public interface IRealAccount : IRealAccountBase, IAccount
	{
		BankBranchContact Contact { get; set; }
		DateTime? CloseDate { get; set; }
		bool Active { get; set; }
		/// <summary>
		/// The lock state uses AccLockState, Unlocked 0 or Locked 1, and is kept separate from the
		/// Active flag.
		/// </summary>
		AccLockState LockState { get; set; }
	}

	public interface IRealAccount<TBankAccountIdentifier> : IRealAccount
		where TBankAccountIdentifier : IBankAccountIdentifier
	{
		new ISet<TBankAccountIdentifier> Identifiers { get; set; }
	}
}
