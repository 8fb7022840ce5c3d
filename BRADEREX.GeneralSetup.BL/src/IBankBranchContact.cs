/*
 * Declares contact items that can be marked as main: a typed phone number, and a typed network
 * address with a comment.
 */
using System;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// Defines a phone type
	/// </summary>
	public interface IContactPhone: ICanBeMain
	{
		PhoneType Type { get; set; }
		string Phone { get; set; }
	}

	public interface INetAddress : ICanBeMain
	{
		NetAddressType Type { get; set; }
		string Address { get; set; }
		string Comment { get; set; }
	}
}
