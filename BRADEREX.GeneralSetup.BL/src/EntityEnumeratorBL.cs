/*
 * Issues daily sequential numbers per entity type and optional prefix. The public overloads turn a
 * Type or generic argument into its registered class Guid. The private GetEntityNumber then gets
 * the next counter from GetNextEntityNumber, which runs one SQL batch built by GetNewNumSql. That
 * batch locks the matching counter row, increments it or restarts it for a new day, inserts a
 * first row if none exists, and returns the new value. The final text is the prefix, then today's
 * date in the chosen format, then the zero-padded counter.
 */
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune.IdGenerators;
using MiroLin.Tools;
using System;
using System.Data;
using System.Runtime.CompilerServices;

namespace BRADEREX.GeneralSetup.BL
{
	public class EntityEnumeratorBL : IEntityEnumeratorBL
	{
		#region Constructor

		public EntityEnumeratorBL()
		{
		}

		#endregion Constructor



		#region Methods

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		private static string GetSqlParam(string paramName, string paramType)
		{
			// Builds a named placeholder that the later SetParameterValue calls fill by the same
			// name, such as Entity or NumCode.
			return "&@" + paramName + " TYPE " + paramType + "@&";
		}
		private static string GetNewNumSql(bool isWithPrefix)
		{
			string table = EntityMetaDataManager.ActualTableNameByEntity(typeof(EntityEnumerator));
			string paramEntity = GetSqlParam("Entity", "UNIQUEIDENTIFIER");
			string paramNumCode;
			string likeStatement;
			// Without a prefix, NUMCODE is matched with IS NULL and written as NULL, because
			// comparing with = NULL never matches in SQL.
			if (isWithPrefix)
			{
				paramNumCode = GetSqlParam("NumCode", "NVARCHAR(40)");
				likeStatement = $"NUMCODE = {paramNumCode}";
			}
			else
			{
				paramNumCode = "NULL";
				likeStatement = "NUMCODE IS NULL";
			}
			// Only the INSERT branch uses this id, for the first number issued for a given entity
			// and prefix.
			long id = LongIdGenerator.GetNext();
			// UPDLOCK with SERIALIZABLE holds the lock from the existence check to the write, so
			// concurrent callers cannot both insert or both get the same number. The self-join
			// lets CASE read the stored date: stored date today with 57 gives 58, and an earlier
			// stored date with 57 restarts at 1. The closing SELECT runs after either branch.
			return
$@"BEGIN TRANSACTION
IF EXISTS(SELECT 1 FROM {table} WITH (UPDLOCK,SERIALIZABLE) WHERE ENTITY = {paramEntity} AND {likeStatement})
 UPDATE t1 SET t1.ENTITY = {paramEntity},
    t1.NUMCODE = {paramNumCode},
    t1.CURRENTDATE = CAST(GETUTCDATE() AS date),
    t1.NUMBER = CASE WHEN t2.CURRENTDATE = CAST(GETUTCDATE() AS date) THEN t2.NUMBER + 1 ELSE 1 END
 FROM {table} as t1 INNER JOIN {table} as t2 ON t1.ENTENUM_ID = t2.ENTENUM_ID
 WHERE t1.ENTITY = {paramEntity}
        AND t1.{likeStatement} 
ELSE
 INSERT INTO {table} ([ENTITY], [NUMCODE], [CURRENTDATE], [NUMBER], [ENTENUM_ID])
 VALUES({paramEntity}, {paramNumCode}, CAST(GETUTCDATE() AS date), 1, {StringExtentions.ToStringInvariant(id)});
 SELECT NUMBER FROM {table} WHERE ENTITY = {paramEntity} AND {likeStatement}
COMMIT";
		}
		private static int GetNextEntityNumber(Guid? entityId, string code)
		{
			ISessionHelper sessionHelper = IocContainer.Get<ISessionHelper>();
			// Whitespace-only codes count as no prefix and share the NULL-prefix counter, yet
			// GetEntityNumber still prepends the raw prefix text.
			bool isWithPrefix = !string.IsNullOrWhiteSpace(code);
			string sql = GetNewNumSql(isWithPrefix);
			DatabaseCommand cmd = sessionHelper.CreateCommand(sql);
			// A null entity id is bound as Guid.Empty, so all calls without a type share one
			// counter row per prefix.
			cmd.SetParameterValue("Entity", entityId ?? Guid.Empty);
			if (isWithPrefix)
				cmd.SetParameterValue("NumCode", code);
			int newNumber;
			using (IDataReader reader = cmd.ExecuteReader())
			{
				// The batch's closing SELECT yields the row just updated or inserted, whose first
				// column is the new number.
				reader.Read();
				newNumber = reader.GetInt32(0);
			}
			return newNumber;
		}

		/// <summary>
		/// A null type passes a null id on, which GetNextEntityNumber binds as Guid.Empty.
		/// </summary>
		public string GetEntityNumber(Type entityType, string prefix = null, string dateTemplate = null, byte? trailingNumLength = null)
			=> GetEntityNumber(entityType != null ? (Guid?)ClassesByIdRegistry.GetIdByTypeAsGuid(entityType) : null, prefix, dateTemplate, trailingNumLength);

		public string GetEntityNumber<T>(string prefix = null, string dateTemplate = null, byte? trailingNumLength = null)
			=> GetEntityNumber(typeof (T), prefix, dateTemplate, trailingNumLength);

		public string GetEntityNumber(Guid entityId, string prefix = null, string dateTemplate = null, byte? trailingNumLength = null)
			=> GetEntityNumber((Guid?) entityId, prefix, dateTemplate, trailingNumLength);

		private static string GetEntityNumber(Guid? entityId, string prefix = null, string dateTemplate = null, byte? trailingNumLength = null)
		{
			int newNum = GetNextEntityNumber(entityId, prefix);
			// With the yyMMdd default and length 6, counter 42 gives the prefix, six date digits,
			// then 000042. PadLeft never truncates, so a counter of 1234567 keeps all seven
			// digits.
			var number = $"{prefix ?? string.Empty}{DateTimeHelper.UtcToday.ToString(dateTemplate ?? "yyMMdd")}{StringExtentions.ToStringInvariant(newNum).PadLeft(trailingNumLength ?? 6, '0')}";
			return number;
		}

		#endregion
	}
}
