/*
 * Validates company file stores with the inherited file-store rules only and adds none of its own.
 */
using MiroLin.Tech.BL;

namespace BRADEREX.GeneralSetup.BL
{
	public class CompanyFileStoreValidator : BaseFileStoreValidator<CmpFileStore>
	{
	}
}
