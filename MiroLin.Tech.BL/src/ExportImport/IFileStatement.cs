/*
 * Statement read from a file, adding statement id, generic type, sequence number, creation time,
 * account details and entry count to the base fields.
 */
using System;
namespace MiroLin.Tech.BL.ExportImport;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;

public interface IFileStatement : IFileStatementBase
{
	long? StatementId { get; set; }
	string GenericType { get; set; }
	long? ElectronicSequenceNumber { get; set; }
	DateTime? StmntCreationDateTime { get; set; }
	string AccountId { get; set; }
	string AccountOwner { get; set; }
	string AccountName { get; set; }
	/// <summary>
	/// NbofEntries is non-nullable, unlike the other numeric fields here.
	/// </summary>
	long NbofEntries { get; set; }
}
