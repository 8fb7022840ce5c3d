using System;

namespace MiroLin.BL.Security
{
	/// <summary>
	/// Controls SBy filters.
	/// </summary>
	public interface ISecurityManager
	{
		#region Filters 
		/// <summary> Применять ли секьюрити фильтры или включать автоматически их в выборках
		/// </summary>
		bool SByEnabled { get; set; }

		/// <summary>
		/// SByApplied is kept separate from SByEnabled.
		/// </summary>
		bool SByApplied { get;set;}

		void ReInitializeSBy();
		
		/// <summary> Отключить временно секьюрити фильтры в рамках этого блока .Dispose в блоке using
		/// так, чтоб выбирались все данные, к которым есть доступ.
		/// </summary>
		IDisposable ExecWitoutSBy { get;}
		
		/// <summary> Во всех выборках будут применяться фильтры, упоминание типа в которых будет удалятся, а остальные - игнорироваться.
		/// </summary>
		IDisposable ExecWithSByFilteredOnlyByType<T>() where T : IEntity;
		/// <summary>
		/// Type-based overload of the generic ExecWithSByFilteredOnlyByType; dispose the result to
		/// end the scope.
		/// </summary>
		IDisposable ExecWithSByFilteredOnlyByType(System.Type t);
		#endregion
	}
}
