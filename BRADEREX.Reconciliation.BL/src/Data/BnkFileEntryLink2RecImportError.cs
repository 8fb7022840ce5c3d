/*
 * Stored import error record owned by a BnkFileEntryLink2Rec; it declares no members of its own.
 */
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data
{
	[DisplayResource(typeof(SR))]
	[ClassId("E5A7D4FD-46E4-4204-B8B2-54952A6D63BF")]
	public class BnkFileEntryLink2RecImportError : ImportError<BnkFileEntryLink2Rec>
	{
	}
}
