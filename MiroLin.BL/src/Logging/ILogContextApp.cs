namespace MiroLin.BL.Logging
{
	/// <summary>
	/// Key/value context for logging, with a version number in DataVer.
	/// </summary>
	public interface ILogContextApp
	{
		object this[string key] { set; get; }

		void Clear();
		int DataVer { get; }

		void BindToContext();
	}

	/// <summary>Logging context kept for the user session.</summary>
	public interface ILogContextAppSes : ILogContextApp { }

	/// <summary>Logging context kept for the request.</summary>
	public interface ILogContextAppReq : ILogContextApp { }
}
