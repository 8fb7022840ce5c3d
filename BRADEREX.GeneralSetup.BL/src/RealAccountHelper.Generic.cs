/*
 * Reads and writes a real account's bank identifiers through flat groups that join one IBAN, one
 * local and one free-form value under a shared group guid. IdentifiersGroupsGet builds the groups
 * and IdentifiersGroupsSet writes them back. OnUpdate leaves exactly one group main and copies
 * that flag to the identifiers, then calls ProcessAccountIdentifiers, which re-splits freshly set
 * values under the account format's masks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	public class RealAccountHelper<TAccount, TBankAccountIdentifier>: RealAccountHelper
		where TAccount : IRealAccountBase<TBankAccountIdentifier>
		where TBankAccountIdentifier : IEntity<long>, IBankAccountIdentifierBase, IBankAccountIdentifier, new()
	{
		private static TBankAccountIdentifier SelectAid(TAccount ra)
		{
			return (TBankAccountIdentifier) RealAccountHelper.SelectAid(((IRealAccountBase) ra).Identifiers.ToList());
		}

		public static string AccountIdValueGet(TAccount ra)
		{
			var aid = SelectAid(ra);
			// Null when SelectAid picks no identifier.
			return ((IBankAccountIdentifierBase) aid)?.Value;
		}

		public static AccountIDType? AccountIdTypeGet(TAccount ra)
		{
			var aid = SelectAid(ra);
			return aid?.IdentifierType;
		}

		public static ISet<BankAccountIdentifiersGroup> IdentifiersGroupsGet(TAccount ra)
		{
			// One group per distinct IdentifierGroup guid; Main comes from the group's first
			// identifier, and each typed value and id from the first identifier of that type, with
			// a null value and id 0 when absent. Example: a group holding only an IBAN of id 5
			// gives IbanId 5, LocalId 0 and FreeFormId 0.
			var res = ra.Identifiers.GroupBy(i => i.IdentifierGroup)
				.Select(g =>
					{
						var ibg = new BankAccountIdentifiersGroup {IdentifierGroup = g.Key};
						var first = g.First();
						ibg.Main = first.Main;
						ibg.Iban = g.OfType<IBankAccountIdentifier>().FirstOrDefault(i => i.IdentifierType == AccountIDType.Iban)?.Value;
						ibg.Local = g.OfType<IBankAccountIdentifier>().FirstOrDefault(i => i.IdentifierType == AccountIDType.Local)?.Value;
						ibg.FreeForm = g.OfType<IBankAccountIdentifier>().FirstOrDefault(i => i.IdentifierType == AccountIDType.FreeForm)?.Value;
						ibg.IbanId = g.FirstOrDefault(i => i.IdentifierType == AccountIDType.Iban)?.Id ?? 0;
						ibg.LocalId = g.FirstOrDefault(i => i.IdentifierType == AccountIDType.Local)?.Id ?? 0;
						ibg.FreeFormId = g.FirstOrDefault(i => i.IdentifierType == AccountIDType.FreeForm)?.Id ?? 0;
						return ibg;
					})
				.ToList();
			return new HashSet<BankAccountIdentifiersGroup>(res);
		}


		public static void IdentifiersGroupsSet(TAccount ra, ISet<BankAccountIdentifiersGroup> value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			foreach (var grp in value)
			{
				// A new group gets its guid before Set runs, so all three identifiers created for
				// it share that guid.
				if (grp.IdentifierGroup == Guid.Empty)
					grp.IdentifierGroup = Guid.NewGuid();
				Set(AccountIDType.Iban, grp.Iban, grp.IbanId, grp);
				Set(AccountIDType.Local, grp.Local, grp.LocalId, grp);
				Set(AccountIDType.FreeForm, grp.FreeForm, grp.FreeFormId, grp);
			}

			void Set(AccountIDType accIDType, string val, long id, BankAccountIdentifiersGroup grp)
			{
				// An empty value deletes the group's identifier of that type; otherwise the
				// identifier is created with the group's id for that type if it is missing, then
				// given the value and the group's Main flag.
				var ent = ra.Identifiers.FirstOrDefault(i => i.IdentifierGroup == grp.IdentifierGroup && i.IdentifierType == accIDType);
				if (string.IsNullOrEmpty(val))
				{
					if (ent != null)
						ra.Identifiers.Remove(ent);
					return;
				}

				if (ent == null)
				{
					ent = new TBankAccountIdentifier { IdentifierGroup = grp.IdentifierGroup, Id = id, IdentifierType =  accIDType };
					ra.Identifiers.Add(ent);
				}

				((IBankAccountIdentifierBase) ent).Value = val;
				ent.Main = grp.Main;
			}
		}

		internal static void OnUpdate(TAccount entity)
		{
			if (entity.Format == null || entity.Identifiers == null || entity.Identifiers.Count == 0)
				return;

//groups
			if (entity.IdentifiersGroups.Count > 0)
			{
				// Leaves exactly one main group: with none, the first group becomes main; with
				// main flags true, false, true, the second true is cleared.
				int mainCount = entity.IdentifiersGroups.Count(i => i.Main);
				if (mainCount == 0)
					entity.IdentifiersGroups.First().Main = true;
				else if (mainCount > 1)
					entity.IdentifiersGroups.Where(i => i.Main).Skip(1).ForEach(i => i.Main = false);

				// Each identifier then takes its group's Main flag.
				entity.IdentifiersGroups.ForEach(
					g => entity.Identifiers.Where(ii => ii.IdentifierGroup == g.IdentifierGroup).ForEach(ii => ii.Main = g.Main));
			}
			ProcessAccountIdentifiers(entity);
		}

		public static void ProcessAccountIdentifiers(TAccount entity)
		{
			if (entity.Format == null || entity.Identifiers == null || entity.Identifiers.Count == 0 || !(entity.Identifiers.Where(id => id.CSIban == "Unknown" || id.CSNational == "Unknown").Any()))
				return;

			var fmodel = new AccountFormatModel(entity.Format);
			// Only the identifiers whose value was set since (their check digits "Unknown") are split: a stored one's ValueNoCS lacks them.
			foreach (var item in entity.Identifiers.Where(id => id.CSIban == "Unknown" || id.CSNational == "Unknown"))
			{
				var ai = (IBankAccountIdentifier) item;
				// IBAN values use the IBAN mask, local ones the BBAN mask, and any other type the
				// free-fields mask.
				var mask = ai.IdentifierType == AccountIDType.Iban 
					? fmodel.IBANFieldsMask 
					: ai.IdentifierType == AccountIDType.Local 
						? fmodel.BBANFieldsMask 
						: fmodel.FreeFieldsMask ;
				IBankAccountIdentifierBase ind = (IBankAccountIdentifierBase)ai;
				// The value set (kept whole in ValueNoCS) is split again under its type's mask.
				ind.SetValue(ind.ValueNoCS, mask);
			}
		}
	}
}
