namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// Defines a branch of a bank
	/// </summary>
	public interface IBankBranch : IPartyBase<BankBranch, OrganizationIdentifierBB, OrganizationAddressBB, NetAddressBB>
	{
		/// <summary>
		/// Gets or sets bank defining bank branch
		/// </summary>
		Bank Bank { get; set; }
		/// <summary>
		/// Gets or sets country in which bank branch located
		/// </summary>
		Country Country { get; set; }
		/// <summary>
		/// The name is spelled as it stands; renaming it would break callers and mappings.
		/// </summary>
		string Domicliation { get; set; }
	}
}
