using Newtonsoft.Json;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	/// <summary>
	/// Adds the HRESULT that comes with login, send and status errors.
	/// </summary>
	internal class Error : ErrorBase
	{

		/// <summary>
		///		Gets or sets the hResult.
		/// </summary>
		/// <value>
		///		hResult of error.
		/// </value>
		[JsonProperty("hresult")]
		public int? HResult { get; set; }
	}
}
