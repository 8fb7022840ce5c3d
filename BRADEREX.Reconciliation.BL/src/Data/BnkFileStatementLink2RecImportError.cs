/*
 * Stored import error record owned by a BnkFileStatementLink2Rec; it declares no members of its
 * own.
 */
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data
{
	[DisplayResource(typeof(SR))]
	[ClassId("BA27D2CB-9398-434C-AC86-D96EF16D2885")]
	public class BnkFileStatementLink2RecImportError : ImportError<BnkFileStatementLink2Rec>
	{
	}
}
