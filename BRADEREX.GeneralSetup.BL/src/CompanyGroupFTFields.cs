/*
 * Full-text field container for company groups; it declares no fields and relies on the base
 * container.
 */
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.GeneralSetup.BL
{
	public class CompanyGroupFTFields : FullTextFieldsContainer<CompanyGroup>
	{
	}
}
