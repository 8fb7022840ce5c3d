/*
 * Defines two market-data entities. Currency is keyed by its string Id and carries an activation
 * flag with checks for switching it. IndexRate is int-keyed and points at a Currency and a Basis.
 * Currency is a lookup entity at order 10 of its category, and IndexRate is at order 40.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;

using MiroLin.BL.Localization;
using MiroLin.Tools;
namespace BRADEREX.GeneralSetup.BL
{
	// Currency and index rate, written from CurrencyNhibMap, CurrencyValidator and the view models.
	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A301")]
	[EntityCategory(typeof(MarketDataCategoryStp), EntityUsage.AllPossible, false, 10)]
	[LookupEntity]
	[DisplayEntityName(nameof(SR.Currency), typeof(SR))]
	public class Currency : EntityVersioned<string>, IEntityWithNaturalId, IEntityActivable, ISelectByEntity
	{
		/// <summary>
		/// The name is the string key itself, so it has no separate value and changes only with the
		/// Id.
		/// </summary>
		public virtual string Name => Id;
		public virtual string Description { get; set; }
		public virtual string NumCode { get; set; }
		public virtual string Symbol { get; set; }
		public virtual byte DecimalsNumber { get; set; }
		/// <summary>
		/// A new currency starts active.
		/// </summary>
		public virtual bool Active { get; set; } = true;
		public virtual DateTime? CloseDate { get; set; }
		/// <summary>
		/// Both checks use the same rule: deactivation passes Active and activation passes !Active,
		/// each with the message for the state already reached.
		/// </summary>
		public virtual bool CanDeactivate(out IList<string> reasonMessages) => ActivableRules.Can(Active, out reasonMessages, MiroLin.BL.SR.AlreadyDeactivated);
		public virtual bool CanActivate(out IList<string> reasonMessages) => ActivableRules.Can(!Active, out reasonMessages, MiroLin.BL.SR.AlreadyActivated);
	}

	/// <summary>
	/// Unlike Currency, IndexRate is not marked as a lookup entity, and it has an int key with a
	/// separate Code.
	/// </summary>
	[DisplayResource(typeof(SR))]
	[ClassId("0B3C47E5-5E0B-4A4B-9B0E-61B2C1C4A302")]
	[EntityCategory(typeof(MarketDataCategoryStp), EntityUsage.AllPossible, false, 40)]
	[DisplayEntityName(nameof(SR.IndexRate), typeof(SR))]
	public class IndexRate : EntityVersioned<int>, IListEntity, IEntityWithCode
	{
		public virtual string Code { get; set; }
		public virtual string Description { get; set; }
		public virtual Currency Currency { get; set; }
		/// <summary>
		/// The basis is held as a reference to a Basis entity.
		/// </summary>
		public virtual Basis Basis { get; set; }
	}
}
