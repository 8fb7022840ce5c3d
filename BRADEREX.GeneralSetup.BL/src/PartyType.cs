using System.ComponentModel.DataAnnotations;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
	/// Defines a set of values for define a party type 
	/// </summary>
	public enum PartyType : byte
	{
		/// <summary>
		/// The numbers are stored as bytes; keep each one fixed once saved.
		/// </summary>
		[Display(Name = "Company", ResourceType = typeof(SR))]
		Company = 0,
		[Display(Name = "Bank", ResourceType = typeof(SR))]
		Bank = 1,
		[Display(Name = "Branch", ResourceType = typeof(SR))]
		BankBranch = 2,
		[Display(Name = "Counter_Party", ResourceType = typeof(SR))]
        CounterParty = 3
	}

}
