/*
 * Declares account contracts: IAccount gives list entities a settable code, description, notes and
 * currency plus a read-only owner party type, and IAccountWithOwner exposes the owning party.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	public interface IAccount : IListEntity, IEntityWithCode
	{
		string Code { get; set; }

		PartyType AccOwnerType { get; }
		string Description { get; set; }
		string Notes { get; set; }
		Currency Currency { get; set; }
	}

	public interface IAccountWithOwner
	{
		PartyBase AccOwnerBase { get; }
	}
}
