/*
 * A file-store entity for companies, built entirely on BaseFileStore<Company> and labelled through
 * SR resources.
 */
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("CompanyFileStore", typeof(SR))]
	[ClassId("4E99A6C9-6E2C-4EA0-BCA8-032E2514A9CC")]
	public class CmpFileStore : BaseFileStore<Company>
	{
	}
}
