using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Linq;

namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// The numbering of <see cref="EntityEnumeratorBL"/> on a database its SQL (SQL Server's) does not run on: PostgreSQL,
	/// standing in for SQL Server. The same counter rows (<see cref="EntityEnumerator"/>), read locked and counted through
	/// their mapping in a transaction of their own; the count restarts at 1 when the stored UTC date is not today.
	/// </summary>
	public class EntityEnumeratorByMappingBL : IEntityEnumeratorBL
	{
		public string GetEntityNumber(Type entityType, string prefix = null, string dateTemplate = null, byte? trailingNumLength = null)
			=> GetEntityNumber(entityType != null ? ClassesByIdRegistry.GetIdByTypeAsGuid(entityType) : Guid.Empty, prefix, dateTemplate, trailingNumLength);

		public string GetEntityNumber<T>(string prefix = null, string dateTemplate = null, byte? trailingNumLength = null)
			=> GetEntityNumber(typeof(T), prefix, dateTemplate, trailingNumLength);

		public string GetEntityNumber(Guid entityId, string prefix = null, string dateTemplate = null, byte? trailingNumLength = null)
		{
			var code = string.IsNullOrWhiteSpace(prefix) ? null : prefix;
			int newNum;
			using (var session = IocContainer.Get<ISessionHelper>().SessionFactory.OpenStatelessSession())
			using (var tx = session.BeginTransaction())
			{
				var rows = session.Query<EntityEnumerator>().WithLock(LockMode.Upgrade).Where(e => e.Entity == entityId);
				var row = (code == null ? rows.Where(e => e.NumCode == null) : rows.Where(e => e.NumCode == code)).SingleOrDefault();
				if (row == null)
					session.Insert(row = new EntityEnumerator { Entity = entityId, NumCode = code, CurrentDate = DateTimeHelper.UtcToday, Number = 1 });
				else
				{
					row.Number = row.CurrentDate == DateTimeHelper.UtcToday ? row.Number + 1 : 1;
					row.CurrentDate = DateTimeHelper.UtcToday;
					session.Update(row);
				}
				tx.Commit();
				newNum = row.Number;
			}
			return $"{prefix ?? string.Empty}{DateTimeHelper.UtcToday.ToString(dateTemplate ?? "yyMMdd")}{StringExtentions.ToStringInvariant(newNum).PadLeft(trailingNumLength ?? 6, '0')}";
		}
	}
}
