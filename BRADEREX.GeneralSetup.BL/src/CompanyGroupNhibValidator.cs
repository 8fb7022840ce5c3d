/*
 * Validates company groups with the inherited group rules only.
 */
namespace BRADEREX.GeneralSetup.BL
{
	public class CompanyGroupNhibValidator : GroupBaseValidator<CompanyGroup, Company, int>
	{
	}
}
