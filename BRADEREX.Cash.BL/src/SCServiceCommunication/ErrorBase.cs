using Newtonsoft.Json;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	/// <summary>
	/// Error shape shared by the service's results: a numeric code and a description.
	/// </summary>
	internal class ErrorBase
	{
		/// <summary>
		///		Gets or sets the number.
		/// </summary>
		/// <value>
		///		number of error
		/// </value>
		[JsonProperty("number")]
		public int? Number { get; set; }


		/// <summary>
		///		Gets or sets the description.
		/// </summary>
		/// <value>
		///		description of error
		/// </value>
		[JsonProperty("description")]
		public string Description { get; set; }
	}
}
