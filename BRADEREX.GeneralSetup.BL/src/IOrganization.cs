using MiroLin.BL;
using MiroLin.BL.Validation;

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// Defines common properties for organizational entities
	/// </summary>
	public interface IOrganizationAddress : ICanBeMain
	{
		/// <summary>
		/// Additional comment for organizationAdress
		/// </summary>
		string Comment { get; set; }
		/// <summary>
		/// Address of the organization; ICanBeMain lets one address be marked main.
		/// </summary>
		Address Addr { get; set; }
	}

	/// <summary>
	/// Defines common properties for organization identifiers
	/// </summary>
	public interface IOrganizationIdentifier
	{
		/// <summary>
		/// Marks the main identifier among an organization's identifiers.
		/// </summary>
		bool Main { get; set; }
		Identifier Identifier { get; set; }
	}
}
