using Newtonsoft.Json;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	/// <summary>
	/// Send response; IdJob is the key for later status queries.
	/// </summary>
	internal class SendResult : IResultBase<Error>
	{

		/// <summary>
		///		Gets or sets the idjob.
		/// </summary>
		/// <value>
		///		the job id
		/// </value>
		[JsonProperty("idjob")]
		public string IdJob { get; set; }


		/// <summary>
		///		Gets or sets the error.
		/// </summary>
		/// <value>
		///		error of Send
		/// </value>
		[JsonProperty("error")]
		public Error Error { get; set; }
	}
}
