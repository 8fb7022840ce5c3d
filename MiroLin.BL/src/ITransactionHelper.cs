using System;

namespace MiroLin.BL
{
	/// <summary>
	/// Wraps a single transaction. Being IDisposable, it is meant to be disposed when the unit of
	/// work ends.
	/// </summary>
	public interface ITransactionHelper : IDisposable
	{
		void Begin();

		/// <summary>
		/// Lazy start, as opposed to Begin.
		/// </summary>
		void BeginLazy();

		void Commit();

		void Rollback();

		/// <summary>
		/// Clear is a separate step from Commit and Rollback.
		/// </summary>
		void Clear();

		bool IsActive { get; }

		/// <summary> Возвращает <b>true</b>, если транзакция была откачена принудительно внутри метода
		/// <see cref="MiroLin.BL.SessionHelper.Commit"/>. Это может произойти,
		/// если при попытке поставить коммит объекту или объектам аторого
		/// NHibernate выставляется исключение </summary>
		/// <value></value>
		bool IsRolbackedByExceptionOnCommit { get; }
	}
}
