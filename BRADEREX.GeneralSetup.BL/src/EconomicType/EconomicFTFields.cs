/*
 * Declares the full-text field container for economic types, adding no members.
 */
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.GeneralSetup.BL.EconomicType
{
	public class EconomicFTFields : FullTextFieldsContainer<BL.EconomicType.EconomicType>
	{
	}
}
