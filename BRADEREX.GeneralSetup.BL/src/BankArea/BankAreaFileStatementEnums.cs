/*
 * Defines byte-backed import states for single file entries and for whole file statements, each
 * shown through a localized display name from SR.
 */
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// Entry states take consecutive values, from New at 0 up to IgnoredForModule at 7.
    /// </summary>
    public enum FileEntryImportState : byte
	{
		[Display(Name = "FileEntryImportStateNew", ResourceType = typeof(SR))]
		New = 0,
		[Display(Name = "FileEntryImportStateRejected", ResourceType = typeof(SR))]
		Rejected,
		[Display(Name = "FileEntryImportStateImported", ResourceType = typeof(SR))]
		Imported,
		[Display(Name = "FileEntryImportStateValidated", ResourceType = typeof(SR))]
		Validated,
		[Display(Name = "FileStatementImportStateRejectedOnStatementLevel", ResourceType = typeof(SR))]
		RejectedOnStatementLevel,
		[Display(Name = "FileEntryImportStateExcluded", ResourceType = typeof(SR))]
		Excluded,
		[Display(Name = "FileStatementImportStateIgnoredForAbsentAccounts", ResourceType = typeof(SR))]
		IgnoredForAbsentAccounts,
		[Display(Name = "FileStatementImportStateIgnoredForModule", ResourceType = typeof(SR))]
		IgnoredForModule
	}

    public enum FileStatementImportState : byte
	{
		[Display(Name = "FileStatementImportStateNew", ResourceType = typeof(SR))]
		New = 0,
		[Display(Name = "FileStatementImportStateRejectedOnStatementLevel", ResourceType = typeof(SR))]
		RejectedOnStatementLevel,
		[Display(Name = "FileStatementImportStateRejectedOnEntryLevel", ResourceType = typeof(SR))]
		RejectedOnEntryLevel,
		/// <summary>
		/// From here the values are single bits: Validated is 4, NotPosted 8, PartlyImported 16,
		/// ImportedBalanceControlOverridden 32 and Imported 64, while the two rejected states above
		/// are 1 and 2.
		/// </summary>
		[Display(Name = "FileStatementImportStateValidated", ResourceType = typeof(SR))]
		Validated = 1 << 2,
		[Display(Name = "FileStatementImportStateNotPosted", ResourceType = typeof(SR))]
		NotPosted = 1 << 3,
		[Display(Name = "FileStatementImportStatePartlyImported", ResourceType = typeof(SR))]
		PartlyImported = 1 << 4,
		[Display(Name = "FileStatementImportStateImportedBalanceControlOverridden", ResourceType = typeof(SR))]
		ImportedBalanceControlOverridden = 1 << 5,
		[Display(Name = "FileStatementImportStateImported", ResourceType = typeof(SR))]
		Imported = 1 << 6,
		/// <summary>
		/// 1 &lt;&lt; 6 | 1 evaluates to 65, so this value carries the Imported bit; a bitwise test
		/// for Imported alone is also true for it.
		/// </summary>
		[Display(Name = "FileStatementImportStateIgnoredForAbsentAccounts", ResourceType = typeof(SR))]
		IgnoredForAbsentAccounts = 1 << 6 | 1,
		/// <summary>
		/// 1 &lt;&lt; 6 | 1 &lt;&lt; 1 evaluates to 66, which combines the Imported bit with the
		/// value 2 of RejectedOnEntryLevel.
		/// </summary>
		[Display(Name = "FileStatementImportStateIgnoredForModule", ResourceType = typeof(SR))]
		IgnoredForModule = 1 << 6 | 1 << 1
	}
}
